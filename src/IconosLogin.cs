/*
 * Builds an icon with a caption beneath it and no spacing between them. Tapping it plays
 * Core.scaleOnTap on the whole stack. Callers set the image source and the text through the public
 * fields. The tap recognizer is private and only runs that animation.
 */
using System;
using Xamarin.Forms;

namespace GardeRel {
    public class IconosLogin : StackLayout {
        public Image imagen;
        public Label labelTexto;
        TapGestureRecognizer tapStack;
        public IconosLogin() {
            tapStack = new TapGestureRecognizer();
            imagen = new Image();
            labelTexto = new Label() {
                FontFamily = gb.regularFont,
                TextColor = gb.colorPrimario,
                FontSize = gb.font_12,
                HorizontalTextAlignment = TextAlignment.Center
            };

            tapStack.Tapped += TapStack_Tapped;
            GestureRecognizers.Add(tapStack);

            Spacing = 0;
            Children.Add(imagen);
            Children.Add(labelTexto);
        }

        private void TapStack_Tapped(object sender, EventArgs e) {
            // The sender is this stack, since the recognizer is attached to it, so the image and
            // the caption scale together.
            Core.scaleOnTap((View)sender);

        }

    }
}
