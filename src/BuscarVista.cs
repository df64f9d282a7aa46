/*
 * Builds a white search panel, like the city search, that stacks a close icon, a name search bar
 * and a list. It starts hidden and fully transparent, so whoever shows it must set both IsVisible
 * and Opacity. Tapping the close icon fades it out and then hides it. List rows bind to each
 * item's filtro_nombre property. The row label sets no text color, so it keeps the platform
 * default.
 */
using System;
using Xamarin.Forms;


namespace GardeRel {
    public class BuscarVista : StackLayout{
        public MySearchBar barraBusqueda;
        public ListView listaCategoria;
        public ImageButton iconoCerrar;
        public TapGestureRecognizer gestoCerrar;
        public BuscarVista() {
            gestoCerrar = new TapGestureRecognizer() ;
            listaCategoria = new ListView {
                  ItemTemplate = new DataTemplate(() => {
                        var label = new Label { FontFamily = gb.regularFont , FontSize = gb.font_14 , HorizontalTextAlignment = TextAlignment.Start, LineHeight = 0.75 };
                        label.Margin = new Thickness(LayoutTools._w(10), 0, LayoutTools._w(10), 0);
                        label.VerticalOptions = LayoutOptions.CenterAndExpand;

                        // The binding is by name, so items that lack filtro_nombre show an empty
                        // row.
                        label.SetBinding(Label.TextProperty, "filtro_nombre");
                        return new ViewCell { View = label };
                    }),
                Footer = "", 
            };
            listaCategoria.ItemSelected += ListaCategoria_ItemSelected;
            gestoCerrar.Tapped += GestoCerrar_Tapped;

            barraBusqueda = new MySearchBar() {
                
                Placeholder = "Buscar nombre ...",
                PlaceholderColor = gb.colorPrimario,
                CancelButtonColor = gb.colorPrimario,
                FontFamily = gb.regularFont,
                FontSize = gb.font_14,
            };
            iconoCerrar = new ImageButton() {
                Source = Imagenes.Icono_Cerrar,
                WidthRequest = LayoutTools._w(56),
                HeightRequest = LayoutTools._w(56),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = gb.colorBlanco
            };

            iconoCerrar.GestureRecognizers.Add(gestoCerrar);


            BackgroundColor = Color.White;
            // Opacity 0 together with IsVisible false keeps the panel unseen and untappable until
            // shown.
            Opacity = 0;
            IsVisible = false;

            Children.Add(iconoCerrar);
            Children.Add(barraBusqueda);
            Children.Add(listaCategoria);

        }

        private async void GestoCerrar_Tapped(object sender, EventArgs e) {
            // Hiding waits for the 400 ms fade to finish, so the fade stays visible.
            await this.FadeTo(0, 400, Easing.Linear);
            this.IsVisible = false;
        }
        /// <summary>
        /// Clearing the selection raises ItemSelected again with a null item, and other handlers on
        /// this event must allow for that.
        /// </summary>
        void ListaCategoria_ItemSelected(object sender, SelectedItemChangedEventArgs e) {
            ((ListView)sender).SelectedItem = null; //de este modo se resetea cada vez que se ejecuta un click.
        }
    }
}
