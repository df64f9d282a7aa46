/*
 * Shows a picture on a hidden, 60% opaque white overlay, with a close icon above it and
 * pinch-to-zoom on the picture. A pinch recognizer on the layout sends updates to OnPinchUpdated.
 * That handler scales imageZoom from its top-left corner and shifts it so the pinched point stays
 * roughly in place. When a pinch completes, the shift is kept in xOffset and yOffset so the next
 * pinch continues from it. The image, icon and tap recognizer are public so other code can fill
 * and close the overlay.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using Xamarin.Forms.Internals;
using static FFImageLoading.Forms.CachedImage;
using FFImageLoading.Transformations;

namespace GardeRel
{
    public class ImageZoomPick : RelativeLayout
    {
        #region atr
        /// <summary>
        /// Zoom applied to the image. It grows by each pinch step and is never allowed below 1.
        /// </summary>
        private double currentScale = 1;
        private double startScale = 1;
        /// <summary>
        /// Translation left by the last completed pinch. Each new pinch measures its origin and
        /// target from it.
        /// </summary>
        private double xOffset = 0;
        private double yOffset = 0;

        public CachedImage imageZoom;
        public Image cerrarIcono;
        /// <summary>
        /// No Tapped handler is attached in this class, so closing is left to the code that
        /// subscribes.
        /// </summary>
        public TapGestureRecognizer gestoCerrar;
        #endregion

        public ImageZoomPick()
        {
            // The views must exist before AgregarVistas adds them to Children.
            CrearVistas();
            AgregarVistas();
        }
        private void CrearVistas()
        {
            imageZoom = new CachedImage() { Aspect = Aspect.AspectFill };
            cerrarIcono = new Image() { Source = Imagenes.cerrar_password };

            // The recognizer sits on the layout, so a pinch anywhere on the overlay zooms the
            // image.
            var pinch = new PinchGestureRecognizer();
            pinch.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinch);

            gestoCerrar = new TapGestureRecognizer();
            cerrarIcono.GestureRecognizers.Add(gestoCerrar);

            IsVisible = false;
            BackgroundColor = Color.White.MultiplyAlpha(.6);
        }
        private void AgregarVistas()
        {
            // The icon spans 41% to 59% of the width (0.41 + 0.18), so it is centred horizontally.
            Children.Add(cerrarIcono,
                Constraint.RelativeToParent((parent) => { return parent.Width * .41; }),
                Constraint.RelativeToParent((parent) => { return parent.Height * .09; }),
                Constraint.RelativeToParent((parent) => { return parent.Width * .18; })
            );

            LayoutTools.addChild(this, imageZoom, LayoutTools._w(0), LayoutTools._h(146), LayoutTools._w(375), LayoutTools._w(375));
        }

        /// <summary>
        /// Only the stored numbers go back to an unzoomed start, so the next pinch begins from
        /// scale 1 with no offset.
        /// </summary>
        public void Reset()
        {
            currentScale = 1;
            startScale = 1;
            xOffset = 0;
            yOffset = 0;
        }

        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (e.Status == GestureStatus.Started)
            {
                startScale = imageZoom.Scale;
                // With the anchor at the top-left, scaling grows right and down, and the
                // translation below supplies the shift toward the pinch point.
                imageZoom.AnchorX = 0;
                imageZoom.AnchorY = 0;
            }

            if (e.Status == GestureStatus.Running)
            {
                // Calculate the scale factor to be applied. 
                currentScale += (e.Scale - 1) * startScale;
                // With startScale 1, a pinch step of 1.1 raises the scale from 1 to 1.1. Steps
                // below 1 stop at 1.
                currentScale = Math.Max(1, currentScale);

                // The ScaleOrigin is in relative coordinates to the wrapped user interface element,
                // so get the X pixel coordinate.
                double renderedX = imageZoom.X + xOffset;
                // With the image at X 0, no offset and image width equal to the layout's 375,
                // deltaX is 0 and deltaWidth is 1. originX is then just ScaleOrigin.X.
                double deltaX = renderedX / Width;
                double deltaWidth = Width / (imageZoom.Width * startScale);
                double originX = (e.ScaleOrigin.X - deltaX) * deltaWidth;

                // The ScaleOrigin is in relative coordinates to the wrapped user interface element,
                // so get the Y pixel coordinate.
                double renderedY = imageZoom.Y + yOffset;
                double deltaY = renderedY / Height;
                double deltaHeight = Height / (imageZoom.Height * startScale);
                double originY = (e.ScaleOrigin.Y - deltaY) * deltaHeight;

                // Calculate the transformed element pixel coordinates.
                double targetX = xOffset - (originX * imageZoom.Width) * (currentScale - startScale);
                double targetY = yOffset - (originY * imageZoom.Height) * (currentScale - startScale);

                // Apply translation based on the change in origin.
                imageZoom.TranslationX = targetX.Clamp(-imageZoom.Width * (currentScale - 1), 0);
                imageZoom.TranslationY = targetY.Clamp(-imageZoom.Height * (currentScale - 1), 0);

                // Apply scale factor
                imageZoom.Scale = currentScale;
            }

            if (e.Status == GestureStatus.Completed)
            {
                // Store the translation delta's of the wrapped user interface element.
                 xOffset = imageZoom.TranslationX;
                 yOffset = imageZoom.TranslationY;
            }
        }
    }
}
