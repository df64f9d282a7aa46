/*
 * Builds a text entry with an underline stacked beneath it. The underline grows from 0.5 to 1 in
 * height while the entry has focus and returns to 0.5 when focus leaves, which serves as a focus
 * cue. Both views are public, so callers set placeholder text, content and colors on them.
 */
using Xamarin.Forms;

namespace GardeRel {
    public class EntryBarber : StackLayout {

        public MyEntry entry;
        public BoxView boxEntry;
        public EntryBarber() {
            entry = new MyEntry {
                
                FontFamily = gb.regularFont,
                FontSize = gb.font_14,
                HasBorder = false,
                PlaceholderColor = gb.lightLabels
            };
            boxEntry = new BoxView {
                BackgroundColor = gb.colorPrimario,
                HeightRequest = 0.5,
            };


            entry.Focused += Entry_Focused;
            entry.Unfocused += Entry_Unfocused;

            Padding = new Thickness(0,0,0,0);
            Children.Add(entry);
            Children.Add(boxEntry);
        }

        private void Entry_Unfocused(object sender, FocusEventArgs e) {
            boxEntry.HeightRequest = 0.5;
        }

        private void Entry_Focused(object sender, FocusEventArgs e) {
            boxEntry.HeightRequest = 1;
        }
    }
}
