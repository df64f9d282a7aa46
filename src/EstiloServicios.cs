/*
 * Builds a list cell for one service and lets the user change how many of it are ordered. On the
 * left it shows name, description and price; on the right a title, a round cached image and a
 * points line; at the bottom a minus, count and plus bar. Every label takes its text from a
 * binding on the cell's BindingContext. The plus and minus handlers change the shown count, then
 * find the parent Servicios page and the matching item in its listaServicios. They update the
 * page's running total and button text, and the item's count and line total, parsing all the
 * numbers from strings with int.Parse.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Com.OneSignal;
using Com.OneSignal.Abstractions;
using Newtonsoft.Json;
using FFImageLoading.Forms;

namespace GardeRel
{
    /// <summary>
    /// Builds its whole view tree once in the constructor. Bindings then fill in the labels and
    /// image for whichever item the cell shows.
    /// </summary>
    public class EstiloServicios : ViewCell
    {
        /// <summary>
        /// Root of the cell. Every child is placed on it by an absolute x, y, width and height
        /// rectangle.
        /// </summary>
        private RelativeLayout vistaGeneralCelda;
        /// <summary>
        /// Attached to the root view at the end of the constructor.
        /// </summary>
        private TapGestureRecognizer tapMiServicio = new TapGestureRecognizer();
        private Label labelServicio;
        private Label labelDescripcion;
        private Label labelPrecio;
        private Label tituloGenero;
        private Label labelCantidades;
        /// <summary>
        /// Holds the bound servicio_id so the click handlers can match this cell to its item in the
        /// page's list.
        /// </summary>
        private Label labelId;
        private Label textoPuntos;

        private StackLayout stackTextos;
        private StackLayout stackGenero = new StackLayout() { BackgroundColor = Color.Transparent};
        /// <summary>
        /// Holds minus, count and plus, left to right, in the order the constructor adds them.
        /// </summary>
        private StackLayout stackSuma = new StackLayout() { Orientation = StackOrientation.Horizontal};

        /// <summary>
        /// White rounded boxes: this one is the card, and boxContenedorSuma is the counter bar.
        /// </summary>
        private RBoxView boxContenedor;
        /// <summary>
        /// Has a transparent fill and stroke with HasShadow set. It is placed larger than
        /// boxContenedor and added before it, so it sits behind the card.
        /// </summary>
        private RBoxView bgContenedor;
        private RBoxView boxContenedorSuma;
        private RBoxView bgContenedorSuma;

        private Xamarin.Forms.Button signoPlus;
        private Xamarin.Forms.Button signoMenos;

        public CachedImage imagen;

        public EstiloServicios()
        {
            this.stackTextos = new StackLayout() { BackgroundColor = Color.Transparent, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.StartAndExpand, Spacing = LayoutTools._h(8), WidthRequest = LayoutTools._w(180) };

            // Shows the placeholder until the bound source loads. RetryCount 0 means a failed load
            // is not retried. The circle transformation crops the picture round.
            this.imagen = new FFImageLoading.Forms.CachedImage { LoadingPlaceholder = Imagenes.avatar_sin_imagen, Aspect = Aspect.AspectFit , WidthRequest = LayoutTools._w(71), RetryCount = 0,
                RetryDelay = 250,
                Transformations = {
                    new FFImageLoading.Transformations.CircleTransformation{}
                }
            };
            imagen.SetBinding(CachedImage.SourceProperty, "icono");

            this.boxContenedor = new RBoxView {BorderRadius = LayoutTools._h(10), BackgroundColor = gb.colorBlanco};
            this.bgContenedor = new RBoxView { StrokeThickness = 6, HasShadow = true, BorderRadius = LayoutTools._h(10), BackgroundColor = Color.Transparent, StrokeColor = Color.Transparent};

            this.boxContenedorSuma = new RBoxView { BorderRadius = LayoutTools._h(7), BackgroundColor = gb.colorBlanco };
            this.bgContenedorSuma = new RBoxView { StrokeThickness = 6, HasShadow = true, BorderRadius = LayoutTools._h(7), BackgroundColor = Color.Transparent, StrokeColor = Color.Transparent};

            this.vistaGeneralCelda = new RelativeLayout() { BackgroundColor = Color.Transparent, Padding = 0, Margin = 0 };
            
            this.signoPlus = new Xamarin.Forms.Button {FontFamily = gb.boldFont, WidthRequest = LayoutTools._h(22), HeightRequest = LayoutTools._h(22), HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.StartAndExpand, ImageSource = Imagenes.Icono_Plus, BackgroundColor = gb.colorBlanco, TextColor = gb.colorPrimario };
            signoPlus.Clicked += SignoPlus_Clicked;
            this.signoMenos = new Xamarin.Forms.Button { FontFamily = gb.boldFont, WidthRequest = LayoutTools._h(22), HeightRequest = LayoutTools._h(22), HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.StartAndExpand, ImageSource = Imagenes.Icono_Menos, BackgroundColor = gb.colorBlanco, TextColor = gb.colorPrimario };
            signoMenos.Clicked += SignoMenos_Clicked;

            this.labelServicio = new Label { FontFamily = gb.boldFont, BackgroundColor = Color.Transparent, FontSize = gb.font_12, TextColor = gb.lightLabels };
            this.labelId = new Label {Opacity = 0};
            labelServicio.SetBinding(Label.TextProperty, "nombre");
            labelId.SetBinding(Label.TextProperty, "servicio_id");

            this.labelCantidades = new Label { FontFamily = gb.boldFont, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center, FontSize = gb.font_14, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand, TextColor = gb.lightLabels };
            // The handlers read this text back with int.Parse, so the bound cantidad must be
            // integer text.
            labelCantidades.SetBinding(Label.TextProperty, "cantidad");

            this.labelDescripcion = new Label { FontFamily = gb.regularFont, BackgroundColor = Color.Transparent, FontSize = gb.font_12, TextColor = gb.lightLabels, LineHeight = gb.lineHeight, MaxLines = 4 };
            labelDescripcion.SetBinding(Label.TextProperty, "descripcion");

            this.labelPrecio = new Label { FontFamily = gb.boldFont, BackgroundColor = Color.Transparent, FontSize = gb.font_12, TextColor = gb.lightLabels };
            // The handlers treat this text as the unit price. They strip "$ " and pass it through
            // gb.UnParsearDinero, and the result must then parse as an int.
            labelPrecio.SetBinding(Label.TextProperty, "precio");

            this.tituloGenero = new Label { FontFamily = gb.boldFont, BackgroundColor = Color.Transparent, FontSize = gb.font_12, TextColor = gb.lightLabels, MaxLines = 2, HorizontalTextAlignment = TextAlignment.Center };
            tituloGenero.SetBinding(Label.TextProperty, "genero");

            this.textoPuntos = new Label { FontFamily = gb.boldFont, BackgroundColor = Color.Transparent, FontSize = gb.font_12, TextColor = gb.colorPrimario, MaxLines = 2, HorizontalTextAlignment = TextAlignment.Center };
            textoPuntos.SetBinding(Label.TextProperty, "puntos_go_mostrar");

            this.stackSuma.Children.Add(this.signoMenos);
            this.stackSuma.Children.Add(this.labelCantidades);
            this.stackSuma.Children.Add(this.signoPlus);

            this.stackGenero.Children.Add(this.tituloGenero);
            this.stackGenero.Children.Add(this.imagen);
            this.stackGenero.Children.Add(this.textoPuntos);

            this.stackTextos.Children.Add(this.labelServicio);
            this.stackTextos.Children.Add(this.labelDescripcion);
            this.stackTextos.Children.Add(this.labelPrecio);

            // Offset for the shadow boxes: each sits margenSombra*1.2 left and up and is
            // margenSombra*3 wider and taller than its white box. With margenSombra 4, the card's
            // shadow starts at x 25.2 and is 327 wide, around a box at x 30 and 315 wide.
            int margenSombra = 4;

            // Added before boxContenedor because later children of a RelativeLayout draw over
            // earlier ones.
            LayoutTools.addChild(this.vistaGeneralCelda, this.bgContenedor,
                                                LayoutTools._w(30 - margenSombra*1.2), LayoutTools._h(5 - margenSombra * 1.2),
                                                LayoutTools._w(315 + (margenSombra*3)), LayoutTools._h(138 + (margenSombra * 3)));
            LayoutTools.addChild(this.vistaGeneralCelda, this.boxContenedor,
                                                LayoutTools._w(30), LayoutTools._h(5),
                                                LayoutTools._w(315), LayoutTools._h(138));

            LayoutTools.addChild(this.vistaGeneralCelda, this.stackTextos,
                                                LayoutTools._w(46), LayoutTools._h(17),
                                                LayoutTools._w(196), LayoutTools._h(92));
            LayoutTools.addChild(this.vistaGeneralCelda, this.stackGenero,
                                                LayoutTools._w(230), LayoutTools._h(17),
                                                LayoutTools._w(110), LayoutTools._h(92));
            // Uses the same shadow offsets as the card. With margenSombra 4 this gives x 127.5 -
            // 4.8 = 122.7, y 112 - 4.8 = 107.2, width 120 + 12 = 132 and height 22 + 12 = 34.
            LayoutTools.addChild(this.vistaGeneralCelda, this.bgContenedorSuma,
                                                LayoutTools._w(127.5 - (margenSombra*1.2)), LayoutTools._h(112 - (margenSombra*1.2)),
                                                LayoutTools._w(120 + (margenSombra*3)), LayoutTools._h(22 + (margenSombra*3)));
            LayoutTools.addChild(this.vistaGeneralCelda, this.boxContenedorSuma,
                                                LayoutTools._w(127.5), LayoutTools._h(112),
                                                LayoutTools._w(120), LayoutTools._h(22));
            // Uses the same rectangle as boxContenedorSuma. It is added after it so the buttons
            // and count draw on top of the white bar.
            LayoutTools.addChild(this.vistaGeneralCelda, this.stackSuma,
                                                LayoutTools._w(127.5), LayoutTools._h(112),
                                                LayoutTools._w(120), LayoutTools._h(22));
            // The zero rectangle keeps labelId in the tree, so its binding still updates, without
            // it taking up space.
            LayoutTools.addChild(this.vistaGeneralCelda, this.labelId,
                                                LayoutTools._w(0), LayoutTools._h(0),
                                                LayoutTools._w(0), LayoutTools._h(0));

            View = vistaGeneralCelda;
            View.GestureRecognizers.Add(tapMiServicio);
        }

        /// <summary>
        /// Removes one unit: it lowers the shown count, takes one unit price off the page total,
        /// and stores the new count and line total on the matching item.
        /// </summary>
        private void SignoMenos_Clicked(object sender, EventArgs e)
        {
            // The count is checked before it is lowered, so it can reach 0 but not go below. At 0
            // nothing changes, including the page total.
            if (int.Parse(labelCantidades.Text) >= 1)
            {
                labelCantidades.Text = (int.Parse(labelCantidades.Text) - 1).ToString();

                // Assumes the cell sits three levels below a Servicios page; any other nesting
                // makes paginaActual null.
                Servicios paginaActual = this.Parent.Parent.Parent as Servicios;

                // First throws InvalidOperationException when no item's servicio_id equals the
                // hidden label's text.
                var servicio = paginaActual.listaServicios.ToList().Where(elemento => elemento.servicio_id.Equals(labelId.Text)).First();

                String valorString = (labelPrecio.Text.Replace("$ ", ""));
                valorString = gb.UnParsearDinero(valorString);

                String cantidad = (labelCantidades.Text);

                // Takes one unit price off the running total. For example, a total of 30000 and a
                // price of 15000 give 15000.
                String valorFinal = (int.Parse(paginaActual.valorFinalizar) - int.Parse(valorString)).ToString();

                paginaActual.botonFinalizar.Text = "FINALIZAR SOLICITUD ($" + gb.ParsearDinero(valorFinal) + ")";
                paginaActual.valorFinalizar = valorFinal;
                servicio.servicio_id = (labelId.Text);
                servicio.cantidad = (labelCantidades.Text);
                // The line total is the unit price times the new count, so 15000 × 1 = 15000.
                servicio.valor_con_cantidad = ((int.Parse(valorString) * int.Parse(cantidad)).ToString());

            }
        }

        /// <summary>
        /// Adds one unit. It mirrors SignoMenos_Clicked but adds the unit price to the page total
        /// instead of subtracting it.
        /// </summary>
        private void SignoPlus_Clicked(object sender, EventArgs e)
        {
            // The count is checked before it is raised, so a count of 100 still passes and becomes
            // 101.
            if (int.Parse(labelCantidades.Text) <= 100)
            {
                labelCantidades.Text = (int.Parse(labelCantidades.Text) + 1).ToString();
                Servicios paginaActual = this.Parent.Parent.Parent as Servicios;

                var servicio = paginaActual.listaServicios.ToList().Where(elemento => elemento.servicio_id.Equals(labelId.Text)).First();

                servicio.cantidad = (labelCantidades.Text);

                String valorString = (labelPrecio.Text.Replace("$ ", ""));
                valorString = gb.UnParsearDinero(valorString);

                String cantidad = (labelCantidades.Text);

                String valorAnterior = paginaActual.valorFinalizar;
                // Adds one unit price to the previous total. For example, 15000 + 15000 = 30000.
                var valorFinal = (int.Parse(valorString) + int.Parse(valorAnterior)).ToString();

                // Rebuilds the button text from the new total, formatted by gb.ParsearDinero.
                paginaActual.botonFinalizar.Text = "FINALIZAR SOLICITUD ($" + gb.ParsearDinero(valorFinal) + ")";
                paginaActual.valorFinalizar = valorFinal;

                servicio.servicio_id = (labelId.Text);
                servicio.cantidad = (labelCantidades.Text);
                servicio.valor_con_cantidad = ((int.Parse(valorString) * int.Parse(cantidad)).ToString());

            }
        }

    }
}
