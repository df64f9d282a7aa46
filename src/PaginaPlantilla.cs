/*
 * Builds a page with its navigation bar hidden whose content is a single RelativeLayout with the
 * gb.titleColor background, created and attached by the same constructor sequence the other pages
 * use.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GardeRel
{
    public class PaginaPlantilla : ContentPage
    {
        RelativeLayout vistaActividades;
        public PaginaPlantilla()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            CrearVistas();
            AgregarVistas();
            AgregarEventosControles();
        }
        void CrearVistas()
        {
            // The layout is created here, not at declaration, so AgregarVistas must run after this
            // step or Content would be set to null.
            vistaActividades = new RelativeLayout { BackgroundColor = gb.titleColor, };
        }
        void AgregarVistas()
        {
            Content = vistaActividades;
        }
        void AgregarEventosControles()
        {

        }
        async void ListViewActividades_ItemTapped(object sender, ItemTappedEventArgs e)
        {

        }
        void ListViewActividades_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
        }
        async Task CargarActividades(string usuarioId)
        {
        }
    }
}
