/*
 * Lists the services of one stylist and leads to booking. The constructor keeps the stylist id,
 * bonus value and bonus id and builds the views. On the first appearance, CargarServicios fetches
 * the services with APIServices.TraerServicios and fills listaServicios, which the ListView shows
 * through EstiloServicios cells. The Finalizar button passes valorFinalizar, the same collection
 * and the stored ids to Agendamiento. valorFinalizar and botonFinalizar are public, start at "0"
 * and "$0", and this class never changes them afterwards.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GardeRel
{
    public class Servicios : ContentPage
    {
        RelativeLayout vistaServicios;
        ListView listviewServicios;
        public ObservableCollection<ServiciosData> listaServicios;
        public Button botonFinalizar;
        GSLoading loading;
        string idEstilistaGlobal;
        string valorBonoGlobal;
        string barberos_bonos_idGlobal;
        public string valorFinalizar = "0";
        /// <summary>
        /// Set to 1 before the load is awaited, so returning to this page, or a second OnAppearing
        /// while the load is running, does not fetch again or clear the list.
        /// </summary>
        int cargaInicial = 0;
        public Servicios(string idEstilista, string valorBono = "0", string barberos_bonos_id = "0")
        {
            // When the optional arguments are omitted, both bonus values default to "0" and are
            // passed unchanged to Agendamiento.
            idEstilistaGlobal = idEstilista;
            valorBonoGlobal = valorBono;
            barberos_bonos_idGlobal = barberos_bonos_id;
            Title = "Servicios";
            // The centred title label has a right margin on every platform and an extra top margin
            // everywhere except Android.
            NavigationPage.SetTitleView(this, new ContentView
            {
                Content = new Label { Text = "Servicios", FontFamily = gb.boldFont, TextColor = gb.colorPrimario, FontSize = gb.font_20, HorizontalTextAlignment = TextAlignment.Center, Margin = Device.RuntimePlatform == "Android" ? new Thickness(0, 0, LayoutTools._w(56), 0) : new Thickness(0, LayoutTools._h(12), LayoutTools._w(56), 0) },
            });
            CrearVistas();
            AgregarVistas();
            AgregarEventosControles();
        }
        void CrearVistas()
        {
            listaServicios = new ObservableCollection<ServiciosData>();
            loading = new GSLoading();
            listviewServicios = new ListView
            {
                ItemsSource = listaServicios,
                ItemTemplate = new DataTemplate(typeof(EstiloServicios)),
                SeparatorVisibility = SeparatorVisibility.None,
                RowHeight = (int)LayoutTools._h(164),
                BackgroundColor = Color.Transparent,
            };
            botonFinalizar = new Button
            {
                Text = "FINALIZAR SOLICITUD ($0)",
                BackgroundColor = gb.colorPrimario,
                TextColor = gb.colorBlanco,
                FontFamily = gb.boldFont,
                FontSize = gb.font_14,
                CornerRadius = 0,
            };
            vistaServicios = new RelativeLayout { BackgroundColor = gb.titleColor, };
        }
        void AgregarVistas()
        {
            // The list spans 3% to 92.7% of the height, and the button fills 92.7% to 100%; with a
            // parent height of 1000, that is 30–927 for the list and 927–1000 for the button.
            vistaServicios.Children.Add
              (
                listviewServicios,
                Constraint.RelativeToParent((parent) => { return 0; }),
                Constraint.RelativeToParent((parent) => { return parent.Height * 0.030; }),
                Constraint.RelativeToParent((parent) => { return parent.Width; }),
                Constraint.RelativeToParent((parent) => { return parent.Height * 0.897; })
              );
            vistaServicios.Children.Add
              (
                botonFinalizar,
                Constraint.RelativeToParent((parent) => { return 0; }),
                Constraint.RelativeToParent((parent) => { return parent.Height * 0.927; }),
                Constraint.RelativeToParent((parent) => { return parent.Width; }),
                Constraint.RelativeToParent((parent) => { return parent.Height * 0.073; })
              );
            // Added last, the full-size loading view draws above the list and the button.
            vistaServicios.Children.Add
                        (
                            loading,
                            Constraint.RelativeToParent((parent) => { return 0; }),
                            Constraint.RelativeToParent((parent) => { return 0; }),
                            Constraint.RelativeToParent((parent) => { return parent.Width; }),
                            Constraint.RelativeToParent((parent) => { return parent.Height; })
                        );
            Content = vistaServicios;
        }
        void AgregarEventosControles()
        {
            listviewServicios.ItemSelected += ListViewServicios_ItemSelected;
            botonFinalizar.Clicked += BotonFinalizar_Clicked;
        }
        async void BotonFinalizar_Clicked(object sender, EventArgs e)
        {
            // This is an exact string comparison with "0", so only that text blocks navigation.
            if (valorFinalizar.Equals("0"))
            {
                await DisplayAlert("Advertencia", "Recuerda que el valor a pagar para agendar debe ser superior a $0", "Aceptar");
                return;
            }
            await Navigation.PushAsync(new Agendamiento(valorFinalizar, idEstilistaGlobal, listaServicios, valorBonoGlobal, barberos_bonos_idGlobal));
        }
        /// <summary>
        /// Clearing the selection removes the row highlight and lets the same row be selected
        /// again; the nested ItemSelected event with null only sets null again.
        /// </summary>
        void ListViewServicios_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (cargaInicial == 0)
            {
                cargaInicial = 1;
                await CargarServicios();
            }
        }
        async Task CargarServicios()
        {
            gb.CargandoGeneral(loading, true, this);
            var respuesta = await APIServices.TraerServicios(idEstilistaGlobal);
            // On a null response the loader is turned off and the list is left as it was.
            if (respuesta == null)
            {
                gb.CargandoGeneral(loading, false, this);
                return;
            }
            switch (respuesta.Item2.codigoRespuesta)
            {
                case "202":
                    // Returning before Clear keeps any earlier items when the response has no
                    // services.
                    if (respuesta.Item1.datos_estilista == null)
                    {
                        gb.CargandoGeneral(loading, false, this);
                        return;
                    }
                    // Clearing first prevents duplicates; each Add raises a change notification,
                    // so the ListView updates item by item.
                    listaServicios.Clear();
                    foreach (ServiciosData list_serv in respuesta.Item1.datos_estilista)
                    {
                        listaServicios.Add(list_serv);
                    }
                    break;
                // A "900" response is only logged, and any other code does nothing, so in both
                // cases the list stays as it was and no alert is shown.
                case "900":
                    System.Console.WriteLine("Error del servidor: " + respuesta.Item2.mensaje);
                    break;
            }
            gb.CargandoGeneral(loading, false, this);
        }
    }
}
