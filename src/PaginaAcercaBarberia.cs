/*
 * Builds a profile page for one professional from a TarjetasBarberias record, showing their cover
 * photo, alias, star score, description, a horizontal strip of service cards and a button to
 * request a service. The constructor fixes the call order: the record is stored, CrearVistas
 * builds every control from it, AgregarVistas places them in one RelativeLayout, and
 * AgregarEventosControles wires the zoom overlay. Each time the page appears, OnAppearing fetches
 * the professional's services and rebuilds the card strip. A photo popup and a zoom overlay sit on
 * top of the layout; the popup is filled by CargarImagenesPeluquerosPorIdServicio and animated by
 * AnimacionPopUpIn and AnimacionPopUpOut. Showing either overlay hides the navigation bar, and the
 * back button closes the zoom overlay before it leaves the page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Forms;

namespace GardeRel
{
    public class PaginaAcercaBarberia : ContentPage
    {
        RelativeLayout vistaPrincipal;
        Label labelResena, labelPeluqueros, labelPuntaje, nombrePersona;
        BotonIxraNix botonServicios;
        StackLayout contenedorPeluqueros, contenedorGeneralPuntaje, contenedorNombreEstrella;
        ScrollView scrollTextoResena, scrollPeluqueros;
        /// <summary>
        /// Record passed to the constructor; CrearVistas, the service request and both API loads
        /// read from it, so it must be set before any of them run.
        /// </summary>
        TarjetasBarberias informacionSeleccionadaGlobal;
        CachedImage imagenServicio;
        Image iconoEstrellaLlena;
        GSLoading loading;
        /// <summary>
        /// Public so that code outside this page can reach the popup's controls and photo list.
        /// </summary>
        public PopUpImagenes popUpImagenes;
        ImageZoomPick zoomImage;
        BoxView boxViewSeparador;

        public PaginaAcercaBarberia(TarjetasBarberias informacionSeleccionada)
        {
            // The navigation bar shows the custom title view below; Title is still set to the same
            // text.
            Title = "Perfil del profesional";
            NavigationPage.SetTitleView(this, new ContentView
            {
                Content = new Label
                {
                    Text = "Perfil del profesional",
                    FontFamily = gb.boldFont,
                    TextColor = gb.colorPrimario,
                    FontSize = gb.font_20,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = ((Device.RuntimePlatform == "Android")) ? new Thickness(0, 0, LayoutTools._w(56), 0) :
                    new Thickness(0, LayoutTools._h(12), LayoutTools._w(56), 0),
                }
            });
            // Must run before CrearVistas, which reads the photo, alias, score and description
            // from this record.
            informacionSeleccionadaGlobal = informacionSeleccionada;
            CrearVistas();
            AgregarVistas();
            AgregarEventosControles();
        }

        public void CrearVistas()
        {
            // Root layout; every other control is placed in it by AgregarVistas.
            vistaPrincipal = new RelativeLayout
            {
                BackgroundColor = gb.titleColor,
            };           
             boxViewSeparador = new BoxView
            {
                BackgroundColor = gb.colorPrimario,
                HeightRequest = 0.5
            };
            loading = new GSLoading();
            zoomImage = new ImageZoomPick();
            contenedorPeluqueros = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
            };
            contenedorGeneralPuntaje = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,              
            };
            contenedorNombreEstrella = new StackLayout
            {

            };
            iconoEstrellaLlena = new Image
            {
                Source = Imagenes.IconoEstrellaLlena,
                WidthRequest = LayoutTools._w(19),
            };

            // The popup's close button runs the fade-and-shrink animation, which hides the popup
            // when it finishes.
            popUpImagenes = new PopUpImagenes();
            popUpImagenes.labelTituloPopUp.Text = "Mis trabajos";
            popUpImagenes.botonCerrar.Text = "Cerrar";
            popUpImagenes.botonCerrar.Clicked += BotonAceptar_Clicked;

            // The placeholder shows while the cover photo loads. RetryCount 0 means a failed
            // download is not tried again, so RetryDelay has no effect. The transformation rounds
            // the image's corners.
            imagenServicio = new CachedImage()
            {
                Source = informacionSeleccionadaGlobal.foto_portada,
                LoadingPlaceholder = Imagenes.avatar_sin_imagen,
                Aspect = Aspect.AspectFit,
                RetryCount = 0,
                RetryDelay = 250,
                Transformations = new List<FFImageLoading.Work.ITransformation>
               {
               new RoundedTransformation(21, LayoutTools._w(95), LayoutTools._w(95))
               }
            };
            nombrePersona = new Label
            {
                Text = informacionSeleccionadaGlobal.alias,
                FontFamily = gb.regularFont,
                TextColor = gb.colorPrimario,
                FontSize = gb.font_20,
                BackgroundColor = Color.Transparent,
                MaxLines = 2,
                LineHeight = gb.lineHeight,
            };
            // Concatenates the score with a label, so a score of 4 shows as "4 Estrellas".
            labelPuntaje = new Label
            {
                Text = informacionSeleccionadaGlobal.estrellas + " Estrellas",
                FontFamily = gb.regularFont,
                TextColor = gb.colorPrimario,
                FontSize = gb.font_20,
                BackgroundColor = Color.Transparent
            };
            labelResena = new Label
            {
                Text = informacionSeleccionadaGlobal.descripcion,
                FontFamily = gb.regularFont,
                FontSize = gb.font_14,
                TextColor = gb.lightLabels,
                BackgroundColor = Color.Transparent,
            };
            labelPeluqueros = new Label
            {
                Text = "Mis trabajos",
                FontFamily = gb.boldFont,
                TextColor = gb.colorPrimario,
                FontSize = gb.font_20,
                BackgroundColor = Color.Transparent
            };
            // The inner button and its label get the same size, so the label covers the button
            // area. The request handler is attached to the tapButton gesture, not to a Clicked
            // event.
            botonServicios = new BotonIxraNix(true);
            botonServicios.botonIxraNix.WidthRequest = LayoutTools._w(138);
            botonServicios.botonIxraNix.HeightRequest = LayoutTools._h(60);
            botonServicios.botonIxraNix.HorizontalOptions = LayoutOptions.CenterAndExpand;
            botonServicios.labelBoton.WidthRequest = LayoutTools._w(138);
            botonServicios.labelBoton.HeightRequest = LayoutTools._h(60);
            botonServicios.labelBoton.BackgroundColor = Color.Transparent;
            botonServicios.labelBoton.HorizontalOptions = LayoutOptions.CenterAndExpand;
            botonServicios.labelBoton.Text = "Solicitar servicio";
            botonServicios.tapButton.Tapped += TapButtonSolicitarServicio_Tapped;
            // Wraps the description in a scroll view, because AgregarVistas gives it a fixed
            // height.
            scrollTextoResena = new ScrollView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Default,
                Content = new StackLayout
                {
                    Children =
                    {
                        labelResena,
                    }
                }
            };
            // Cards are added to contenedorPeluqueros side by side, and this scroll view lets them
            // scroll horizontally when they are wider than the page.
            scrollPeluqueros = new ScrollView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Default,
                Orientation = ScrollOrientation.Horizontal,
                Content = new StackLayout
                {
                    Children =
                    {
                        contenedorPeluqueros,
                    }
                }
            };
        }

        private async void BotonAceptar_Clicked(object sender, EventArgs e)
        {
            await AnimacionPopUpOut();
        }

        /// <summary>
        /// Blocks the request unless estado_servicio is exactly "Disponible" (a case-sensitive
        /// comparison). Any other status gets an alert and returns without navigating. On success
        /// it pushes the Servicios page with the professional's id and "0" for the other two
        /// arguments.
        /// </summary>
        private async void TapButtonSolicitarServicio_Tapped(object sender, EventArgs e)
        {
            if (!informacionSeleccionadaGlobal.estado_servicio.Equals("Disponible"))
            {
                await DisplayAlert("Notificación", "Actualmente no se puede solicitar el servicio ya que el profesional no se encuentra disponible en este momento", "Aceptar");
                return;
            }
            await Navigation.PushAsync(new Servicios(informacionSeleccionadaGlobal.id, "0", "0"));
        }

        /// <summary>
        /// Nests the star icon and score under the name, then adds every view to the root with
        /// constraints taken from the parent's size, given in the order x, y, width, height.
        /// Children added later draw above earlier ones, so the three full-page overlays come last
        /// and cover the content.
        /// </summary>
        public void AgregarVistas()
        {
            contenedorGeneralPuntaje.Children.Add(iconoEstrellaLlena);
            contenedorGeneralPuntaje.Children.Add(labelPuntaje);

            contenedorNombreEstrella.Children.Add(nombrePersona);
            contenedorNombreEstrella.Children.Add(contenedorGeneralPuntaje);

            // Width and height both use the parent's width, so the photo stays square; on a
            // 400-wide page it is 100 by 100 at x = 48.
            vistaPrincipal.Children.Add(imagenServicio, Constraint.RelativeToParent((p) => p.Width * 0.12), Constraint.RelativeToParent((p) => p.Height * 0.019),
                                        Constraint.RelativeToParent((p) => p.Width * 0.25), Constraint.RelativeToParent((p) => p.Width * 0.25));
            vistaPrincipal.Children.Add(contenedorNombreEstrella, Constraint.RelativeToParent((p) => p.Width * 0.41), Constraint.RelativeToParent((p) => p.Height * 0.019),
                                        Constraint.RelativeToParent((p) => p.Width * 0.49));
            // The description's height also comes from the parent's width (0.14 × width), so a
            // 400-wide page gives a 56-high scroll box at 22% of the page height.
            vistaPrincipal.Children.Add(scrollTextoResena, Constraint.RelativeToParent((p) => p.Width * 0.05), Constraint.RelativeToParent((p) => p.Height * 0.22),
                                       Constraint.RelativeToParent((p) => p.Width * 0.9), Constraint.RelativeToParent((p) => p.Width * 0.14));
            // The separator spans the full width from the left edge.
            vistaPrincipal.Children.Add(boxViewSeparador, Constraint.RelativeToParent((p) => 0), Constraint.RelativeToParent((p) => p.Height * 0.34),
                                       Constraint.RelativeToParent((p) => p.Width));
            vistaPrincipal.Children.Add(labelPeluqueros, Constraint.RelativeToParent((p) => p.Width * 0.072), Constraint.RelativeToParent((p) => p.Height * 0.4),
                                       Constraint.RelativeToParent((p) => p.Width * 0.85));
            vistaPrincipal.Children.Add(scrollPeluqueros, Constraint.RelativeToParent((p) => p.Width * 0.1), Constraint.RelativeToParent((p) => p.Height * 0.46),
                                        Constraint.RelativeToParent((p) => p.Width * 0.8));
            // Only x and y are given, so the button keeps its own requested size.
            vistaPrincipal.Children.Add(botonServicios, Constraint.RelativeToParent((p) => p.Width * 0.31),
                                        Constraint.RelativeToParent((p) => p.Height * 0.78));
            // The loading view, the popup and the zoom view each cover the whole page. The zoom
            // view is added last, so it draws above everything else.
            vistaPrincipal.Children.Add(loading, Constraint.RelativeToParent((p) => 0), Constraint.RelativeToParent((p) => 0),
                                        Constraint.RelativeToParent((p) => p.Width), Constraint.RelativeToParent((p) => p.Height));
            vistaPrincipal.Children.Add(popUpImagenes, Constraint.RelativeToParent((p) => 0), Constraint.RelativeToParent((p) => 0),
                                        Constraint.RelativeToParent((p) => p.Width),
                                        Constraint.RelativeToParent((p) => p.Height));
            vistaPrincipal.Children.Add(zoomImage,
                Constraint.RelativeToParent((p) => 0),
                Constraint.RelativeToParent((p) => 0),
                Constraint.RelativeToParent((p) => p.Width),
                Constraint.RelativeToParent((p) => p.Height));
            Content = vistaPrincipal;
        }

        /// <summary>
        /// Must run after CrearVistas, because it subscribes to an event on zoomImage, which
        /// CrearVistas creates.
        /// </summary>
        public void AgregarEventosControles()
        {
            zoomImage.gestoCerrar.Tapped += GestoCerrar_Tapped;
        }

        /// <summary>
        /// A tap at normal scale closes the zoom overlay. A tap while zoomed only animates the
        /// image back to scale 1 and position 0,0 and resets the zoom state, leaving the overlay
        /// open, so a second tap closes it.
        /// </summary>
        private void GestoCerrar_Tapped(object sender, EventArgs e)
        {
            if (zoomImage.imageZoom.Scale == 1)
            {
                zoomImage.IsVisible = false;
                return;
            }
            zoomImage.imageZoom.ScaleTo(1, 50, Easing.Linear);
            zoomImage.imageZoom.TranslateTo(0, 0, 50, Easing.Linear);
            zoomImage.Reset();
        }



        /// <summary>
        /// All four animations start before the first await, so they run together. Awaiting them in
        /// turn only waits until the longest one (200 ms) is done. The popup is hidden only after
        /// that, and it is left at scale 0.7 with the icon and button fully transparent.
        /// </summary>
        public async Task AnimacionPopUpOut()
        {
            NavigationPage.SetHasNavigationBar(this, true);
            var iconoAnimacion = popUpImagenes.Icono_Logo_IxraNix.FadeTo(0, 50, Easing.Linear);
            var animacionUno = popUpImagenes.boxViewContenedor.ScaleTo(0.7, 200, Easing.Linear);
            var animacionDos = popUpImagenes.listaImagenes.ScaleTo(0.7, 200, Easing.Linear);
            var animacionCuatro = popUpImagenes.botonCerrar.FadeTo(0, 50, Easing.Linear);

            await iconoAnimacion;
            await animacionUno;
            await animacionDos;
            await animacionCuatro;
            popUpImagenes.IsVisible = false;
        }
        /// <summary>
        /// Makes the popup visible first and then brings it back from the state AnimacionPopUpOut
        /// leaves it in, with scale 1 and opacity 1. The four animations run at the same time, and
        /// the task ends when all have completed.
        /// </summary>
        public async Task AnimacionPopUpIn()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            popUpImagenes.IsVisible = true;
            var animacionUno = popUpImagenes.boxViewContenedor.ScaleTo(1, 300, Easing.BounceOut);
            var animacionDos = popUpImagenes.listaImagenes.ScaleTo(1, 300, Easing.BounceOut);
            var animacionCuatro = popUpImagenes.botonCerrar.FadeTo(1, 150, Easing.Linear);
            var animacionTres = popUpImagenes.Icono_Logo_IxraNix.FadeTo(1, 150, Easing.Linear);

            await animacionUno;
            await animacionDos;
            await animacionCuatro;
            await animacionTres;
        }

        /// <summary>
        /// Runs on every appearance, not just the first, so the card strip is fetched again each
        /// time the page is shown. After the load it jumps the strip 40 units to the right without
        /// animation.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            
            await CargarImagenesPeluqueros();
            await scrollPeluqueros.ScrollToAsync(40, 0, false);
        }

        /// <summary>
        /// Calls gb.CargandoGeneral with true before the request and with false on every exit path:
        /// a null result, a "202" response without data, and the normal end. Only a "202" response
        /// with data replaces the cards. A "900" response writes the server message to the console,
        /// and any other code leaves the strip unchanged.
        /// </summary>
        async Task CargarImagenesPeluqueros()
        {
            gb.CargandoGeneral(loading, true, this, true);
            var result = await APIServices.TraerServiciosPorEstilista(informacionSeleccionadaGlobal.id);
            if (result is null)
            {
                gb.CargandoGeneral(loading, false, this, true);
                return;
            }
            switch (result.Item2.codigoRespuesta)
            {
                case "202":
                    if (result.Item1.datos_estilista is null)
                    {
                        gb.CargandoGeneral(loading, false, this, true);
                        return;
                    }
                    // Clearing first keeps repeated appearances from stacking duplicate cards.
                    contenedorPeluqueros.Children.Clear();

                    foreach (var item in result.Item1.datos_estilista)
                    {
                        var peluquero = new MisTrabajos();
                        // The service id and duration are stored on StyleId, which is not
                        // displayed, so the card carries them without showing them.
                        peluquero.titulo.StyleId = item.idServicio;
                        peluquero.titulo.Text = item.genero;
                        peluquero.imagen.Source = item.icono;
                        peluquero.texto.Text = item.servicio;
                        peluquero.texto.StyleId = item.duracion;

                        contenedorPeluqueros.Children.Add(peluquero);
                    }
                    break;
                case "900":
                    Console.WriteLine("Error del servidor: " + result.Item2.mensaje);
                    break;
            }
            gb.CargandoGeneral(loading, false, this, true);
        }

        /// <summary>
        /// Shows the given image's source in the zoom overlay and hides the navigation bar while
        /// the overlay is open.
        /// </summary>
        public void AbrirImagenGrande(CachedImage Imagen)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            zoomImage.imageZoom.Source = Imagen.Source;
            zoomImage.IsVisible = true;
        }


        /// <summary>
        /// While the zoom overlay is visible, returning true consumes the back press so the page
        /// stays open. At scale 1 it closes the overlay and restores the navigation bar. When
        /// zoomed in it only resets the zoom. Otherwise the base handling runs as usual.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (zoomImage.IsVisible)
            {
                if (zoomImage.imageZoom.Scale == 1)
                {
                    zoomImage.IsVisible = false;
                    NavigationPage.SetHasNavigationBar(this, true);
                    return true;
                }
                zoomImage.imageZoom.ScaleTo(1, 50, Easing.Linear);
                zoomImage.imageZoom.TranslateTo(0, 0, 50, Easing.Linear);
                zoomImage.Reset();
                return true;
            }
            return base.OnBackButtonPressed();
        }



        /// <summary>
        /// Fetches the photos of one service and groups them in threes into LogicaFotosEstilistas
        /// rows for the popup list. The list is cleared first, and the loading calls bracket the
        /// request the same way as in CargarImagenesPeluqueros.
        /// </summary>
        public async Task CargarImagenesPeluquerosPorIdServicio(string idServicio)
        {
            gb.CargandoGeneral(loading, true, this, true);
            var result = await APIServices.TraerImagenesPorServicio(informacionSeleccionadaGlobal.id, idServicio);
            if (result is null)
            {
                gb.CargandoGeneral(loading, false, this, true);
                return;
            }
            int contador;
            LogicaFotosEstilistas instancia;

            switch (result.Item2.codigoRespuesta)
            {
                case "202":
                    if (result.Item1 is null)
                    {
                        gb.CargandoGeneral(loading, false, this, true);
                        return;
                    }
                    contador = 0;
                    instancia = null;
                    popUpImagenes.listaFotos.Clear();
                    // Each photo fills L, C or R of the current row according to its index mod 3.
                    // A row is added when R is filled, or early when the last photo lands in L or
                    // C. With 5 photos: indexes 0–2 fill and add row one, index 3 starts row two
                    // with L, and index 4 sets C and, being last, adds row two with R empty. With
                    // 4 photos, row two is added at index 3 holding only L.
                    foreach (var item in result.Item1.datos_foto)
                    {
                        if (contador % 3 == 0)
                        {
                            instancia = new LogicaFotosEstilistas();
                            instancia.L = item;
                            if (contador == result.Item1.datos_foto.Count - 1)
                            {
                                popUpImagenes.listaFotos.Add(instancia);
                            }
                        }
                        if (contador % 3 == 1)
                        {
                            instancia.C = item;
                            if (contador == result.Item1.datos_foto.Count - 1)
                            {
                                popUpImagenes.listaFotos.Add(instancia);
                            }
                        }
                        if (contador % 3 == 2)
                        {
                            instancia.R = item;
                            popUpImagenes.listaFotos.Add(instancia);
                        }
                        contador++;
                    }
                    break;
                case "900":
                    Console.WriteLine("Error del servidor: " + result.Item2.mensaje);
                    break;
            }
            gb.CargandoGeneral(loading, false, this, true);
        }
    }
}
