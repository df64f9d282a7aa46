/*
 * Lays out a selector row in a relative layout. Its top-left child is a picker, or a plain label
 * when isEntry is true, with a small icon near the right edge and a thin line along the bottom.
 * The parts are public fields, so callers can fill the picker, set the label text or choose the
 * icon after construction.
 */
using Xamarin.Forms;

namespace GardeRel
{
    public class PikerIxranix : RelativeLayout
    {
        public MyPicker picker;
        public Label labelPicker;
        public Image iconoText;
        public BoxView boxPicker;
        public PikerIxranix(bool isEntry = false)
        {
            boxPicker = new BoxView { BackgroundColor = gb.colorPrimario, HeightRequest = 0.5 };
            labelPicker = new Label() { TextColor = Color.Black, FontFamily = gb.regularFont, FontSize = gb.font_14, WidthRequest = LayoutTools._w(300) };
            // HasBorder is turned off so that the BoxView added below draws the only underline.
            picker = new MyPicker() { FontFamily = gb.regularFont, FontSize = gb.font_14, HasBorder = false, WidthRequest = LayoutTools._w(300) };
            // InputTransparent lets taps on the icon pass through to whatever lies beneath it.
            iconoText = new Image { WidthRequest = LayoutTools._w(18), HeightRequest = LayoutTools._w(18), InputTransparent = true};
            if (isEntry)
            {
                Children.Add(labelPicker, Constraint.RelativeToParent((RelativeLayout p) => { return 0; }), Constraint.RelativeToParent((RelativeLayout p) => { return 0; }));
            }
            else
            {
                Children.Add(picker, Constraint.RelativeToParent((RelativeLayout p) => { return 0; }), Constraint.RelativeToParent((RelativeLayout p) => { return 0; }));
            }
            // X is 92% of the layout width, for example 345 at a width of 375, which puts the icon
            // near the right edge.
            Children.Add(iconoText, Constraint.RelativeToParent((RelativeLayout p) => { return p.Width * 0.92; }), Constraint.RelativeToParent((RelativeLayout p) => { return LayoutTools._h(5);}));
            // Y equals the layout's full height, so the 0.5-high line sits on the bottom edge.
            Children.Add(boxPicker, Constraint.RelativeToParent((RelativeLayout p) => { return 0; }), Constraint.RelativeToParent((RelativeLayout p) => { return p.Height; }));
        }
    }
}
