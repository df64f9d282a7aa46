/*
 * Overlays an 18-unit icon near the right side of a borderless time picker and draws a thin line
 * at the layout's bottom edge.
 */
using Xamarin.Forms;

namespace GardeRel
{
	public class TimePikerIxranix : RelativeLayout
	{
		public MyTimePicker picker;
		public Image iconoText;
		public BoxView boxPicker;
		public TimePikerIxranix()
		{

            boxPicker = new BoxView { BackgroundColor = gb.colorPrimario, HeightRequest = 0.5 };

            picker = new MyTimePicker
			{
				FontFamily = gb.regularFont,
				FontSize = gb.font_14,
				HasBorder = false,
                WidthRequest = LayoutTools._w(300)
			};

			// InputTransparent lets taps on the icon reach the picker underneath.
			iconoText = new Image
			{
				WidthRequest = LayoutTools._w(18),
				HeightRequest = LayoutTools._w(18),
				InputTransparent = true
			};


 
			Children.Add(picker,
						  Constraint.RelativeToParent((p) => { return 0; }),
						  Constraint.RelativeToParent((p) => { return p.Height * 0.05; })
						 );

            Children.Add(iconoText,
						  Constraint.RelativeToParent((p) => { return LayoutTools._w(281); }),
						  Constraint.RelativeToParent((p) => { return LayoutTools._h(5); })
						 );

            // A y value equal to the parent height starts the line exactly at the bottom edge.
            Children.Add(boxPicker,
                          Constraint.RelativeToParent((p) => { return 0; }),
                          Constraint.RelativeToParent((p) => { return p.Height; })
                         );
		}


      
	}
}
