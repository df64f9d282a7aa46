/*
 * Builds a list cell that shows a barber shop card: a background image, a rounded cover photo, and
 * a stack holding the name, an availability dot and text, five star images and a travel time.
 * Every value comes from bindings to the row item's properties. Tapping the background image reads
 * the row's id from a hidden label and requests that shop's available schedules. On code "202" it
 * fills and fades in the hosting page's scheduling popup; on "406" it clears the session and opens
 * the login page. The page's loading indicator is shown before the request and hidden again on the
 * return paths.
 */
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GardeRel
{
    /// <summary>
    /// The cell's View is built once in the constructor, and the list supplies each row item as its
    /// binding context.
    /// </summary>
    public class EstiloCeldaBarberia : ViewCell
    {
        private RelativeLayout vistaGeneralCelda;
        private NativeImage imagenBoton;
        /// <summary>
        /// This recognizer is attached only to imagenBoton, so the tap handler runs for the
        /// background image and not for the rest of the cell.
        /// </summary>
        private TapGestureRecognizer tapImagen;
        private Label nombreBarberia;
        private Label disponibilidad;
        private Label labelTiempo;
        /// <summary>
        /// Holds the row id, which the tap handler reads from Text. It is added to the tree but
        /// never shown.
        /// </summary>
        private Label labelId;
        private StackLayout stackHorizontalDisponibilidad;
        private StackLayout stackGeneral;
        private StackLayout stackEstrellas;
        private StackLayout stackTiempo;
        private RBoxView boxDisponibilidad;
        private Image estrellaUno;
        private Image estrellaDos;
        private Image estrellaTres;
        private Image estrellaCuatro;
        private Image estrellaCinco;
        private Image iconoTiempo;
        private BoxView boxLine;
        private FFImageLoading.Forms.CachedImage imagen;

        public EstiloCeldaBarberia()
        {

            tapImagen = new TapGestureRecognizer();
            labelId = new Label
            {
                IsVisible = false
            };
            stackHorizontalDisponibilidad = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
            };
            stackEstrellas = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
            };
            stackTiempo = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
            };

            // InputTransparent here and on the cover image lets taps on the text and photo reach
            // imagenBoton, which sits behind them.
            stackGeneral = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 2,
                VerticalOptions = LayoutOptions.Center,
                InputTransparent = true
            };
            // Width and height both use _w(8), so the dot keeps equal sides whatever the screen's
            // height.
            boxDisponibilidad = new RBoxView
            {
                WidthRequest = LayoutTools._w(8),
                HeightRequest = LayoutTools._w(8),
                BorderRadius = LayoutTools._w(8),
                BackgroundColor = gb.coloreVerdeDisponible,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            boxLine = new BoxView
            {
                HeightRequest=1,
                BackgroundColor=gb.lightLabels,
            };


            // This binding replaces the initial gb.coloreVerdeDisponible background once the row
            // item supplies color_disponibilidad.
            boxDisponibilidad.SetBinding(BoxView.BackgroundColorProperty, "color_disponibilidad");
            vistaGeneralCelda = new RelativeLayout
            {
                BackgroundColor = Color.Transparent,
                Padding = 0,
                Margin = 0
            };
            nombreBarberia = new Label
            {
                FontFamily = gb.boldFont,
                FontSize = gb.font_14,
                TextColor = gb.colorPrimario,
                BackgroundColor = Color.Transparent,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0,0,0,LayoutTools._h(8))
            };
            nombreBarberia.SetBinding(Label.TextProperty, "alias");
            disponibilidad = new Label
            {
                FontFamily = gb.regularFont,
                FontSize = gb.font_8,
                BackgroundColor = Color.Transparent,
            };
            disponibilidad.SetBinding(Label.TextProperty, "estado_servicio");
            labelTiempo = new Label {
                FontFamily = gb.regularFont,
                FontSize = gb.smallFontSize,
                BackgroundColor = Color.Transparent,
                TextColor=gb.colorNegro
            };
            labelTiempo.SetBinding(Label.TextProperty, "distancia_tiempo");
            imagenBoton = new NativeImage
            {
                Aspect = Aspect.Fill,
                BackgroundColor = Color.Transparent,
            };
            iconoTiempo = new Image
            {
                Source = Imagenes.IconoTiempo
            };
            // RetryCount 0 means a failed load is not retried. The rounded transformation uses
            // _w(76) by _h(98), close to the 77 by 98 slot the image is placed in.
            imagen = new FFImageLoading.Forms.CachedImage
            {
                LoadingPlaceholder = Imagenes.avatar_sin_imagen,
                Transformations =  new List<FFImageLoading.Work.ITransformation>() { new FFImageLoading.Transformations.RoundedTransformation(21, LayoutTools._w(76), LayoutTools._h(98)) },
                Aspect = Aspect.AspectFit,
                RetryCount = 0,
                RetryDelay = 250,
                InputTransparent = true
            };
            imagen.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "foto_portada");
            // Each star uses _w for its width and _h for its height, so on some screens the stars
            // may not be square.
            estrellaUno = new Image
            {
                WidthRequest = LayoutTools._w(12),
                HeightRequest = LayoutTools._h(12),
            };
            estrellaDos = new Image
            {
                WidthRequest = LayoutTools._w(12),
                HeightRequest = LayoutTools._h(12),
            };
            estrellaTres = new Image
            {
                WidthRequest = LayoutTools._w(12),
                HeightRequest = LayoutTools._h(12),
            };
            estrellaCuatro = new Image
            {
                WidthRequest = LayoutTools._w(12),
                HeightRequest = LayoutTools._h(12),
            };
            estrellaCinco = new Image
            {
                WidthRequest = LayoutTools._w(12),
                HeightRequest = LayoutTools._h(12),
            };
            // Every star position binds to its own property, so the row item picks each of the
            // five images and the cell computes no rating.
            estrellaUno.SetBinding(Image.SourceProperty, "EstrellaUno");
            estrellaDos.SetBinding(Image.SourceProperty, "EstrellaDos");
            estrellaTres.SetBinding(Image.SourceProperty, "EstrellaTres");
            estrellaCuatro.SetBinding(Image.SourceProperty, "EstrellaCuatro");
            estrellaCinco.SetBinding(Image.SourceProperty, "EstrellaCinco");

            stackHorizontalDisponibilidad.Children.Add(boxDisponibilidad);
            stackHorizontalDisponibilidad.Children.Add(disponibilidad);
            stackHorizontalDisponibilidad.Children.Add(labelId);



            stackEstrellas.Children.Add(estrellaUno);
            stackEstrellas.Children.Add(estrellaDos);
            stackEstrellas.Children.Add(estrellaTres);
            stackEstrellas.Children.Add(estrellaCuatro);
            stackEstrellas.Children.Add(estrellaCinco);


            stackTiempo.Children.Add(iconoTiempo);
            stackTiempo.Children.Add(labelTiempo);

            // The order of these children sets the vertical order: name, availability row, stars,
            // a 1-unit divider line, then the time row.
            stackGeneral.Children.Add(nombreBarberia);
            stackGeneral.Children.Add(stackHorizontalDisponibilidad);
            stackGeneral.Children.Add(stackEstrellas);
            stackGeneral.Children.Add(boxLine);
            stackGeneral.Children.Add(stackTiempo);

            imagenBoton.SetBinding(Image.SourceProperty, "ImagenTarjeta");
            labelId.SetBinding(Label.TextProperty, "id");

            imagenBoton.GestureRecognizers.Add(tapImagen);
            tapImagen.Tapped += TapImagen_Tapped;


            //vistaGeneralCelda container

            LayoutTools.addChild(vistaGeneralCelda, imagenBoton,
                LayoutTools._w(50), LayoutTools._h(0), LayoutTools._w(275), LayoutTools._h(173));
            // The cover photo starts at x _w(81) and is _w(77) wide, so it ends at _w(158). The
            // text stack starts at _w(166), which leaves a gap of 8 units to its right. Both sit
            // on the background image, which spans _w(50) to _w(325).
            LayoutTools.addChild(vistaGeneralCelda, imagen,
                LayoutTools._w(81), LayoutTools._h(32), LayoutTools._w(77), LayoutTools._h(98));
            LayoutTools.addChild(vistaGeneralCelda, stackGeneral,
                LayoutTools._w(166), LayoutTools._h(32), LayoutTools._w(141), LayoutTools._h(100));


            View = vistaGeneralCelda;
            View.GestureRecognizers.Add(new TapGestureRecognizer());
        }

        /// <summary>
        /// The handler walks exactly three Parent levels up to reach the page. If the cell is
        /// hosted any other way, the check fails and nothing happens.
        /// </summary>
        private async void TapImagen_Tapped(object sender, EventArgs e)
        {
            if (this.Parent.Parent.Parent is PaginaBarberias)
            {
                var paginaActual = this.Parent.Parent.Parent as PaginaBarberias;
                // The popup's StyleId gets the row id before the request starts, so it is set even
                // when the request later returns null.
                paginaActual.popUpAgendamientos.StyleId = labelId.Text;
                gb.CargandoGeneral(paginaActual.loading, true, paginaActual, true);

                // Item1 carries the payload. Item2 carries the response status, with
                // codigoRespuesta and mensaje.
                var datos = await APIServices.TraerHorariosDisponiblesProfesionales(labelId.Text);
                // A null result only hides the loader, and no popup or message is shown.
                if (datos == null)
                {
                    gb.CargandoGeneral(paginaActual.loading, false, paginaActual, true);
                    return;
                }
                switch (datos.Item2.codigoRespuesta)
                {
                    case "202":
                        // A null list returns early, but an empty list still opens the popup in
                        // its no-data state.
                        if (datos.Item1.datos_horarios == null)
                        {
                            gb.CargandoGeneral(paginaActual.loading, false, paginaActual, true);
                            return;
                        }
                        // Clearing first keeps schedules from a previously tapped shop out of the
                        // list.
                        paginaActual.popUpAgendamientos.listaHorarios.Clear();
                        foreach (var datosHorarios in datos.Item1.datos_horarios)
                        {
                            paginaActual.popUpAgendamientos.listaHorarios.Add(datosHorarios);
                        }
                        // With 0 schedules the list is hidden and noDatos is shown; with 3,
                        // noDatos is hidden and the list is visible.
                        if (datos.Item1.datos_horarios.Count == 0)
                        {
                            paginaActual.popUpAgendamientos.listView.IsVisible = false;
                            paginaActual.popUpAgendamientos.noDatos.IsVisible = true;
                        }
                        else {
                            paginaActual.popUpAgendamientos.noDatos.IsVisible = false;
                            paginaActual.popUpAgendamientos.listView.IsVisible = true;
                        }
                        
                        // On Android the navigation bar is hidden before the popup appears.
                        if (Device.RuntimePlatform == Device.Android) {
                            NavigationPage.SetHasNavigationBar(paginaActual, false);
                        }
                        // The popup is made visible before fading so that the 280 ms fade to
                        // opacity 1 can be seen.
                        paginaActual.popUpAgendamientos.IsVisible = true;
                        await paginaActual.popUpAgendamientos.FadeTo(1, 280, Easing.CubicInOut);
                        break;
                    // The server message is shown first. The session is then deleted and Login is
                    // pushed.
                    case "406":
                        await paginaActual.DisplayAlert("Notificación", datos.Item2.mensaje, "Aceptar");
                        Storage.deleteSession();
                        await paginaActual.Navigation.PushAsync(new Login());
                        // This runs after Login is on top and removes whatever page sits at the
                        // bottom of the navigation stack.
                        paginaActual.Navigation.RemovePage(paginaActual.Navigation.NavigationStack[0]);
                        break;
                    // Any other code shows nothing and only reaches the loader call below.
                    default:
                        break;
                }
                // This line runs after a "202" with a list, after a "406", and for any other code.
                // Unlike the earlier calls, it passes false as the last argument.
                gb.CargandoGeneral(paginaActual.loading, false, paginaActual, false);
            }
        }
    }
}
