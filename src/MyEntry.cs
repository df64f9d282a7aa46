using System;
using Xamarin.Forms;

namespace GardeRel
{
    public class MyEntry : Entry
    {
        /// <summary>
        /// Defaults to true, as in MyPicker.
        /// </summary>
        public static readonly BindableProperty HasBorderProperty = BindableProperty.Create("HasBorder", typeof(bool), typeof(MyEntry), true);
        public bool HasBorder
        {
            get { return (bool)GetValue(HasBorderProperty); }
            set { SetValue(HasBorderProperty, value); }
        }

        /// <summary>
        /// The app's own return key type; it sets the keyboard key of the same name.
        /// </summary>
        public new ReturnType ReturnType
        {
            get { return returnType; }
            set
            {
                returnType = value;
                base.ReturnType = (Xamarin.Forms.ReturnType)Enum.Parse(typeof(Xamarin.Forms.ReturnType), value.ToString());
            }
        }
        ReturnType returnType;
    }
}
