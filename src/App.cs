/*
 * Picks the first page from Core.isLoggedin(), restores the stored session into usuario when
 * logged in, and registers with OneSignal, keeping the player ID in Token once it arrives. On each
 * start and resume it asks the server about this version and platform. The reply code decides
 * whether to switch the API base address, show a notice, or block with an alert that then opens
 * the store link for the platform.
 */
using System;
using System.Threading.Tasks;
using Com.OneSignal;
using Com.OneSignal.Abstractions;
using Xamarin.Forms;

namespace GardeRel
{
    public class App : Application
    {

        public static int MostrarLaunch = 1;
        public static Perfil_Usuario usuario;
        public static string rutaUniversalApi { get; set; }
        public static string Token = "";
        /// <summary>
        /// Sent as text on every version check, so the value 1 goes out as "1".
        /// </summary>
        int estadoApp = 1;

        public App()
        {
            // Default base address; a 202 reply from the version check replaces it together with
            // APIServices.BaseUrl.
            rutaUniversalApi = "https://service.example/api/";

            Core.init();
            // Only a result of exactly 1 counts as logged in; any other value shows the login
            // page.
            if (Core.isLoggedin() == 1)
            {

                usuario = Storage.getSession();
                MainPage = new NavigationPage(new MasterPage());

                if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
                {
                    MainPage.BackgroundColor = gb.colorPrimario;
                }else{
                    MainPage.BackgroundColor = gb.colorBlanco;
                }

            }
            else
            {

                MainPage = new NavigationPage(new Login());
                if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
                {
                    MainPage.BackgroundColor = gb.colorPrimario;
                }else{
                    MainPage.BackgroundColor = gb.colorBlanco;
                }
            }
            // Opened notifications go to NotificationOpenedHandler and received ones reach an
            // empty delegate, while notifications that arrive with the app in the foreground are
            // still shown as notifications.
            OneSignal.Current.StartInit("ONESIGNAL_APP_ID")
                    .HandleNotificationOpened(NotificationOpenedHandler)
                     .HandleNotificationReceived(delegate (OSNotification notification) { })
                     .InFocusDisplaying(OSInFocusDisplayOption.Notification)
                     .EndInit();
            // Token stays "" until OneSignal reports IDs, and it keeps the player ID rather than
            // the push token.
            OneSignal.Current.IdsAvailable(delegate (string playerID, string pushToken)
            {
                Token = playerID;
            });

        }

        internal static async void NotificationOpenedHandler(OSNotificationOpenedResult result)
        {

        }

        /// <summary>
        /// Keeps a second forced-update alert from stacking when the app resumes while the first is
        /// still open.
        /// </summary>
        bool displayAlertVisible = false;

        /// <summary>
        /// Any runtime other than Android is reported as iOS. A null reply ends the check silently;
        /// otherwise Item1 carries the URLs and Item2 the code and message.
        /// </summary>
        async Task VerificarAppVersion()
        {
            string appOS = "";

            if (Xamarin.Forms.Device.RuntimePlatform == "Android")
            {
                appOS = "Android";
            }
            else
            {
                appOS = "iOS";
            }
            var respuestaServidor = await APIServices.ConsultarUrlAplicacion(gb.version, appOS, estadoApp.ToString());
            if (respuestaServidor == null)
            {
                return;
            }

            // Codes that match no case are ignored.
            switch (respuestaServidor.Item2.codigoRespuesta)
            {
                case "202":
                    //UsarUrlAlternativa
                    rutaUniversalApi = respuestaServidor.Item1.url;
                    APIServices.BaseUrl = respuestaServidor.Item1.url; 
                    break;
                case "406":                    //Forzar actualizacion
                    if (!displayAlertVisible)
                    {
                        displayAlertVisible = true;
                        // Shown on the top page of the navigation stack, so with three pages
                        // pushed it uses index 2, the page on screen.
                        await App.Current.MainPage.Navigation.NavigationStack[App.Current.MainPage.Navigation.NavigationStack.Count - 1].DisplayAlert("IxraNix", respuestaServidor.Item2.mensaje, "Ir a la tienda");
                        displayAlertVisible = false;
                        // The alert has one button; the store opens once it is pressed.
                        if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
                        {
                            // Runs only after the alert closes and the flag is cleared, so a later
                            // resume can show the alert again.
                            Xamarin.Forms.Device.OpenUri(new Uri(respuestaServidor.Item1.urlApple));
                        }
                        else if (Xamarin.Forms.Device.RuntimePlatform == "Android")
                        {
                            Xamarin.Forms.Device.OpenUri(new Uri(respuestaServidor.Item1.urlAndroid));
                        }

                    }
                    break;
                // Codes 601, 602 and 603 differ only in the alert title and are shown on MainPage.
                case "601":
                    await App.Current.MainPage.DisplayAlert("Notificación", respuestaServidor.Item2.mensaje, "Aceptar");
                    break;
                case "602":
                    await App.Current.MainPage.DisplayAlert("Información", respuestaServidor.Item2.mensaje, "Aceptar");
                    break;
                case "603":                                                    //Advertencia de actualizacion
                    await App.Current.MainPage.DisplayAlert("Advertencia", respuestaServidor.Item2.mensaje, "Aceptar");
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// The version check runs each time the app comes back to the foreground, as it does on
        /// start.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();
            await VerificarAppVersion();

        }

        protected override async void OnStart()
        {
            // Handle when your app starts
            base.OnStart();
            await VerificarAppVersion();

        }
    }

}
