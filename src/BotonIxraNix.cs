/*
 * Builds a tappable button from an image with a label drawn over it, both pinned to the top-left
 * corner of a relative layout. The tap recognizer sits on the whole layout and is public, so
 * callers subscribe to its Tapped event. The label starts with no text for callers to set.
 */
using Xamarin.Forms;

namespace GardeRel {
    public class BotonIxraNix : RelativeLayout {
        public Image botonIxraNix;
        public Label labelBoton;

        public TapGestureRecognizer tapButton;
        public BotonIxraNix(bool defaultSizes = true) {
            tapButton = new TapGestureRecognizer();
            botonIxraNix = new Image {
                Source = Imagenes.Boton_IxraNix_Verde,
                Aspect = Aspect.AspectFit
            };

            labelBoton = new Label {
                FontFamily = gb.boldFont,
                TextColor = gb.colorBlanco,
                FontSize = gb.font_18,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                LineHeight = gb.lineHeight ,
            };

            GestureRecognizers.Add(tapButton);
            Children.Add(botonIxraNix,
                xConstraint: Constraint.RelativeToParent(p => {
                    return (0);
                }),
                yConstraint: Constraint.RelativeToParent(p => {
                    return (0);
                }));
            // The label is added after the image, so it is drawn on top of it.
            Children.Add(labelBoton,
           xConstraint: Constraint.RelativeToParent(p => {
               return (0);
           }),
           yConstraint: Constraint.RelativeToParent(p => {
               return (0);
           }));

        }
    }
}
