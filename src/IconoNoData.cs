/*
 * Shows an empty-state message, "No tienes datos", in bold centered text across 375 width units.
 * It starts hidden until a caller sets IsVisible.
 */
using Xamarin.Forms;

namespace GardeRel {
    public class IconoNoData : RelativeLayout {

        private Image iconoNoData;
        private Label noHayDatos;
        public IconoNoData() {
            CrearVistas();
            AgregarVistas();
        }

        private void CrearVistas() {
            // The view starts hidden, and the page that owns it decides when to show it.
            IsVisible = false;
            iconoNoData = new Image {
                Source = Imagenes.Icono_No_Datos,
            };
            noHayDatos = new Label {
                Text = "No tienes datos",
                FontFamily = gb.boldFont,
                FontSize = gb.font_20,
                TextColor = gb.colorPrimario,
                HorizontalTextAlignment = TextAlignment.Center
            };
        }

        private void AgregarVistas() {
            LayoutTools.addChild(this, noHayDatos , LayoutTools._w(0), LayoutTools._h(0), LayoutTools._w(375));
        }

    }
}
