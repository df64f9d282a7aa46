using Xamarin.Forms;

namespace GardeRel
{
    /// <summary>
    /// The signed-in shell: VistaMenu as the side menu and the professionals' list as the first
    /// Detail. It is the root of the app's navigation stack, where VistaMenu looks for it.
    /// </summary>
    public class MasterPage : FlyoutPage
    {
        public MasterPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            Flyout = new VistaMenu();
            Detail = new NavigationPage(new PaginaBarberias())
            {
                BarBackgroundColor = gb.colorBlanco,
                BarTextColor = gb.colorPrimario
            };
        }
    }
}
