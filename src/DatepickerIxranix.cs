/*
 * Builds a date field from a borderless date picker, a small icon and a thin line in a relative
 * layout. The picker starts at yesterday, based on the device clock. The icon has no source here,
 * so callers set one through the public field. The picker sits 5% of the layout's height down from
 * the top, the icon at a fixed offset, and the line at the bottom edge.
 */
using System;
using Xamarin.Forms;

namespace GardeRel {
    public class DatepickerIxranix : RelativeLayout {

        public MyDatePicker datepicker;
        public Image iconoText;
        public BoxView boxPicker;
        public DatepickerIxranix() {
            boxPicker = new BoxView {
                BackgroundColor = gb.colorPrimario,
                HeightRequest = 0.5,
            };
            datepicker = new MyDatePicker() {
                Date = DateTime.Now.AddDays(-1),  
                TextColor = gb.colorPrimario,
                FontFamily = gb.regularFont,
                FontSize = gb.font_14,
                HasBorder = false,
                Margin = new Thickness(LayoutTools._w(8) , 0 , LayoutTools._w(8) , 0),
                WidthRequest = LayoutTools._w(124)
            };
            iconoText = new Image {
                WidthRequest = LayoutTools._w(16),
                HeightRequest = LayoutTools._h(16)
            };


            datepicker.Focused += Entry_Focused;
            datepicker.Unfocused += Entry_Unfocused;

            Children.Add(datepicker,
                xConstraint: Constraint.RelativeToParent(p => {
                    return (0);
                }),
                yConstraint: Constraint.RelativeToParent(p => {
                    return (p.Height * 0.05);
                }));
            Children.Add(iconoText,
                xConstraint: Constraint.RelativeToParent(p => {
                    // The offset of 108 width units places the icon inside the picker's 124-unit
                    // width, near its right end.
                    return (LayoutTools._w(108));
                }),
                yConstraint: Constraint.RelativeToParent(p => {
                    return (LayoutTools._h(5));
                }));
            Children.Add(boxPicker,
                xConstraint: Constraint.RelativeToParent(p => {
                    return (0);
                }),
                yConstraint: Constraint.RelativeToParent(p => {
                    // The line's y equals the parent's height, so it lies on the bottom edge below
                    // the picker.
                    return (p.Height);
                }));

        }

        private void Entry_Unfocused(object sender, FocusEventArgs e) {
        }

        private void Entry_Focused(object sender, FocusEventArgs e) {
        }
    }
}
