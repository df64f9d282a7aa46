/*
 * Builds a list row for one reward that can be bought with points: a rounded icon beside the bound
 * points and description, with a Reclamar button below, all on a white card over a shadowed frame.
 * The reward's id is kept in a bound label placed outside the card. Pressing the button climbs to
 * the PuntosGo page, finds the reward by that id, shows the page's loading indicator and sends the
 * claim through APIServices.ReclamarConPuntos with the user's points. The response code then
 * chooses between an alert followed by a move to the Bonos page, an alert alone, or just hiding
 * the indicator.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using FFImageLoading.Forms;
using FFImageLoading.Transformations;

namespace GardeRel
{
    public class EstiloCeldaPuntosGo : ViewCell
    {
        /// <summary>
        /// idPuntosGo holds the row's id for the claim lookup. tapPremio is attached to the whole
        /// row view.
        /// </summary>
        RelativeLayout vistaGeneralCelda; TapGestureRecognizer tapPremio = new TapGestureRecognizer(); Label labelReclama, labelDescripcion, idPuntosGo;
        StackLayout stackGeneral, stackHorizontal, stackLabels;
        RBoxView boxContenedor, bgContenedor;
        Button botonReclamar;
        CachedImage imagen;

        public EstiloCeldaPuntosGo()
        {

            idPuntosGo = new Label();
            idPuntosGo.SetBinding(Label.TextProperty, "id");
            // Stacks the icon-and-text row above the claim button.
            stackGeneral = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
            };

            stackHorizontal = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Spacing = LayoutTools._w(12),
                Orientation = StackOrientation.Horizontal,
            };

            // Top-aligned so the points heading lines up with the top of the icon.
            stackLabels = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                Spacing = 0
            };

            boxContenedor = new RBoxView
            {
                BorderRadius = LayoutTools._h(10),
                BackgroundColor = gb.colorBlanco,
            };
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

            labelReclama = new Label
            {
                FontFamily = gb.boldFont,
                BackgroundColor = Color.Transparent,
                FontSize = gb.font_14,
                LineHeight = gb.lineHeight,
                TextColor = gb.colorPrimario,
                HorizontalTextAlignment = TextAlignment.Start,
            };
            // Bound to puntos and drawn bold in the primary color as the heading line beside the
            // icon.
            labelReclama.SetBinding(Label.TextProperty, "puntos");


            // MaxLines of 3 caps how many lines the description can take inside the card.
            labelDescripcion = new Label
            {
                FontFamily = gb.regularFont,
                BackgroundColor = Color.Transparent,
                FontSize = gb.font_14,
                LineHeight = gb.lineHeight,
                MaxLines = 3,
                HorizontalTextAlignment = TextAlignment.Start,
            };
            labelDescripcion.SetBinding(Label.TextProperty, "descripcion");

            // Pressing this starts the claim through BotonReclamar_Clicked, wired up below.
            botonReclamar = new Button
            {
                Text = "Reclamar",
                FontSize = gb.font_12,
                FontFamily = gb.boldFont,
                BackgroundColor = gb.colorPrimario,
                TextColor = gb.colorBlanco,
                CornerRadius = (int)LayoutTools._h(6),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = LayoutTools._w(110),
                HeightRequest = LayoutTools._h(34),
            };

            // Shows the icon from the bound icono source, with the placeholder displayed while it
            // loads. RetryCount 0 means a failed load is not tried again, and the rounding
            // transformation is applied to the loaded image.
            imagen = new CachedImage
            {
                LoadingPlaceholder = Imagenes.Icono_Logo_IxraNix,
                Aspect = Aspect.AspectFit,
                WidthRequest = LayoutTools._w(55),
                HeightRequest = LayoutTools._h(55),
                VerticalOptions = LayoutOptions.Start,
                RetryCount = 0,
                RetryDelay = 250,
                Transformations = {

                        new RoundedTransformation(15,
                        LayoutTools._w(55),
                        LayoutTools._h(70)

                    )
            }

            };
            imagen.SetBinding(CachedImage.SourceProperty, "icono");

            stackLabels.Children.Add(labelReclama);
            stackLabels.Children.Add(labelDescripcion);

            stackHorizontal.Children.Add(imagen);
            stackHorizontal.Children.Add(stackLabels);

            stackGeneral.Children.Add(stackHorizontal);
            stackGeneral.Children.Add(botonReclamar);

            botonReclamar.Clicked += BotonReclamar_Clicked;
            tapPremio.Tapped += TapPremio_Tapped;

            // Same shadow-frame sizing as the services cell: with margenSombra = 4 the frame starts
            // 4.8 units up-left of the card and is 12 units larger.
            var margenSombra = 4;
            // Same shadow-frame-before-card order as the services cell, so the white card is drawn
            // over the frame.
            LayoutTools.addChild(vistaGeneralCelda,
                bgContenedor,
               LayoutTools._w(30 - margenSombra * 1.2),
               LayoutTools._h(5 - margenSombra * 1.2),
               LayoutTools._w(315 + margenSombra * 3),
               LayoutTools._h(138 + margenSombra * 3));

            LayoutTools.addChild(vistaGeneralCelda,
              boxContenedor,
              LayoutTools._w(30),
              LayoutTools._h(5),
              LayoutTools._w(315),
              LayoutTools._h(138));


            // Placed with x, y and width only, 21 units inside the card's left edge (51 - 30) and
            // 23 below its top (28 - 5).
            LayoutTools.addChild(vistaGeneralCelda,
              stackGeneral,
              LayoutTools._w(51),
              LayoutTools._h(28),
              LayoutTools._w(275));

            // Same off-card, zero-width placement as the services cell. Keeping the label in the
            // tree lets it inherit the row's binding context, so its id binding is filled in.
            LayoutTools.addChild(vistaGeneralCelda,
              idPuntosGo,
              -LayoutTools._w(62),
              -LayoutTools._h(28),
              LayoutTools._w(0));
            View = vistaGeneralCelda;

            View.GestureRecognizers.Add(tapPremio);
        }

        async void BotonReclamar_Clicked(object sender, EventArgs e)
        {
            // Acts only when the ancestor three levels up is the PuntosGo page, whose puntosGo
            // list and loading indicator are used below.
            if (this.Parent.Parent.Parent is PuntosGo)
            {
                PuntosGo paginaActual = this.Parent.Parent.Parent as PuntosGo;

                // Matches the reward by the id held in the hidden label. The result is null when
                // no reward in puntosGo has that id.
                TarjetasPuntosGoItem beneficio = paginaActual.puntosGo.FirstOrDefault(puntos => puntos.id.Equals(idPuntosGo.Text));

                // Shows the loading indicator before the network call, and every path below hides
                // it again. The user's points are sent as the string "0" when puntos_go is null.
                gb.CargandoGeneral(paginaActual.loading, true, paginaActual, true);
                //Reclamar beneficio
                var resultado = await APIServices.ReclamarConPuntos((App.usuario.puntos_go == null ? "0" : App.usuario.puntos_go), beneficio.ptos_requeridos, App.usuario.ID, beneficio.id, beneficio.valor_bono);

                // A null result ends the claim after hiding the indicator, with no alert.
                if (resultado == null)
                {
                    gb.CargandoGeneral(paginaActual.loading, false, paginaActual, true);
                    return;
                }
                else
                {
                    // For code "204", the Bonos page is pushed after the user dismisses the alert,
                    // and then this page is removed. Because Bonos is pushed first, the removed
                    // page is no longer on top, and going back from Bonos skips the rewards list.
                    if (resultado.Item2.codigoRespuesta == "204")
                    {
                        await paginaActual.DisplayAlert("Notificación", resultado.Item2.mensaje, "Aceptar");
                        await paginaActual.Navigation.PushAsync(new Bonos());

                        paginaActual.Navigation.RemovePage(paginaActual);
                    }
                    else if (resultado.Item2.codigoRespuesta == "406")
                    {
                        // Code "406" only shows the server message and leaves the user on the
                        // list. Any other code shows nothing.
                        await paginaActual.DisplayAlert("Notificación", resultado.Item2.mensaje, "Aceptar");
                    }
                }

                // Runs after both response branches, including after the page was removed in the
                // "204" case.
                gb.CargandoGeneral(paginaActual.loading, false, paginaActual, true);
            }
        }

        async void TapPremio_Tapped(object sender, EventArgs e)
        {

        }
    }
}
