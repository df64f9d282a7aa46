/*
 * Builds a list cell for one voucher row. The cell is a rounded white card over a larger shadowed
 * backing, holding a rounded avatar, a right-aligned value, two title-and-value text blocks and a
 * "Redimir" button, all filled by bindings to the row's data. Tapping the button walks up to the
 * hosting Bonos page and finds the voucher whose id matches the hidden id label. It then shows
 * that page's loading indicator and sends the id to APIServices.ValidarBono. A "206" reply
 * replaces the page with a Servicios page for that voucher, and a "406" reply shows the server's
 * message in an alert.
 */
using System;
using System.Linq;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Forms;
namespace GardeRel
{
    public class EstiloCeldaBonos : ViewCell
    {
		private RelativeLayout vistaGeneralCelda;
		private Label labelProfesional;
		private Label labelVigenciaHasta;
		private Label labelValor;
		/// <summary>
		/// Holds the bound barberos_bonos_id for the tap handler, which reads its Text to find this
		/// row's voucher; it is added with negative offsets and zero size arguments.
		/// </summary>
		private Label labelId;
		private StackLayout stackTextos;
		private RBoxView boxContenedor;
		private RBoxView bgContenedor;
		private BotonIxraNix botonGeneral;
		private Span textoProfesionalTitulo;
        private Span textoProfesional;
        private Span textoVigenciaHastaTitulo;
        private Span textoVigenciaHasta;
		private CachedImage imagen;

        public EstiloCeldaBonos()
        {
			stackTextos = new StackLayout() { BackgroundColor = Color.Transparent, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.StartAndExpand };

            boxContenedor = new RBoxView() { BorderRadius = LayoutTools._h(10), BackgroundColor = gb.colorBlanco };

            // The transparent backing carries the shadow and sits behind boxContenedor, which
            // holds the white fill.
            bgContenedor = new RBoxView() { StrokeThickness = 6, HasShadow = true, BorderRadius = LayoutTools._h(10), BackgroundColor = Color.Transparent, StrokeColor = Color.Transparent };
			vistaGeneralCelda = new RelativeLayout() { BackgroundColor = Color.Transparent, Padding = 0, Margin = 0 };
            labelId = new Label();
			labelId.SetBinding(Label.TextProperty, "barberos_bonos_id");
            
			// Textos
            labelProfesional = new Label() { BackgroundColor = Color.Transparent, FontFamily = gb.regularFont, FontSize = gb.font_14, LineHeight = gb.lineHeight };

            // The title span ends with a newline, so the bound value is shown on the line below
            // its bold title.
            textoProfesionalTitulo = new Span() { Text = "Profesional: " + Environment.NewLine, FontFamily = gb.boldFont, FontSize = gb.font_14 };
            textoProfesional = new Span() { FontFamily = gb.regularFont, FontSize = gb.font_14 };
			textoProfesional.SetBinding(Span.TextProperty, "alias");

			FormattedString textoLabelProfesional = new FormattedString();
            textoLabelProfesional.Spans.Add(textoProfesionalTitulo);
            textoLabelProfesional.Spans.Add(textoProfesional);

			labelProfesional.FormattedText = textoLabelProfesional;

			labelVigenciaHasta = new Label() { BackgroundColor = Color.Transparent, FontFamily = gb.regularFont, FontSize = gb.font_14, LineHeight = gb.lineHeight };

			FormattedString textoLabelVigenciaHasta = new FormattedString();
            textoVigenciaHastaTitulo = new Span() { Text = "Vigencia hasta: " + Environment.NewLine, FontFamily = gb.boldFont, FontSize = gb.font_14 };
            this.textoVigenciaHasta = new Span() { FontFamily = gb.regularFont, FontSize = gb.font_14 };
			this.textoVigenciaHasta.SetBinding(Span.TextProperty, "vigencia_hasta");

            textoLabelVigenciaHasta.Spans.Add(textoVigenciaHastaTitulo);
			textoLabelVigenciaHasta.Spans.Add(this.textoVigenciaHasta);

			labelVigenciaHasta.FormattedText = textoLabelVigenciaHasta;

			// Imagen
			imagen = new CachedImage
            {
                LoadingPlaceholder = Imagenes.Icono_Logo_IxraNix,
                Aspect = Aspect.AspectFit,
                RetryCount = 0,
                RetryDelay = 250,
                Transformations = new System.Collections.Generic.List<FFImageLoading.Work.ITransformation> { new RoundedTransformation(21, LayoutTools._w(76), LayoutTools._h(98)) }
            };

			// With RetryCount 0, a failed avatar load is not retried.
			imagen.SetBinding(CachedImage.SourceProperty, "avatar_bono");

			// Valor
			labelValor = new Label() { BackgroundColor = Color.Transparent, FontFamily = gb.boldFont, FontSize = gb.font_14, HorizontalTextAlignment = TextAlignment.End };

			labelValor.SetBinding(Label.TextProperty, "valor_bono");

			// The button is sized in LayoutTools units, and its label is sized to match.
			botonGeneral = new BotonIxraNix(true);
            botonGeneral.labelBoton.Text = "Redimir";
			botonGeneral.botonIxraNix.WidthRequest = LayoutTools._w(111);
			botonGeneral.botonIxraNix.HeightRequest = LayoutTools._h(48);
			botonGeneral.labelBoton.WidthRequest = LayoutTools._w(111);
			botonGeneral.labelBoton.HeightRequest = LayoutTools._h(48);
			botonGeneral.HorizontalOptions = LayoutOptions.Center;
			botonGeneral.tapButton.Tapped += TapButton_Tapped;

	        stackTextos.Children.Add(labelProfesional);
            stackTextos.Children.Add(labelVigenciaHasta);

			// The backing is offset by 1.2 times this margin and grown by 3 times it. With 4, it
			// starts at _w(25.2), _h(0.2) and spans _w(327) by _h(173). That puts it 4.8 units
			// left of and above the card and 7.2 units past its right and bottom edges.
			int margenSombra = 4;

			// The backing is added before the card so the card is drawn on top of it.
			LayoutTools.addChild(vistaGeneralCelda,
			bgContenedor,
			LayoutTools._w(30 - margenSombra * 1.2),
			LayoutTools._h(5 - margenSombra * 1.2),
			LayoutTools._w(315 + margenSombra * 3),
			LayoutTools._h(161 + margenSombra * 3));

            LayoutTools.addChild(vistaGeneralCelda,
                                 boxContenedor,
                                 LayoutTools._w(30),
                                 LayoutTools._h(5),
                                 LayoutTools._w(315),
                                 LayoutTools._h(161));
            
			LayoutTools.addChild(vistaGeneralCelda,
			 labelId,
			 -LayoutTools._w(30),
			 -LayoutTools._h(5),
			 LayoutTools._w(0),
			 LayoutTools._h(0));
			            
			// Unlike the card, these children are placed as fractions of the cell's own size. In a
			// cell 375 wide, the image starts near x 35.6 and is about 108.8 wide.
			vistaGeneralCelda.Children.Add(imagen,
										 Constraint.RelativeToParent((parent) =>
                                               {
										return parent.Width * 0.095;
                                               }),
                                               Constraint.RelativeToParent((parent) =>
                                               {
										return parent.Height * 0.18;
                                               }),
										Constraint.RelativeToParent((parent) =>
											{
										return parent.Width * 0.29;
											}),
											Constraint.RelativeToParent((parent) =>
												{
										return parent.Height * 0.63;
												}));
            // Only x and y are given here, so the text stack takes its size from its labels.
            vistaGeneralCelda.Children.Add(stackTextos,
                                           Constraint.RelativeToParent((parent) =>
                                                                       {
                                               return parent.Width * 0.46;
                                                                       }),
                                           Constraint.RelativeToParent((parent) =>
                                                                       {
                                               return parent.Height * 0.2;
                                                                       }));
			vistaGeneralCelda.Children.Add(botonGeneral,
											Constraint.RelativeToParent((parent) =>
												{
											return parent.Width * 0.5;
												}),
												Constraint.RelativeToParent((parent) =>
													{
												return parent.Height * 0.6;
													}));
			// With a width of 0.8 and end alignment, the value text ends near 0.898 of the cell
			// width.
			vistaGeneralCelda.Children.Add(labelValor,
										   Constraint.RelativeToParent((parent) =>
                                                                       {
                                               return parent.Width * 0.098;
                                                                       }),
                                           Constraint.RelativeToParent((parent) =>
                                                                       {
                                               return parent.Height * 0.08;
                                                                       }),
                                           Constraint.RelativeToParent((parent) =>
                                                                       {
                                               return parent.Width * 0.8;
                                                                       })
			);

			View = vistaGeneralCelda;
            View.GestureRecognizers.Add(new TapGestureRecognizer());

		}
		/// <summary>
		/// Does nothing unless the cell's third ancestor is a Bonos page.
		/// </summary>
		private async void TapButton_Tapped(object sender, EventArgs e)
		{
			if (Parent.Parent.Parent is Bonos)
			{
				Bonos paginaActual = Parent.Parent.Parent as Bonos;

				// The match compares each voucher's id with the text bound into labelId.
				TarjetasBonosData tarjetaInformacion = paginaActual.bonos.FirstOrDefault(bono => bono.barberos_bonos_id.Equals(labelId.Text));

                // The loading indicator is shown before the API call and is hidden on each path
                // out of this branch.
                gb.CargandoGeneral(paginaActual.loading, true, paginaActual);

                Tuple<TarjetasBonos, Response> respuestaValidarBono = await APIServices.ValidarBono(tarjetaInformacion.barberos_bonos_id);

                if (respuestaValidarBono == null)
                {
					gb.CargandoGeneral(paginaActual.loading, false, paginaActual);
					return;
                }

				// Codes other than 206 and 406 only hide the loading indicator.
				switch (respuestaValidarBono.Item2.codigoRespuesta)
				{
					case "206":
						{
							// Servicios is pushed first, and the voucher page is removed
							// afterwards, so going back from Servicios skips the voucher page.
							await paginaActual.Navigation.PushAsync(new Servicios(tarjetaInformacion.idEstilista, tarjetaInformacion.valor, tarjetaInformacion.barberos_bonos_id));
							paginaActual.Navigation.RemovePage(paginaActual);
						}
						break;

					case "406":
						{
							await paginaActual.DisplayAlert("Notificación", respuestaValidarBono.Item2.mensaje, "Aceptar");
						}
						break;
				}

				// This also runs after a 206 navigation, on the page already removed from the
				// stack.
				gb.CargandoGeneral(paginaActual.loading, false, paginaActual);
			}
		}
    }
}
