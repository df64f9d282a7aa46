/*
 * Shows one service booking on a page: the provider's photo, name and rating at the top, then a
 * scrolling body with the service lines, special request, schedule and amount, all read-only. The
 * constructor stores the card data and the history flag, then builds the controls, lays them out
 * and wires the events, in that order. Each time the page appears, it fetches the itemized service
 * lines and rebuilds the horizontal list. Outside history mode, two buttons open a shared popup
 * overlay in either cancel or rate mode. The popup's accept button then calls the matching API
 * and, on success, removes this page from the navigation stack.
 */
using System;
using System.Collections.Generic;
using FFImageLoading.Transformations;
using Xamarin.Forms;
using System.Threading.Tasks;
using FFImageLoading.Forms;

namespace GardeRel
{
    public class MisServiciosDetalle : ContentPage
    {

        RelativeLayout vistaPrincipal;

        Label nombrePersona;

        Label labelPuntaje;

        Label labelTituloServicio;

        Label labelTituloPeticionEspecial;

        Label labelTituloHorario;

        Label labelTituloValorAPagar;

        StackLayout contenedorNombreEstrella;

        StackLayout contenedorBotones;

        StackLayout contenedorServicio;

        StackLayout contenedorPeticionEspecial;

        StackLayout contenedorHorario;

        StackLayout contenedorValorAPagar;

        StackLayout contenedorGeneral;

        StackLayout contenedorGeneralPuntaje;

        StackLayout contenedorVerticalPuntaje;

        /// <summary>
        /// Holds one ServiciosMisServicios control per service line, rebuilt by CargarServicios on
        /// each successful load.
        /// </summary>
        StackLayout contenedorCategorias;

        Image iconoEstrellaLlena;

        EntryBarber entryHorario;

        EntryBarber entryValorAPagar;

        Editor editorOpcional;

        Button botonCancelar;

        Button botonCalificar;

        /// <summary>
        /// Single overlay shared by the cancel and rate flows; which flow it is in is signalled by
        /// labelMotivo.IsVisible, set by the two button handlers.
        /// </summary>
        PopUpIxraNixCalificarServicio PopUpServicio;

        CachedImage imagenServicio;

        /// <summary>
        /// Horizontal scroller for the service line items in contenedorCategorias; ScrollGeneral is
        /// the vertical scroller for the whole body below the header.
        /// </summary>
        ScrollView scroll;
        ScrollView ScrollGeneral;

        /// <summary>
        /// Card data passed in by the caller; the labels, entries, image and every API call on this
        /// page read from it.
        /// </summary>
        DetalleMisServicios tarjetaInformacionGlobal;

        /// <summary>
        /// Full-page loading overlay toggled through gb.CargandoGeneral around each API call.
        /// </summary>
        GSLoading loading;

        /// <summary>
        /// When true the page only displays history: the cancel and rate buttons are never added to
        /// the layout.
        /// </summary>
        bool esHistorialGlobal;

        public MisServiciosDetalle(DetalleMisServicios tarjetaInformacion, bool esHistorial = false)
        {
            this.Title = "Servicio";

            // Custom title view; both platforms get a right margin of scaled 56, and iOS also gets
            // a scaled 12 top margin.
            NavigationPage.SetTitleView(this, new ContentView
            {
                Content = new Label
                {
                    Text = "Servicio",
                    FontFamily = gb.boldFont,
                    TextColor = gb.colorPrimario,
                    FontSize = gb.font_20,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = Device.RuntimePlatform == Device.Android ?
                        new Thickness(0, 0, LayoutTools._w(56), 0) :
                        new Thickness(0, LayoutTools._h(12), LayoutTools._w(56), 0) 
                }
            });

            // Both fields must be assigned before the calls below, since CrearVistas reads
            // tarjetaInformacionGlobal and AgregarVistas reads esHistorialGlobal.
            esHistorialGlobal = esHistorial;

            tarjetaInformacionGlobal = tarjetaInformacion;

            // Order matters: AgregarVistas places, and AgregarEventosControles subscribes to,
            // controls that only exist after CrearVistas.
            CrearVistas();
            AgregarVistas();
            AgregarEventosControles();
        }

        public void CrearVistas()
        {
            vistaPrincipal = new RelativeLayout
            {
                BackgroundColor = gb.titleColor
            };

            loading = new GSLoading { };

            scroll = new ScrollView { Orientation = ScrollOrientation.Horizontal};
            ScrollGeneral = new ScrollView { };

            contenedorGeneral = new StackLayout
            {
                Spacing = LayoutTools._h(10)
            };
            contenedorServicio = new StackLayout { };

            contenedorNombreEstrella = new StackLayout
            {
            };

            contenedorPeticionEspecial = new StackLayout { };

            contenedorHorario = new StackLayout { };

            contenedorValorAPagar = new StackLayout { };

            contenedorBotones = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Spacing = LayoutTools._w(10),
                Orientation = StackOrientation.Horizontal
            };

            contenedorGeneralPuntaje = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.Transparent
            };

            contenedorVerticalPuntaje = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Spacing = 0,
                Padding = 0,
                Margin = 0
            };

            contenedorCategorias = new StackLayout
            {
                Spacing = 0,
                Margin = 0,
                Padding = 0,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal
            };

            // The category row starts empty here; its items are added later by CargarServicios.
            scroll.Content = contenedorCategorias;

            PopUpServicio = new PopUpIxraNixCalificarServicio { };

            // Falls back to the default avatar when foto_portada is null or empty; RetryCount 0
            // means a failed download is not retried. Both crop ratios use the same scaled value,
            // so the rounded crop is 1:1.
            imagenServicio = new CachedImage
            {

                Source = String.IsNullOrEmpty(tarjetaInformacionGlobal.foto_portada) ? Imagenes.avatar_sin_imagen : tarjetaInformacionGlobal.foto_portada,
                LoadingPlaceholder = Imagenes.avatar_sin_imagen,
                Aspect = Aspect.AspectFit,
                RetryCount = 0,
                RetryDelay = 250,
                Transformations = new System.Collections.Generic.List<FFImageLoading.Work.ITransformation>
                        {
                            new RoundedTransformation
                            (
                                21,
                                LayoutTools._w(95),
                                LayoutTools._w(95)
                            )
                        },
            };

            nombrePersona = new Label
            {
                Text = tarjetaInformacionGlobal.profesional,
                FontFamily = gb.regularFont,
                TextColor = gb.colorPrimario,
                FontSize = gb.font_18,
                BackgroundColor = Color.Transparent,
                MaxLines = 2,
                LineHeight = gb.lineHeight
            };

            // Shows "Sin puntuación" when calificacion is null or empty instead of a blank label.
            labelPuntaje = new Label
            {
                Text = String.IsNullOrEmpty(tarjetaInformacionGlobal.calificacion) ? "Sin puntuación" : tarjetaInformacionGlobal.calificacion,
                FontFamily = gb.regularFont,
                TextColor = gb.colorPrimario,
                FontSize = gb.font_18,
                BackgroundColor = Color.Transparent
            };

            labelTituloServicio = new Label
            {
                Text = "Servicio",
                FontFamily = gb.boldFont,
                FontSize = gb.font_14,
                TextColor = gb.lightLabels
            };

            labelTituloPeticionEspecial = new Label
            {
                Text = "Petición especial",
                FontFamily = gb.boldFont,
                FontSize = gb.font_14,
                TextColor = gb.lightLabels,
            };

            labelTituloHorario = new Label
            {
                Text = "Horario",
                FontFamily = gb.boldFont,
                FontSize = gb.font_14,
                TextColor = gb.lightLabels,
            };

            labelTituloValorAPagar = new Label
            {
                Text = "Valor a pagar",
                FontFamily = gb.boldFont,
                FontSize = gb.font_14,
                TextColor = gb.lightLabels,
            };

            // Read-only entry showing the booking's agendamiento text; the page only displays it.
            entryHorario = new EntryBarber { };

            entryHorario.entry.Text = tarjetaInformacionGlobal.agendamiento;

            entryHorario.entry.Placeholder = "Horario";
            entryHorario.entry.TextColor = gb.colorPrimario;
            entryHorario.entry.IsReadOnly = true;
            entryHorario.Margin = new Thickness(0, 0, 0, 0);
            entryHorario.Padding = new Thickness(LayoutTools._w(3), 0, LayoutTools._w(3), 0);
            entryHorario.HorizontalOptions = LayoutOptions.FillAndExpand;

            entryValorAPagar = new EntryBarber();

            // The amount goes through gb.ParsearDinero before display, the same formatter used for
            // each service line total.
            entryValorAPagar.entry.Text = gb.ParsearDinero(tarjetaInformacionGlobal.valor);

            entryValorAPagar.entry.Placeholder = "Valor a pagar";
            entryValorAPagar.entry.TextColor = gb.colorPrimario;
            entryValorAPagar.entry.IsReadOnly = true;
            entryValorAPagar.Margin = new Thickness(0, 0, 0, 0);
            entryValorAPagar.Padding = new Thickness(LayoutTools._w(3), 0, LayoutTools._w(3), 0);
            entryValorAPagar.HorizontalOptions = LayoutOptions.FillAndExpand;

            iconoEstrellaLlena = new Image
            {
                Source = Imagenes.IconoEstrellaLlena,
                WidthRequest = LayoutTools._w(19)
            };

            // Shows the special request read-only; AutoSize TextChanges lets the height follow the
            // text rather than stay at the 68-unit request.
            editorOpcional = new Editor
            {
                Text = tarjetaInformacionGlobal.peticion_especial,
                Keyboard = Keyboard.Chat,
                IsSpellCheckEnabled = false,
                IsTextPredictionEnabled = false,
                FontFamily = gb.regularFont,
                FontSize = gb.font_12,
                MaxLength = 255,
                AutoSize = EditorAutoSizeOption.TextChanges,
                HeightRequest = LayoutTools._h(68),
                IsReadOnly = true
            };

            botonCancelar = new Button
            {
                Text = "Cancelar servicio",
                FontSize = gb.font_12,
                FontFamily = gb.boldFont,
                BackgroundColor = gb.colorPrimario,
                TextColor = gb.colorBlanco,
                CornerRadius = 8,
                BorderWidth = 1
            };

            botonCalificar = new Button
            {
                Text = "Calificar servicio",
                FontSize = gb.font_12,
                FontFamily = gb.boldFont,
                BackgroundColor = gb.colorSecundario,
                TextColor = gb.colorBlanco,
                CornerRadius = 8,
                BorderWidth = 1,
                BorderColor = gb.colorSecundario
            };

            // Only iOS gets fixed button sizes; on other platforms the buttons keep their default
            // sizing.
            if (Device.RuntimePlatform == Device.iOS)
            {
                botonCalificar.WidthRequest = LayoutTools._w(110);
                botonCalificar.HeightRequest = LayoutTools._h(34);
                botonCancelar.WidthRequest = LayoutTools._w(110);
                botonCancelar.HeightRequest = LayoutTools._h(34);
            }

            // The vertical scroller wraps the whole body stack so long content can scroll inside
            // its 80% height slot.
            ScrollGeneral.Content = contenedorGeneral;
        }

        void TapButton_Tapped(object sender, EventArgs e)
        {

        }
        public void AgregarVistas()
        {
            contenedorGeneralPuntaje.Children.Add(iconoEstrellaLlena);
            contenedorGeneralPuntaje.Children.Add(labelPuntaje);
            contenedorVerticalPuntaje.Children.Add(contenedorGeneralPuntaje);

            contenedorServicio.Children.Add(labelTituloServicio);
            contenedorServicio.Children.Add(scroll);

            contenedorPeticionEspecial.Children.Add(labelTituloPeticionEspecial);
            contenedorPeticionEspecial.Children.Add(editorOpcional);

            contenedorHorario.Children.Add(labelTituloHorario);
            contenedorHorario.Children.Add(entryHorario);

            contenedorValorAPagar.Children.Add(labelTituloValorAPagar);
            contenedorValorAPagar.Children.Add(entryValorAPagar);

            // In history mode contenedorBotones is still added below but stays empty.
            if (!esHistorialGlobal)
            {
                contenedorBotones.Children.Add(botonCancelar);
                contenedorBotones.Children.Add(botonCalificar);
            }

            contenedorGeneral.Children.Add(contenedorServicio);
            contenedorGeneral.Children.Add(contenedorPeticionEspecial);
            contenedorGeneral.Children.Add(contenedorHorario);
            contenedorGeneral.Children.Add(contenedorValorAPagar);
            contenedorGeneral.Children.Add(contenedorBotones);

            contenedorNombreEstrella.Children.Add(nombrePersona);
            contenedorNombreEstrella.Children.Add(contenedorVerticalPuntaje);

            // Header placement with x, y and width relative to the page. Example with width 400:
            // the photo spans x 44 to 144, and the name block starts at x 160, leaving a 16-unit
            // gap.
            vistaPrincipal.Children.Add(
                contenedorNombreEstrella,
                Constraint.RelativeToParent((p) => { return p.Width * 0.4; }),
                Constraint.RelativeToParent((p) => { return 0; }),
                Constraint.RelativeToParent((p) => { return LayoutTools._w(185); })
               );

            // The photo's width and height both derive from the page width, so it stays square
            // whatever the page height.
            vistaPrincipal.Children.Add(
                imagenServicio,
                Constraint.RelativeToParent((p) => { return p.Width * 0.11; }),
                Constraint.RelativeToParent((p) => { return 0; }),
                Constraint.RelativeToParent((p) => { return p.Width * 0.25; }),
                Constraint.RelativeToParent((p) => { return p.Width * 0.25; })
            );

            // The body starts at 20% of the height and fills the remaining 80%, so it ends at the
            // bottom edge.
            vistaPrincipal.Children.Add(
                ScrollGeneral,
                Constraint.RelativeToParent((p) => { return p.Width * 0.1; }),
                Constraint.RelativeToParent((p) => { return p.Height * 0.20; }),
                Constraint.RelativeToParent((p) => { return p.Width * 0.80; }),
                Constraint.RelativeToParent((p) => { return p.Height * 0.80; })
            );

            // Popup and loader cover the whole page; the loader is added last so it is drawn above
            // the popup during a call started from it.
            vistaPrincipal.Children.Add(
                PopUpServicio,
                Constraint.RelativeToParent(p => { return 0; }),
                Constraint.RelativeToParent(p => { return 0; }),
                Constraint.RelativeToParent(p => { return p.Width; }),
                Constraint.RelativeToParent(p => { return p.Height; })
            );

            vistaPrincipal.Children.Add(loading,
                Constraint.RelativeToParent(p => { return 0; }),
                Constraint.RelativeToParent(p => { return 0; }),
                Constraint.RelativeToParent(p => { return p.Width; }),
                Constraint.RelativeToParent(p => { return p.Height; })
            );


            Content = vistaPrincipal;
        }

        /// <summary>
        /// The popup's accept button has a single handler that serves both the cancel and the rate
        /// flows.
        /// </summary>
        public void AgregarEventosControles()
        {
            botonCalificar.Clicked += BotonCalificar_Clicked;
            botonCancelar.Clicked += BotonCancelar_Clicked;
            PopUpServicio.botonCancelar.Clicked += BotonCancelar_Clicked_PopUp;
            PopUpServicio.botonAceptar.Clicked += BotonAceptar_Clicked;
        }

        /// <summary>
        /// Submits whichever action the popup is showing, keeps the loader up during the request
        /// and, on the success code, resets paging on the list page below and removes this page.
        /// </summary>
        async void BotonAceptar_Clicked(object sender, EventArgs e)
        {
            // Cancel mode when the reason label is visible, as set by BotonCancelar_Clicked;
            // otherwise rate mode, as set by BotonCalificar_Clicked.
            if (PopUpServicio.labelMotivo.IsVisible)
            {
                var motivoServicio = PopUpServicio.observacionAdicional.Text;

                // A reason is required for cancelling; the check runs before the loader is shown,
                // so returning here needs no cleanup and the popup stays open.
                if (String.IsNullOrEmpty(motivoServicio))
                {
                    await DisplayAlert("Notificación", "Es necesario que coloques la razón de la cancelación, para mejorar nuestro servicio", "Aceptar");
                    return;
                }

                gb.CargandoGeneral(loading, true, this);
                // Sends the booking id, the fixed "0" argument, the typed reason and
                // barberos_bonos_id to the cancel call.
                var respuestaConsulta = await APIServices.CancelarElServicio(tarjetaInformacionGlobal.id, "0", motivoServicio, tarjetaInformacionGlobal.barberos_bonos_id);

                // A null result leaves the popup open and only hides the loader.
                if (respuestaConsulta == null)
                {
                    gb.CargandoGeneral(loading, false, this);
                    return;
                }

                switch (respuestaConsulta.Item2.codigoRespuesta)
                {
                    // 204 is the success code for cancelling, while rating and loading expect 202.
                    case "204":
                        {
                            if (respuestaConsulta.Item1 == null)
                            {
                                gb.CargandoGeneral(loading, false, this);
                                return;
                            }
                            // Indexing Count - 2 reads the page below this one and requires at
                            // least two pages on the stack; if that page is MisServicios its
                            // paginacion is set back to 1.
                            if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 2] is MisServicios)
                            {
                                (Navigation.NavigationStack[Navigation.NavigationStack.Count - 2] as MisServicios).paginacion = 1;
                            }
                            // Removes this page directly; execution then continues past the switch
                            // to hide the loader.
                            Navigation.RemovePage(this);
                        }
                        break;
                    // 900 is only logged to the console with no message to the user; any other
                    // code falls through to just hiding the loader.
                    case "900":
                        {
                            System.Console.WriteLine("Error del servidor: " + respuestaConsulta.Item2.mensaje);
                            
                        }
                        break;
                }
                gb.CargandoGeneral(loading, false, this);

            }
            else
            {
                gb.CargandoGeneral(loading, true, this);
                //Logica para el calificar
                int cantidadEstrellasLlenas = 0;
                // Every child of contenedorEstrellas is cast to Image, and a star counts as filled
                // when its Source equals Imagenes.IconoEstrellaLlena. Example: 3 filled stars send
                // "3"; no filled star sends "0", since nothing here blocks a zero rating.
                foreach (Image estrella in PopUpServicio.contenedorEstrellas.Children)
                {
                    if (estrella.Source == Imagenes.IconoEstrellaLlena)
                    {
                        cantidadEstrellasLlenas++;
                    }
                }

                var motivoServicio = PopUpServicio.observacionAdicional.Text;
                // Unlike cancelling, the comment text is optional here and sent as it is, even if
                // empty.
                var respuestaConsulta = await APIServices.CalificarElServicio(tarjetaInformacionGlobal.id, cantidadEstrellasLlenas.ToString(), motivoServicio);
                if (respuestaConsulta == null)
                {
                    gb.CargandoGeneral(loading, false, this);
                    return;
                }

                switch (respuestaConsulta.Item2.codigoRespuesta)
                {
                    // 202 is the rating success code; the handling mirrors the cancel branch,
                    // including the Count - 2 lookup and the page removal.
                    case "202":
                        {
                            if (respuestaConsulta.Item1 == null)
                            {
                                gb.CargandoGeneral(loading, false, this);
                                return;
                            }
                            if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 2] is MisServicios)
                            {
                                (Navigation.NavigationStack[Navigation.NavigationStack.Count - 2] as MisServicios).paginacion = 1;
                            }
                            Navigation.RemovePage(this);
                        }
                        break;
                    case "900":
                        {
                            System.Console.WriteLine("Error del servidor: " + respuestaConsulta.Item2.mensaje);
                        }
                        break;
                }
                gb.CargandoGeneral(loading, false, this);

            }
        }

        /// <summary>
        /// Runs on every appearance, so returning to this page re-requests the service lines.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            CargarServicios();
        }

        /// <summary>
        /// Each successful load replaces the controls in contenedorCategorias with one per item, so
        /// coming back to this page does not repeat the items.
        /// </summary>
        private async void CargarServicios()
        {
            gb.CargandoGeneral(loading, true, this);
            var datosDetalleMisServicios = await APIServices.TraerDetalleMisServicios(tarjetaInformacionGlobal.id);

            // A null result means there is nothing to show; the loader is hidden and the current
            // items are kept.
            if (datosDetalleMisServicios == null)
            {
                gb.CargandoGeneral(loading, false, this);
                return;
            }

            switch (datosDetalleMisServicios.Item2.codigoRespuesta)
            {
                case "202":
                    {
                        if (datosDetalleMisServicios.Item1 == null)
                        {
                            gb.CargandoGeneral(loading, false, this);
                            return;
                        }
                        // Clearing happens only after a 202 with data, so a failed reload keeps
                        // the items already shown.
                        contenedorCategorias.Children.Clear();
                        foreach (var servicio in datosDetalleMisServicios.Item1.datos_detalle)
                        {
                            // Each item's cantidad goes to the control's constructor; a newline is
                            // appended to the service name, and a null formatted total becomes an
                            // empty string.
                            var servicioControlCompuesto = new ServiciosMisServicios(servicio.cantidad);
                            servicioControlCompuesto.textoServicio.Text = servicio.servicio + " " + Environment.NewLine;
                            servicioControlCompuesto.valorServicio.Text = gb.ParsearDinero(servicio.total) ?? string.Empty;
                            contenedorCategorias.Children.Add(servicioControlCompuesto);
                        }
                    }
                    break;
                // 400 shows the server's message in an alert; 900 is only logged. In both cases
                // the loader is hidden after the switch.
                case "400":
                    await DisplayAlert("Notificación", datosDetalleMisServicios.Item2.mensaje, "Aceptar");


                    break;
                case "900":
                    {
                        System.Console.WriteLine("Error del servidor: " + datosDetalleMisServicios.Item2.mensaje);
                    }
                    break;
            }
            gb.CargandoGeneral(loading, false, this);
        }

        /// <summary>
        /// Switches the shared popup into cancel mode. Making labelMotivo visible is the flag that
        /// BotonAceptar_Clicked checks, and the stars are hidden.
        /// </summary>
        private async void BotonCancelar_Clicked(object sender, EventArgs e)
        {
            PopUpServicio.labelTituloPopUp.Text = "¿Por qué cancelas el servicio?";
            PopUpServicio.botonCancelar.Text = "Cerrar";
            PopUpServicio.botonAceptar.Text = "Cancelar servicio";
            PopUpServicio.labelMotivo.Text = "Motivo";

            PopUpServicio.labelMotivo.IsVisible = true;
            PopUpServicio.contenedorEstrellas.IsVisible = false;
            await AnimacionPopUpIn();
        }

        /// <summary>
        /// Switches the popup into rate mode. Hiding labelMotivo sends the accept handler into the
        /// rating branch, and the stars are shown.
        /// </summary>
        private async void BotonCalificar_Clicked(object sender, EventArgs e)
        {
            PopUpServicio.labelTituloPopUp.Text = "¿Cuántas estrellas le das a nuestro servicio?";
            PopUpServicio.botonCancelar.Text = "Cancelar";
            PopUpServicio.botonAceptar.Text = "Calificar";

            PopUpServicio.labelMotivo.IsVisible = false;
            PopUpServicio.contenedorEstrellas.IsVisible = true;

            await AnimacionPopUpIn();
        }

        /// <summary>
        /// Closing the popup clears the stars and the text so the next open, in either mode, starts
        /// empty; after a successful submit the page is removed instead, so no reset runs there.
        /// </summary>
        private async void BotonCancelar_Clicked_PopUp(object sender, EventArgs e)
        {
            await AnimacionPopUpOut();
            PopUpServicio.ResetearEstrellas();
            PopUpServicio.observacionAdicional.Text = string.Empty;
        }

        /// <summary>
        /// All three animations start together and are awaited in turn, so the wait lasts about as
        /// long as the longest, 200 ms. The popup is hidden and the navigation bar restored only
        /// after they finish; the 0.7 scale stays in place until AnimacionPopUpIn scales back to 1.
        /// </summary>
        private async Task AnimacionPopUpOut()
        {

            var iconoAnimacion = PopUpServicio.Icono_Logo_IxraNix.FadeTo(0, 50, Easing.Linear);
            var animacionUno = PopUpServicio.boxViewContenedor.ScaleTo(0.7, 200, Easing.Linear);
            var animacionDos = PopUpServicio.contenedorTextos.ScaleTo(0.7, 200, Easing.Linear);
            await iconoAnimacion;
            await animacionUno;
            await animacionDos;
            PopUpServicio.IsVisible = false;
            NavigationPage.SetHasNavigationBar(this, true);
        }

        /// <summary>
        /// The navigation bar is hidden first so the overlay fills the screen, and the popup is
        /// made visible before animating so the scale-up and fade-in can be seen. After a close it
        /// grows from 0.7 back to 1.
        /// </summary>
        private async Task AnimacionPopUpIn()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            PopUpServicio.IsVisible = true;
            var animacionUno = PopUpServicio.boxViewContenedor.ScaleTo(1, 300, Easing.BounceOut);
            var animacionDos = PopUpServicio.contenedorTextos.ScaleTo(1, 300, Easing.BounceOut);
            var iconoAnimacion = PopUpServicio.Icono_Logo_IxraNix.FadeTo(1, 150, Easing.Linear);

            await animacionUno;
            await animacionDos;
            await iconoAnimacion;

        }

    }
}
