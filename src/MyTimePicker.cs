/*
 * Extends the time picker with a bindable HasBorder flag (true by default) and a bindable Text
 * (empty by default). It also adds a nullable DateTime property whose binding mode is TwoWay by
 * default.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GardeRel
{
    public class MyTimePicker : TimePicker
    {
        public static readonly BindableProperty HasBorderProperty = BindableProperty.Create("HasBorder", typeof(bool), typeof(MyTimePicker), true, propertyChanged: (bindable, oldValue, newValue) => ((MyTimePicker)bindable).HasBorder = (bool)newValue);

        public bool HasBorder
        {
            get { return (bool)GetValue(HasBorderProperty); }
            set { SetValue(HasBorderProperty, value); }
        }

        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(MyTimePicker), "", propertyChanged: (bindable, oldValue, newValue) => ((MyTimePicker)bindable).Text = (string)newValue);
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// A plain property, so a binding cannot target it.
        /// </summary>
        public bool ellipsis { get; set; } = false;

        /// <summary>
        /// No change callback is registered, so UpdateDate runs only when the setter is called from
        /// code. A binding writes through SetValue and skips the setter.
        /// </summary>
        public static readonly BindableProperty NullableDateProperty = BindableProperty.Create<MyTimePicker, DateTime?>(p => p.NullableDate, null, BindingMode.TwoWay);
        public DateTime? NullableDate
        {
            get { return (DateTime?)GetValue(NullableDateProperty); }
            set
            {
                SetValue(NullableDateProperty, value);
                UpdateDate();
            }
        }
        string _format;

        private void UpdateDate()
        {
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            UpdateDate();
        }
    }
}
