/*
 * Builds one side-menu row as a horizontal stack of icon and title. The cell's BindingContext
 * supplies the Icono, IconoVisible and Titulo values through bindings, and every size is scaled by
 * LayoutTools from the 375-wide design.
 */
using Xamarin.Forms;

namespace GardeRel
{
	/// <summary>
	/// Row of the side menu: the bound MasterMenu's icon, shown only when IconoVisible is true, and
	/// its title.
	/// </summary>
	public class EstiloCelda : ViewCell
	{
		private StackLayout stackGeneral;
		private Image icono;
		private Label labelTitulo;
		public EstiloCelda()
		{
			stackGeneral = new StackLayout() { Orientation = StackOrientation.Horizontal, VerticalOptions = LayoutOptions.Center, Spacing = LayoutTools._w(14), Padding = new Thickness(LayoutTools._w(32), 0, 0, 0) };
			// The icon's width is scaled by _w and its height by _h, so on a screen with a
			// different aspect ratio from the design the icon is not square.
			icono = new Image() { WidthRequest = LayoutTools._w(22), HeightRequest = LayoutTools._h(22), VerticalOptions = LayoutOptions.Center };
			labelTitulo = new Label() { FontFamily = gb.boldFont, FontSize = gb.font_14, TextColor = gb.lightLabels, VerticalTextAlignment = TextAlignment.Center };

			icono.SetBinding(Image.SourceProperty, "Icono");
			icono.SetBinding(VisualElement.IsVisibleProperty, "IconoVisible");
			labelTitulo.SetBinding(Label.TextProperty, "Titulo");

			stackGeneral.Children.Add(icono);
			stackGeneral.Children.Add(labelTitulo);

			View = stackGeneral;
		}
	}
}
