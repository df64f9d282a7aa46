/*
 * Extends BoxView with four bindable properties. BorderRadius is the only one with a change
 * handler; StrokeThickness, HasShadow and StrokeColor are only stored, and nothing in this class
 * reads them.
 */
using Xamarin.Forms;

namespace GardeRel
{
    /// <summary>
    /// Box with rounded corners and an optional shadow frame drawn with StrokeColor and
    /// StrokeThickness.
    /// </summary>
    public class RBoxView : BoxView
    {
        public static readonly BindableProperty BorderRadiusProperty = BindableProperty.Create("BorderRadius", typeof(double), typeof(RBoxView), 0.0, propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
        {
            RBoxView mSelf = (RBoxView)bindable;
            // Copies the value to all four corners: BorderRadius 8 gives CornerRadius 8
            // everywhere. Setting CornerRadius directly does not update BorderRadius.
            mSelf.CornerRadius = new CornerRadius((double)newValue);
        });
        public double BorderRadius
        {
            get { return (double)GetValue(BorderRadiusProperty); }
            set { SetValue(BorderRadiusProperty, value); }
        }

        /// <summary>
        /// Defaults are 0 thickness, no shadow and Color.Default, so a box with no settings has no
        /// frame values.
        /// </summary>
        public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create("StrokeThickness", typeof(double), typeof(RBoxView), 0.0);
        public double StrokeThickness
        {
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        public static readonly BindableProperty HasShadowProperty = BindableProperty.Create("HasShadow", typeof(bool), typeof(RBoxView), false);
        public bool HasShadow
        {
            get { return (bool)GetValue(HasShadowProperty); }
            set { SetValue(HasShadowProperty, value); }
        }

        public static readonly BindableProperty StrokeColorProperty = BindableProperty.Create("StrokeColor", typeof(Color), typeof(RBoxView), Color.Default);
        public Color StrokeColor
        {
            get { return (Color)GetValue(StrokeColorProperty); }
            set { SetValue(StrokeColorProperty, value); }
        }
    }
}
