/*
 * Builds a list row that shows one service booking as a white rounded card over a shadowed frame,
 * with five caption-and-value lines and a forward arrow. Every value comes from data bindings on
 * the row's item, keyed by the item's property names, and the item's id is held in a label placed
 * outside the card. A tap anywhere on the row climbs the element tree to the MisServicios page and
 * looks up the matching DetalleMisServicios by that id. It then pushes a MisServiciosDetalle page
 * for that item, passing a flag read from the color of the page's history button.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GardeRel
{
    public class EstiloCeldaMisServicios : ViewCell
    {
        /// <summary>
        /// Root layout of the row. The shadow frame, the card, the text stack and the id label are
        /// placed on it in absolute coordinates, and it becomes the cell's View.
        /// </summary>
        RelativeLayout vistaGeneralCelda;

        /// <summary>
        /// A single recognizer attached to the root view, so a tap anywhere on the card opens the
        /// detail page.
        /// </summary>
        TapGestureRecognizer tapMiServicio = new TapGestureRecognizer();

        Label labelProfesional, labelAgendamiento, labelValor, labelEstado, idMiServicio, clienteId, labelPuntosGO;
        StackLayout stackHorizontal, stackTextos;
        RBoxView boxContenedor, bgContenedor;

        Image siguiente = new Image
        {

            Source = Imagenes.IconoSiguiente,


        };

        /// <summary>
        /// Each line pairs a fixed bold caption span with a regular span bound to an item property.
        /// These are public, so code holding the cell can change captions or fonts after
        /// construction.
        /// </summary>
        public Span boldProfesional, boldAgendamiento, boldValor, boldEstado, boldPuntos, textProfesional, textAgendamiento, textValor, textEstado, textPuntos;

        public EstiloCeldaMisServicios()
        {
            // Carries the row's id so the tap handler can find the matching item. It is added to
            // the layout outside the card rather than into the text stack.
            idMiServicio = new Label();
            idMiServicio.SetBinding(Label.TextProperty, "id");

            clienteId = new Label();
            clienteId.SetBinding(Label.TextProperty, "clientes_id");

            // Holds the text column and the arrow image side by side, centered in its slot on the
            // card.
            stackHorizontal = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                Spacing = LayoutTools._w(12),
            };

            stackTextos = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Spacing = 0
            };

            boxContenedor = new RBoxView
            {
                BorderRadius = LayoutTools._h(10),
                BackgroundColor = gb.colorBlanco,
            };
            // Transparent frame whose stroke and shadow form the card's outline. It is sized
            // larger than boxContenedor by the margin computed below.
            bgContenedor = new RBoxView
            {
                StrokeThickness = 6,
                HasShadow = true,
                BorderRadius = LayoutTools._h(10),
                BackgroundColor = Color.Transparent,
                StrokeColor = Color.Transparent
            };

            vistaGeneralCelda = new RelativeLayout
            {
                BackgroundColor = Color.Transparent,
                Padding = 0,
                Margin = 0,
            };

            labelProfesional = new Label
            {
                FontFamily = gb.regularFont,
                BackgroundColor = Color.Transparent,
                FontSize = gb.font_14,
                LineHeight = gb.lineHeight,
            };

            boldProfesional = new Span { Text = "Profesional: ", FontFamily = gb.boldFont, FontSize = gb.font_14 };
            textProfesional = new Span { FontFamily = gb.regularFont, FontSize = gb.font_14 };
            FormattedString textoLabelProfesional = new FormattedString();
            textoLabelProfesional.Spans.Add(boldProfesional);
            textoLabelProfesional.Spans.Add(textProfesional);
            labelProfesional.FormattedText = textoLabelProfesional;
            // Only the value span is bound, so the caption stays fixed while the text after it
            // changes with each row's profesional value.
            textProfesional.SetBinding(Span.TextProperty, "profesional");

            labelAgendamiento = new Label
            {
                FontFamily = gb.regularFont,
                BackgroundColor = Color.Transparent,
                FontSize = gb.font_14,
                LineHeight = gb.lineHeight,
            };

            boldAgendamiento = new Span { Text = "Agendamiento: ", FontFamily = gb.boldFont, FontSize = gb.font_14 };
            textAgendamiento = new Span { FontFamily = gb.regularFont, FontSize = gb.font_14 };
            FormattedString textoLabelAgendamiento = new FormattedString();
            textoLabelAgendamiento.Spans.Add(boldAgendamiento);
            textoLabelAgendamiento.Spans.Add(textAgendamiento);
            labelAgendamiento.FormattedText = textoLabelAgendamiento;
            // Same caption-plus-bound-value pattern, filled from the item's agendamiento property.
            textAgendamiento.SetBinding(Span.TextProperty, "agendamiento");

            labelValor = new Label
            {
                FontFamily = gb.regularFont,
                BackgroundColor = Color.Transparent,
                FontSize = gb.font_14,
                LineHeight = gb.lineHeight,
            };

            boldValor = new Span { Text = "Valor: ", FontFamily = gb.boldFont, FontSize = gb.font_14 };
            textValor = new Span { FontFamily = gb.regularFont, FontSize = gb.font_14 };
            FormattedString textoLabelValor = new FormattedString();
            textoLabelValor.Spans.Add(boldValor);
            textoLabelValor.Spans.Add(textValor);
            labelValor.FormattedText = textoLabelValor;
            // Filled from valor as plain bound text; no formatting is applied to the amount here.
            textValor.SetBinding(Span.TextProperty, "valor");

            labelEstado = new Label
            {
                FontFamily = gb.regularFont,
                BackgroundColor = Color.Transparent,
                FontSize = gb.font_14,
                LineHeight = gb.lineHeight,
            };

            boldEstado = new Span { Text = "Estado: ", FontFamily = gb.boldFont, FontSize = gb.font_14 };
            textEstado = new Span { FontFamily = gb.regularFont, FontSize = gb.font_14 };
            FormattedString textoLabelEstado = new FormattedString();
            textoLabelEstado.Spans.Add(boldEstado);
            textoLabelEstado.Spans.Add(textEstado);
            labelEstado.FormattedText = textoLabelEstado;
            textEstado.SetBinding(Span.TextProperty, "estado");

            labelPuntosGO = new Label
            {
                FontFamily = gb.regularFont,
                BackgroundColor = Color.Transparent,
                FontSize = gb.font_14,
                LineHeight = gb.lineHeight,
            };

            boldPuntos = new Span { Text = "Puntos ganados: ", FontFamily = gb.boldFont, FontSize = gb.font_14 };
            textPuntos = new Span { FontFamily = gb.regularFont, FontSize = gb.font_14 };
            FormattedString textoLabelPuntos = new FormattedString();
            textoLabelPuntos.Spans.Add(boldPuntos);
            textoLabelPuntos.Spans.Add(textPuntos);
            labelPuntosGO.FormattedText = textoLabelPuntos;
            // Bound to puntos_go. This is the fifth and last line of the text stack.
            textPuntos.SetBinding(Span.TextProperty, "puntos_go");


            // The order of these adds is the top-to-bottom order of the lines on the card, and the
            // arrow is added after the stack so it sits to the right.
            stackTextos.Children.Add(labelProfesional);
            stackTextos.Children.Add(labelAgendamiento);
            stackTextos.Children.Add(labelValor);
            stackTextos.Children.Add(labelEstado);
            stackTextos.Children.Add(labelPuntosGO);
            stackHorizontal.Children.Add(stackTextos);
            stackHorizontal.Children.Add(siguiente);

            tapMiServicio.Tapped += TapMiServicio_Tapped;

            // The shadow frame is the card grown by margenSombra on every side. With margenSombra =
            // 4, x = 30 - 4.8 = 25.2 and width = 315 + 12 = 327 (before scaling), so the 6-unit
            // stroke and shadow extend past the white card added next.
            var margenSombra = 4;
            LayoutTools.addChild(vistaGeneralCelda,
                bgContenedor,
               LayoutTools._w(30 - margenSombra * 1.2),
               LayoutTools._h(5 - margenSombra * 1.2),
               LayoutTools._w(315 + margenSombra * 3),
               LayoutTools._h(138 + margenSombra * 3));

            // Added after the shadow frame, so the white card is drawn on top of it. Swapping
            // these two calls would put the frame's stroke over the card.
            LayoutTools.addChild(vistaGeneralCelda,
              boxContenedor,
              LayoutTools._w(30),
              LayoutTools._h(5),
              LayoutTools._w(315),
              LayoutTools._h(138));


            // The text stack starts 32 units right of the card's left edge (62 - 30) and 23 below
            // its top (28 - 5). It is 92 tall, so it ends at 120, above the card's bottom at 143,
            // all before scaling.
            LayoutTools.addChild(vistaGeneralCelda,
              stackHorizontal,
              LayoutTools._w(62),
              LayoutTools._h(28),
              LayoutTools._w(285),
              LayoutTools._h(92));

            // A negative position and zero width keep the id label off the card, but it stays in
            // the view tree. That lets it inherit the row's binding context, so its id binding is
            // filled in.
            LayoutTools.addChild(vistaGeneralCelda,
              idMiServicio,
              -LayoutTools._w(62),
              -LayoutTools._h(28),
              LayoutTools._w(0));
            View = vistaGeneralCelda;

            // The recognizer goes on the root layout that was just set as View, so it covers the
            // whole row.
            View.GestureRecognizers.Add(tapMiServicio);
        }

        async void TapMiServicio_Tapped(object sender, EventArgs e)
        {
            // Walks three parents up from the cell and acts only when that ancestor is the
            // MisServicios page. In any other host the tap does nothing.
            if (this.Parent.Parent.Parent is MisServicios)
            {
                MisServicios paginaActual = this.Parent.Parent.Parent as MisServicios;

                // Finds the item whose id equals the text the hidden label received from its id
                // binding. FirstOrDefault returns the first match, or null when none matches.
                DetalleMisServicios selectedMisServicios = paginaActual.listadoMisServicios.FirstOrDefault(detalle => detalle.id.Equals(idMiServicio.Text));

                // The page's history button color decides the flag. If it has the primary color,
                // the page is built with true; any other color gives false.
                if (paginaActual.botonHistorial.BackgroundColor == gb.colorPrimario)
                {
                    await paginaActual.Navigation.PushAsync(new MisServiciosDetalle(selectedMisServicios, true));
                }
                else
                {
                    await paginaActual.Navigation.PushAsync(new MisServiciosDetalle(selectedMisServicios, false));
                }
            }
        }
    }
}
