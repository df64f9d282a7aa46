/*
 * Builds a square tile that shows an icon above a two-line label, with a count badge overlapping
 * its upper right. The constructor stores the count text and then calls CrearVistas and
 * AgregarVistas. CrearVistas creates and configures each child view. AgregarVistas places those
 * views with constraints relative to the parent. The order matters because AgregarVistas adds
 * fields that only CrearVistas assigns. The label starts with fixed name and price text, and the
 * two spans are public so callers can replace it.
 */
using System;
using Xamarin.Forms;

namespace GardeRel
{
	public class ServiciosMisServicios : RelativeLayout
	{
		public RBoxView boxViewContenedor;
		CirculoNumero circuloCantidad;
		/// <summary>
		/// Kept as a field because the badge is created later in CrearVistas, not directly from the
		/// constructor argument.
		/// </summary>
		string cantidadServicioGlobal;
		Label labelServicio;

		public Span textoServicio;
		public Span valorServicio;
		Image icono;
        StackLayout stackContenedor;


		public ServiciosMisServicios(string cantidadServicio)
		{
			// Must be assigned before CrearVistas runs, since that method passes it to
			// CirculoNumero.
			cantidadServicioGlobal = cantidadServicio;
			CrearVistas();
			AgregarVistas();
		}
		void CrearVistas()
		{
            WidthRequest = LayoutTools._w(82);
            HeightRequest = LayoutTools._w(82);
            HorizontalOptions = LayoutOptions.CenterAndExpand;
            VerticalOptions = LayoutOptions.CenterAndExpand;


            stackContenedor = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = LayoutTools._w(70),
                HeightRequest = LayoutTools._w(70),
                Spacing = 0,
                Margin = 0,
                Padding = new Thickness(0, LayoutTools._h(12), 0, 0),
            };

            // Uses the same 70 by 70 size as stackContenedor so the two views overlap exactly.
            boxViewContenedor = new RBoxView
            {
                BackgroundColor = gb.colorPrimario,
                BorderRadius = 6,
                WidthRequest = LayoutTools._w(70),
                HeightRequest = LayoutTools._w(70)
            };

            icono = new Image
            {
                Source = Imagenes.Icono_MisServicios,
                WidthRequest = LayoutTools._w(27),
                HeightRequest = LayoutTools._h(24),
                VerticalOptions = LayoutOptions.Center,
            };

			labelServicio = new Label
			{
				FontFamily = gb.boldFont,
				FontSize = gb.font_8,
				TextColor = gb.colorBlanco,
				Margin = 0,
				MaxLines = 2,
				WidthRequest = LayoutTools._w(70),
				LineHeight = gb.lineHeight,
				LineBreakMode = LineBreakMode.TailTruncation,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalOptions = LayoutOptions.Center,
			};

			var formattedString = new FormattedString();

            // The trailing newline puts the price on a second line, and MaxLines 2 with tail
            // truncation cuts off a long name.
            textoServicio = new Span { Text = "Corte de cabello " + Environment.NewLine };
            valorServicio = new Span { Text = "$15.000" };
            formattedString.Spans.Add(textoServicio);
            formattedString.Spans.Add(valorServicio);

			labelServicio.FormattedText = formattedString;

			circuloCantidad = new CirculoNumero
			(
				cantidadServicioGlobal 
			);

            stackContenedor.Children.Add(icono);
            stackContenedor.Children.Add(labelServicio);

		}
        void AgregarVistas()
        {
            // The box and the stack share the same origin so the stack sits on the box. For a
            // parent 100 high, both start at y 15, while the badge starts at y 8 and x 68% of the
            // width, so it rises above the box.
            Children.Add(boxViewContenedor,
                        Constraint.RelativeToParent((p) => { return 0; }),
						Constraint.RelativeToParent((p) => { return (p.Height * 0.15); })
						);
            Children.Add(stackContenedor,
						Constraint.RelativeToParent((p) => { return 0; }),
						Constraint.RelativeToParent((p) => { return (p.Height * 0.15); })
						);
            // Added last so the badge is drawn over the tile.
            Children.Add(circuloCantidad,
						Constraint.RelativeToParent((p) => { return p.Width * 0.68; }),
						Constraint.RelativeToParent((p) => { return p.Height * 0.08; })
			);
		}
	}
}
