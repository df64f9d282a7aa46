/*
 * Vertical stack with a caption label, a borderless entry and a thin line under it. The line
 * thickens from 0.5 to 1 while the entry has focus.
 */
using Xamarin.Forms;

namespace GardeRel
{
	public class TextoEntry: StackLayout
	{
		public MyEntry entry;
        public BoxView boxEntry;
        public Label labelControl;
		public TextoEntry()
		{

            labelControl = new Label
            {
                FontFamily = gb.boldFont,
                FontSize = gb.font_14,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = gb.lightLabels
            };

            entry = new MyEntry
            {
                Text = "",
                FontFamily = gb.regularFont,
                FontSize = gb.font_14,
                HasBorder = false,
                TextColor = gb.lightLabels
            };
            
			
            boxEntry = new BoxView { BackgroundColor = gb.colorPrimario, HeightRequest = 0.5 };

            // The handlers set the line's HeightRequest directly. Unfocused restores the 0.5 set
            // in the constructor, so the two values must change together.
            entry.Focused += Entry_Focused;
			entry.Unfocused += Entry_Unfocused;
			
			Padding = new Thickness(0, 0, 0, 0);
			Children.Add(labelControl);
            Children.Add(entry);
            // Added last so the line appears below the entry in the stack.
            Children.Add(boxEntry);
		}

		void Entry_Unfocused(object sender, FocusEventArgs e)
		{
            boxEntry.HeightRequest = 0.5;
        }

		void Entry_Focused(object sender, FocusEventArgs e)
		{
            boxEntry.HeightRequest = 1;
		}


	}
}
