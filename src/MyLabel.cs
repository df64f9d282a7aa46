/*
 * Adds a bindable LineHeight double to a label, with a default of 1.0, so it can be set through
 * bindings or styles. The class only stores the value and never reads it itself.
 */
using Xamarin.Forms;

namespace GardeRel{
    public class MyLabel:Label
    {
		public static readonly BindableProperty LineHeightProperty = BindableProperty.Create("LineHeight", typeof(double), typeof(MyLabel), 1.0, propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
		{
			MyLabel mSelf = (MyLabel)bindable;
			mSelf.LineHeight = (double)newValue;
		});
		public double LineHeight
		{
			get { return (double)GetValue(LineHeightProperty); }
			set { SetValue(LineHeightProperty, value); }
		}
        public MyLabel()
        {
        }
    }
}
