/*
 * Shows the customer-service contacts (national phone line, WhatsApp number and email), fetched
 * from APIServices.TraerContactoServicioAlCliente each time the page appears. The constructor
 * creates the controls, nests them in stacks inside a RelativeLayout and then hooks tap handlers
 * to the three row containers. That order is required because each step uses fields set by the one
 * before it. The load fills three value labels, and tapping a row copies that label's current text
 * to the clipboard and shows a short toast. A full-page loading control is passed to
 * gb.CargandoGeneral around the request.
 */
using System;

using Xamarin.Forms;
using Xamarin.Essentials;

namespace GardeRel
{
    public class ServicioAlCliente : ContentPage
    {
        /// <summary>
        /// Root of the page, holding the centred stack of contact rows and the full-page loading
        /// control.
        /// </summary>
        RelativeLayout vistaServicioAlCliente;

        StackLayout vistaStackGeneral;
        /// <summary>
        /// Holds six children in a fixed order, with each title label followed by its
        /// icon-and-value row.
        /// </summary>
        StackLayout contenedorUno;

        /// <summary>
        /// One horizontal row per channel. The bottom margin of _h(20) separates each row from the
        /// next title.
        /// </summary>
        StackLayout contenedorUnoIcono;
        StackLayout contenedorDosIcono;
        StackLayout contenedorTresIcono;

        /// <summary>
        /// Title labels with fixed text.
        /// </summary>
        Label labelLineaAtencion;
        Label labelWhatsappTitulo;
        Label labelCorreoElectronico;
        /// <summary>
        /// The value labels start without text and are filled by CargarInformacionServicioCliente.
        /// The tap handlers copy whatever text these labels hold at the moment of the tap.
        /// </summary>
        Label labelNumero;
        Label labelNumeroWhapp;
        Label labelCorreo;

        Image iconoNacional;
        Image iconoWhapp;
        Image iconoCorreo;

        /// <summary>
        /// Each recognizer is attached to one row in CrearVistas and given its handler in
        /// AgregarEventosControles.
        /// </summary>
        TapGestureRecognizer tapCorreo;
        TapGestureRecognizer tapLinea;
        TapGestureRecognizer tapWhapp;

        GSLoading loading;

        public ServicioAlCliente()
        {
            Title = "Servicio al cliente";

            // The right margin applies on every platform, and only non-Android platforms get the
            // extra top margin of _h(12).
            NavigationPage.SetTitleView(this, new ContentView
            {
                Content = new Label
                {
                    Text = "Servicio al cliente",
                    FontFamily = gb.boldFont,
                    TextColor = gb.colorPrimario,
                    FontSize = gb.font_20,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = Device.RuntimePlatform == "Android"
                           ? new Thickness(0, 0, LayoutTools._w(56), 0)
                           : new Thickness(0, LayoutTools._h(12), LayoutTools._w(56), 0),
                }
            });

            CrearVistas();
            AgregarVistas();
            AgregarEventosControles();
        }

        void CrearVistas()
        {

            vistaServicioAlCliente = new RelativeLayout
            {
                BackgroundColor = gb.titleColor
            };

            tapCorreo = new TapGestureRecognizer();
            tapLinea = new TapGestureRecognizer();
            tapWhapp = new TapGestureRecognizer();

            loading = new GSLoading();

            labelLineaAtencion = new Label
            {
                Text="Linea de atención nacional",
                FontFamily = gb.regularFont,
                TextColor = gb.colorPrimario,
                FontSize = gb.font_20,
            };

            labelWhatsappTitulo = new Label
            {
                Text= "Whatsapp",
                FontFamily = gb.regularFont,
                TextColor = gb.colorPrimario,
                FontSize = gb.font_20,
            };

            labelCorreoElectronico = new Label
            {
                    Text= "Correo electrónico",
                    FontFamily = gb.regularFont,
                    TextColor = gb.colorPrimario,
                    FontSize = gb.font_20,
                };

            labelNumero = new Label
            {
                FontFamily = gb.regularFont,
                FontSize = gb.font_18,
                TextColor = gb.lightLabels,
            };

            labelNumeroWhapp = new Label
            {
                FontFamily = gb.regularFont,
                FontSize = gb.font_18,
                TextColor = gb.lightLabels,
            };

            labelCorreo = new Label
            {
                FontFamily = gb.regularFont,
                FontSize = gb.font_18,
                TextColor = gb.lightLabels,
            };

            iconoNacional = new Image
            {
                Source = Imagenes.IconoTelefonoNacional
            };

            iconoWhapp = new Image
            {
                Source = Imagenes.IconoWhatsApp,
            };

            iconoCorreo = new Image
            {
                Source = Imagenes.IconoCorreo
            };

            vistaStackGeneral = new StackLayout();
            contenedorUno = new StackLayout();

            contenedorUnoIcono = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 0, LayoutTools._h(20)),
                Spacing=5
            };

            contenedorDosIcono = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 0, LayoutTools._h(20)),
                Spacing = 5
            };

            contenedorTresIcono = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 0, LayoutTools._h(20)),
                Spacing = 5
            };

            // Attaching the recognizers to the containers rather than to the labels makes the
            // whole row, icon included, the tap target.
            contenedorUnoIcono.GestureRecognizers.Add(tapLinea);
            contenedorDosIcono.GestureRecognizers.Add(tapWhapp);
            contenedorTresIcono.GestureRecognizers.Add(tapCorreo);
        }
        void AgregarVistas()
        {

            contenedorUnoIcono.Children.Add(iconoNacional);
            contenedorUnoIcono.Children.Add(labelNumero);

            contenedorDosIcono.Children.Add(iconoWhapp);
            contenedorDosIcono.Children.Add(labelNumeroWhapp);

            contenedorTresIcono.Children.Add(iconoCorreo);
            contenedorTresIcono.Children.Add(labelCorreo);

            // The order of these adds is the on-screen order from top to bottom.
            contenedorUno.Children.Add(labelLineaAtencion);
            contenedorUno.Children.Add(contenedorUnoIcono);
            contenedorUno.Children.Add(labelWhatsappTitulo);
            contenedorUno.Children.Add(contenedorDosIcono);
            contenedorUno.Children.Add(labelCorreoElectronico);
            contenedorUno.Children.Add(contenedorTresIcono);

            vistaStackGeneral.Children.Add(contenedorUno);

            // The stack starts 18% from the left and spans 64% of the width, leaving 18% on the
            // right, so it is centred horizontally. It sits 22% down, and with no height
            // constraint it takes its content's height. On a 400-unit-wide page: x is 72 and width
            // is 256.
            vistaServicioAlCliente.Children.Add(
              vistaStackGeneral,
              Constraint.RelativeToParent((RelativeLayout p) => { return p.Width * 0.18; }),
              Constraint.RelativeToParent((RelativeLayout p) => { return p.Height * 0.22; }),
              Constraint.RelativeToParent((RelativeLayout p) => { return p.Width * 0.64; })
              );

            // Added after the content and sized to the whole page, so it is drawn above it.
            vistaServicioAlCliente.Children.Add(loading,
                Constraint.RelativeToParent((RelativeLayout p) =>
                {
                    return 0;
                }),
                Constraint.RelativeToParent((RelativeLayout p) =>
                {
                    return 0;
                }),
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return p.Width;
            }),
            Constraint.RelativeToParent((RelativeLayout p) =>
            {
                return p.Height;
            }));

            Content = vistaServicioAlCliente;
        }
        void AgregarEventosControles()
        {
            tapLinea.Tapped += TapLinea_Tapped;
            tapWhapp.Tapped += TapWhapp_Tapped;
            tapCorreo.Tapped += TapCorreo_Tapped;
        }

        /// <summary>
        /// Copies the email label's text. The toast appears only when the clipboard then reports
        /// that it holds text.
        /// </summary>
        async void TapCorreo_Tapped(object sender, EventArgs e)
        {
            await Clipboard.SetTextAsync(labelCorreo.Text);
            if(Clipboard.HasText)
            {
                var text = await Clipboard.GetTextAsync();
                DependencyService.Get<IMessageToast>().ShortAlert("Correo electrónico copiado");
            }
        }

        /// <summary>
        /// Same copy-and-toast steps as TapCorreo_Tapped, applied to the WhatsApp number.
        /// </summary>
        async void TapWhapp_Tapped(object sender, EventArgs e)
        {
            await Clipboard.SetTextAsync(labelNumeroWhapp.Text);
            if(Clipboard.HasText)
            {
                var text = await Clipboard.GetTextAsync();
                DependencyService.Get<IMessageToast>().ShortAlert("Número de WhatsApp copiado");
            }
        }

        /// <summary>
        /// Same copy-and-toast steps as TapCorreo_Tapped, applied to the national line number.
        /// </summary>
        async void TapLinea_Tapped(object sender, EventArgs e)
        {
            await Clipboard.SetTextAsync(labelNumero.Text);
            if(Clipboard.HasText)
            {
                var text = await Clipboard.GetTextAsync();
                DependencyService.Get<IMessageToast>().ShortAlert("Número de línea nacional copiada");
            }
        }

        async void ListViewBonos_ItemTapped(object sender, ItemTappedEventArgs e)
        {
        }

        void ListViewBonos_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }

        /// <summary>
        /// Runs on every appearance, so returning to the page fetches the contacts again and
        /// refreshes the labels.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Not awaited: CargarInformacionServicioCliente is async void, so OnAppearing returns
            // while the request is still running.
            CargarInformacionServicioCliente();
        }

        /// <summary>
        /// Each non-throwing exit ends with gb.CargandoGeneral(false) to match the opening call
        /// with true. A null response, or a 202 without data, leaves the labels showing their
        /// previous text.
        /// </summary>
        async void CargarInformacionServicioCliente()
        {
            gb.CargandoGeneral(loading, true, this, true);
            var datosServicioCliente = await APIServices.TraerContactoServicioAlCliente("contacto");

            if(datosServicioCliente == null)
            {
                gb.CargandoGeneral(loading, false, this, true);
                return;
            }

            // Only 202 updates the labels. 900 writes the server message to the console, and any
            // other code changes nothing.
            switch(datosServicioCliente.Item2.codigoRespuesta)
            {
                case "202":
                    if(datosServicioCliente.Item1 == null)
                    {
                        gb.CargandoGeneral(loading, false, this, true);
                        return;
                    }
                    else
                    {

                        // Each field goes to its own label. Because the tap handlers read these
                        // labels, a copied value is whatever the last successful load put there.
                        labelCorreo.Text = datosServicioCliente.Item1.correo;
                        labelNumeroWhapp.Text = datosServicioCliente.Item1.num_wp;

                        labelNumero.Text = datosServicioCliente.Item1.linea_atencion;
                    }
                    break;
                case "900":
                    System.Console.WriteLine("Error del servidor: " + datosServicioCliente.Item2.mensaje);
                    break;
            }

            gb.CargandoGeneral(loading, false, this, true);
        }
    }
}
