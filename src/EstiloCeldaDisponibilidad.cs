/*
 * Shows one availability row: a bold, black, centered label bound to horario_disponible inside a
 * vertically centered stack that becomes the cell's view.
 */
using Xamarin.Forms;

namespace GardeRel
{
	public class EstiloCeldaDisponibilidad : ViewCell
	{
		private StackLayout stackGeneral;
		private Label horarioDisponibilidad;
		public EstiloCeldaDisponibilidad()
		{
			stackGeneral = new StackLayout() { VerticalOptions = LayoutOptions.Center };
			horarioDisponibilidad = new Label() { FontFamily = gb.boldFont, FontSize = gb.font_14, TextColor = gb.colorNegro, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center };

			horarioDisponibilidad.SetBinding(Label.TextProperty, "horario_disponible");

			stackGeneral.Children.Add(horarioDisponibilidad);

			View = stackGeneral;
		}
	}
}
