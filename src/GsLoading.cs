/*
 * Builds a loading overlay: a white activity indicator over the primary color at 60% opacity. It
 * starts hidden, and callers show it through IsVisible. The spinner's x of 162.5 plus half of its
 * 50-unit width gives 187.5, the middle of a 375-unit width.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace GardeRel 
{
    public class GSLoading : RelativeLayout
    { 
        private ActivityIndicator gsLoading;
        public GSLoading()
        {
            CrearVistas();
            AgregarVistas();
        }

        private void CrearVistas() {
            gsLoading = new ActivityIndicator {
                IsRunning = true,
                IsVisible = true,
                Color = gb.colorBlanco
            };

            
            IsVisible = false;
            BackgroundColor = gb.colorPrimario.MultiplyAlpha(0.6);
        }

      
        private void AgregarVistas() {
            LayoutTools.addChild(this, gsLoading, LayoutTools._w(162.5), LayoutTools._h(307.5), LayoutTools._w(50), LayoutTools._w(50));
        }

    }
}
