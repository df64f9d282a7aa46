/*
 * Shows the current user's points total and a pull-to-refresh list of reward cards, fetched
 * through APIServices.TraerListaDePuntos. The constructor builds the controls, places them in a
 * RelativeLayout and wires their events, in that order, because each step uses fields the step
 * before it set. Data loads once on the first appearance and after that only on pull-to-refresh.
 * Both paths go through CargarPuntosGo, which fills the shared puntosGo collection that the
 * ListView is bound to. A "406" response shows the server message, deletes the stored session and
 * navigates to Login.
 */
using System;
using System.Collections.ObjectModel;

using Xamarin.Forms;
using System.Threading.Tasks;

namespace GardeRel
{
    public class PuntosGo : ContentPage
    {
        RelativeLayout vistaPuntosGo;
        ListView listaTarjetasPuntosGo;
        public ObservableCollection<TarjetasPuntosGoItem> puntosGo;
        public GSLoading loading;
        IconoNoData iconoNoData;
        Button puntosTienes;

        /// <summary>
        /// Stays 0 until the first load in OnAppearing finishes and is then set to 1. Coming back
        /// to the page therefore does not reload it; later reloads come only from pull-to-refresh.
        /// </summary>
        int inicial;
        public PuntosGo()
        {
            Title = "Mis puntos GO";

            // The right margin of _w(56) applies on every platform, while only non-Android
            // platforms also get a top margin of _h(12).
            NavigationPage.SetTitleView(this, new ContentView
            {
                Content = new Label
                {
                    Text = "Mis puntos GO",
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
            puntosGo = new ObservableCollection<TarjetasPuntosGoItem>();

            loading = new GSLoading();
            iconoNoData = new IconoNoData();

            // The list is bound to puntosGo, so adding or clearing cards in that collection
            // updates the rows directly. Each row is _h(158) high, cast to int because RowHeight
            // takes an int.
            listaTarjetasPuntosGo = new ListView
            {
                ItemsSource = puntosGo,
                ItemTemplate = new DataTemplate(typeof(EstiloCeldaPuntosGo)),
                SeparatorVisibility = SeparatorVisibility.None,
                RowHeight = (int)LayoutTools._h(158),
                BackgroundColor = Color.Transparent,
                IsPullToRefreshEnabled = true
            };

            puntosTienes = new Button
            {
                BackgroundColor = gb.colorPrimario,
                TextColor = gb.colorBlanco,
                FontFamily = gb.boldFont,
                FontSize = gb.font_12,
                CornerRadius = 0,
            };


            vistaPuntosGo = new RelativeLayout
            {
                BackgroundColor = gb.titleColor
            };
        }

        void AgregarVistas()
        {
            // The points button sits at the top and is 7.3% of the page height tall. The list
            // starts lower, at 9%, and its 91% height makes it end at the bottom. On an 800-unit
            // page the button covers 0–58.4 and the list 72–800.
            vistaPuntosGo.Children.Add(
                puntosTienes,
                Constraint.RelativeToParent((RelativeLayout p) => { return 0; }),
                Constraint.RelativeToParent((RelativeLayout p) => { return 0; }),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Width; }),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Height * 0.073; })
            );

            vistaPuntosGo.Children.Add(
                listaTarjetasPuntosGo,
                Constraint.RelativeToParent((RelativeLayout p) => { return 0; }),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Height * 0.09; }),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Width; }),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Height * 0.91; })
            );

            // With no height constraint, the icon takes its own requested height, placed 36.1% of
            // the way down the page.
            vistaPuntosGo.Children.Add(
                iconoNoData,
                Constraint.RelativeToParent((RelativeLayout p) => { return 0; }),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Height * 0.361; }),
                Constraint.RelativeToParent((RelativeLayout p) => { return p.Width; })
            );

            // Added last and sized to the whole page, so it is drawn above every other child.
            vistaPuntosGo.Children.Add(loading,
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

            Content = vistaPuntosGo;
        }

        void AgregarEventosControles()
        {
            listaTarjetasPuntosGo.ItemSelected += ListaTarjetasPuntosGo_ItemSelected;
            listaTarjetasPuntosGo.Refreshing += ListaTarjetasPuntosGo_Refreshing;
        }

        /// <summary>
        /// The cards are cleared at once, so the list is empty while the request runs, and it stays
        /// empty if the request fails. EndRefresh comes after the await, so the refresh indicator
        /// stays up until loading is done.
        /// </summary>
        async void ListaTarjetasPuntosGo_Refreshing(object sender, EventArgs e)
        {
            puntosGo.Clear();
            await CargarPuntosGo();
            listaTarjetasPuntosGo.EndRefresh();
        }

        /// <summary>
        /// Resetting the selection removes the highlight and lets the same card be selected again.
        /// </summary>
        void ListaTarjetasPuntosGo_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if(inicial == 0)
            {
                await CargarPuntosGo();
                inicial = 1;
            }
        }

        /// <summary>
        /// Each non-throwing exit calls gb.CargandoGeneral with false to match the opening call
        /// with true, so new branches must keep that pairing.
        /// </summary>
        async Task CargarPuntosGo()
        {
            string usuarioID = App.usuario.ID;

            gb.CargandoGeneral(loading, true, this, true);
            var datosPuntosGo = await APIServices.TraerListaDePuntos(usuarioID);

            // A null result leaves the current cards and button text as they are.
            if(datosPuntosGo == null)
            {
                gb.CargandoGeneral(loading, false, this, true);
                return;
            }

            switch(datosPuntosGo.Item2.codigoRespuesta)
            {
                case "202":
                    // A 202 without a prize list also leaves the text and list unchanged. Codes
                    // other than 202 and 406 change nothing on screen.
                    if(datosPuntosGo.Item1.datos_premios == null)
                    {
                        gb.CargandoGeneral(loading, false, this, true);
                        return;
                    }
                    else
                    {
                        // For example, a puntos_actuales of 150 gives "Tienes 150 Puntos".
                        puntosTienes.Text = $"Tienes {datosPuntosGo.Item1.puntos_actuales} Puntos";
                        // Cleared again here because OnAppearing calls this method without
                        // clearing first.
                        puntosGo.Clear();

                        foreach(TarjetasPuntosGoItem tarjetaPuntosGo in datosPuntosGo.Item1.datos_premios)
                        {
                            puntosGo.Add(tarjetaPuntosGo);
                        }

                        // An empty list shows the no-data icon and a non-empty one hides it, so a
                        // later refresh that finds cards removes the icon again.
                        if(datosPuntosGo.Item1.datos_premios.Count == 0)
                            iconoNoData.IsVisible = true;
                        else
                            iconoNoData.IsVisible = false;
                    }
                    break;
                case "406":
                    // The alert is awaited before the session is deleted, so the user reads the
                    // message while still on this page.
                    await DisplayAlert("Notificación", datosPuntosGo.Item2.mensaje, "Aceptar");
                    Storage.deleteSession();
                    await Navigation.PushAsync(new Login());
                    // Login is pushed first and then every page below it is removed. This keeps the
                    // stack from ever being empty, and Back cannot return to the removed pages.
                    await gb.RemoveNavegationPages(Navigation, null);
                    break;
            }

            gb.CargandoGeneral(loading, false, this, true);
        }
    }
}
