using Xamarin.Forms;

namespace GardeRel
{
    public class MyPicker : Picker
    {
		/// <summary>
		/// Defaults to true, so a border stays on unless turned off, as PikerIxranix does.
		/// </summary>
		public static readonly BindableProperty HasBorderProperty = BindableProperty.Create("HasBorder", typeof(bool), typeof(MyPicker), true, propertyChanged: (BindableObject bindable, object oldValue, object newValue) =>
		{
			MyPicker mSelf = (MyPicker)bindable;
			mSelf.HasBorder = (bool)newValue;
		});
		public bool HasBorder
		{
			get { return (bool)GetValue(HasBorderProperty); }
			set { SetValue(HasBorderProperty, value); }
		}
        /// <summary>
        /// Plain property rather than bindable, so it cannot be bound or styled.
        /// </summary>
        public bool ellipsis
        {
            get;
            set;
        }
        public MyPicker()
        {
        }
    }
}
