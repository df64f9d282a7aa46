/*
 * Builds a white panel for searching cities, stacking a close icon, a search bar and a list of
 * cities from top to bottom. It starts hidden and fully transparent, so code that shows it must
 * set both IsVisible and Opacity. Tapping the close icon fades it out and then hides it. List rows
 * read the NOMBRE_CIUDAD property of each item, which Perfil_Ciudad provides. The selection is
 * cleared after every pick, so the same row can be tapped again.
 */
using System;
using Xamarin.Forms;


namespace GardeRel {
    public class BuscarCiudad : StackLayout{
        public MySearchBar barraBusqueda;
        public ListView listViewCiudades;
        public ImageButton iconoCerrar;
        public TapGestureRecognizer gestoCerrar;
        public BuscarCiudad() {
            gestoCerrar = new TapGestureRecognizer() ;
            listViewCiudades = new ListView {
                  ItemTemplate = new DataTemplate(() => {
                        var label = new Label { TextColor = Color.Black, FontFamily = gb.regularFont , FontSize = gb.font_14 , HorizontalTextAlignment = TextAlignment.Start, LineHeight = 0.75 };
                        label.Margin = new Thickness(LayoutTools._w(10), 0, LayoutTools._w(10), 0);
                        label.VerticalOptions = LayoutOptions.CenterAndExpand;

                        // The binding is by property name, so items without NOMBRE_CIUDAD show an
                        // empty row.
                        label.SetBinding(Label.TextProperty, "NOMBRE_CIUDAD");
                        return new ViewCell { View = label };
                    }),
                Footer = "", 
            };
            listViewCiudades.ItemSelected += ListViewCiudades_ItemSelected;
            gestoCerrar.Tapped += GestoCerrar_Tapped;

            barraBusqueda = new MySearchBar() {
                
                Placeholder = "Buscar ciudad ...",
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
            // Opacity 0 and IsVisible false together keep the panel from being seen or tapped
            // until it is shown.
            Opacity = 0;
            IsVisible = false;

            Children.Add(iconoCerrar);
            Children.Add(barraBusqueda);
            Children.Add(listViewCiudades);

        }

        private async void GestoCerrar_Tapped(object sender, EventArgs e) {
            // IsVisible is set only after the 400 ms fade has finished; setting it first would
            // make the panel vanish at once with no visible fade.
            await this.FadeTo(0, 400, Easing.Linear);
            this.IsVisible = false;
        }
        /// <summary>
        /// Setting SelectedItem to null raises ItemSelected again with a null item, so any other
        /// handler on this event has to ignore null.
        /// </summary>
        void ListViewCiudades_ItemSelected(object sender, SelectedItemChangedEventArgs e) {
            ((ListView)sender).SelectedItem = null; //de este modo se resetea cada vez que se ejecuta un click.
        }
    }
}
