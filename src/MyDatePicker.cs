using System;

using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GardeRel
{
    public class MyDatePicker : DatePicker
    {
        #region atr
        /// <summary>
        /// Setting an equal value raises no further change, so this callback does not recurse.
        /// </summary>
        public static readonly BindableProperty HasBorderProperty = BindableProperty.Create("HasBorder", typeof(bool), typeof(MyDatePicker), true, propertyChanged: (bindable, oldValue, newValue) => ((MyDatePicker)bindable).HasBorder = (bool)newValue);

        public bool HasBorder
        {
            get { return (bool)GetValue(HasBorderProperty); }
            set { SetValue(HasBorderProperty, value); }
        }

        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(MyDatePicker), "", propertyChanged: (bindable, oldValue, newValue) => ((MyDatePicker)bindable).Text = (string)newValue);
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public bool ellipsis { get; set; } = false;

        /// <summary>
        /// Null means no date chosen yet, and the picker then shows a placeholder. TwoWay writes
        /// picked dates back to the binding, and a value the binding sets refreshes the display.
        /// </summary>
        public static readonly BindableProperty NullableDateProperty = BindableProperty.Create<MyDatePicker, DateTime?>(p => p.NullableDate, null, BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) => ((MyDatePicker)bindable).UpdateDate());
        public DateTime? NullableDate
        {
            get { return (DateTime?)GetValue(NullableDateProperty); }
            set
            {
                // The value is stored first because UpdateDate reads it.
                SetValue(NullableDateProperty, value);
                UpdateDate();
            }
        }
        string _format;
        #endregion

        private void UpdateDate()
        {
            if (NullableDate.HasValue)
            {
                if (_format != null) Format = _format;
                Date = NullableDate.Value;
            }
            else
            {
                // Keeps the first Format so it can be put back once a date is set; a later call
                // would only find the placeholder.
                _format = _format ?? Format;
                Format = "pick ...";
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // A new binding context may bring a different date, so the display is refreshed.
            UpdateDate();
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Copies a picked date into NullableDate. Setting Date inside UpdateDate re-enters
            // here once with the same date, and the chain then stops.
            if (propertyName == "Date")
                NullableDate = Date;
        }
    }
}
