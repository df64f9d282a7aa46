/*
 * Declares a bindable checkbox view with no drawing of its own: IsChecked and Color are held in
 * bindable properties, and a change to IsChecked raises the Checked event.
 */
using System;
using Xamarin.Forms;

namespace GardeRel
{
    public class RCheckbox : View
    {
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        /// <summary>
        /// The change callback raises Checked for both transitions, so handlers must read IsChecked
        /// to learn the new state.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty =
    BindableProperty.Create(propertyName: "IsChecked",
                returnType: typeof(bool),
                declaringType: typeof(RCheckbox),
                defaultValue: default(bool), propertyChanged: (b, o, n) => { ((RCheckbox)b).OnChecked(new EventArgs()); });

        public static readonly BindableProperty ColorProperty =
                BindableProperty.Create(nameof(Color), typeof(Color), typeof(RCheckbox), Color.Wheat);


        public event EventHandler Checked;
        /// <summary>
        /// The null check skips raising when nothing is subscribed; subclasses may override this.
        /// </summary>
        protected virtual void OnChecked(EventArgs e)
        {
            if (Checked != null)
                Checked(this, e);
        }


    }
}
