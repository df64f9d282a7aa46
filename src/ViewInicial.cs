/*
 * Full-size layout filled with gb.colorPrimario, holding a logo placed at fixed scaled coordinates
 * that starts fully transparent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GardeRel
{
	public class ViewInicial : RelativeLayout
    {
        public Image imagenGardeRel;
		public ViewInicial()
		{
            BackgroundColor = gb.colorPrimario;

			// Opacity 0 keeps the logo hidden until other code changes it.
			imagenGardeRel = new Image { Source = Imagenes.Icono_GardeRel_Blanco, Opacity = 0};

			// Added to one argument and subtracted from the next, so their sum stays 395.
			double bordeMargen = 0;
			LayoutTools.addChild(this, imagenGardeRel, LayoutTools._w(37), LayoutTools._h(272 + bordeMargen), LayoutTools._w(301), LayoutTools._h(123 - bordeMargen));
		}
	}
}
