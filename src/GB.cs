/*
 * Holds the app-wide shared state as static members: storage file names, the device location, the
 * colour palette, font families, and font and element sizes scaled to screen height. Startup has
 * to assign screenHeight before calculateMeasurements, because every size and font computed there
 * scales from it. It also has to call initColors and initFonts before views read the colours and
 * font names. Location is fetched once and cached in userLocation, latitud and longitud. The
 * helpers format money strings, drain streams into byte arrays, toggle the loading indicator per
 * platform and trim the navigation stack.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;


namespace GardeRel
{
    public static class gb
    {
        //---------------Lib part ----------------------------------------------

        public static string sessionFileName = "sessionData";
        public static string accountsDataFileName = "accountsData";
        public static string storedPlayeridFileName = "storedPlayerid";

        public static string storedReceiptsFileName = "storedReceiptsData";

        public static string playerId = "";

        /// <summary>
        /// Copies of the cached location's coordinates; they only change when initLocation obtains
        /// a location.
        /// </summary>
        static public double latitud;
        static public double longitud;
        //-------------------------
        public static Location userLocation;
        public static bool permiteLocation = false;
        public static Color colorPrimario;
        public static Color colorSecundario;
        public static Color colorFondos;
        public static Color titleColor;
        public static Color entryTextColor;
        public static Color entryPlaceHolderColor;
        public static Color entryBg;
        public static Color entryErrorColor;
        public static Color mainButtonTextColor;
        public static Color normalButtonTextColor;
        /// <summary>
        /// Chosen once at type initialization from the running platform: 1.2 on Android, 0.8
        /// elsewhere.
        /// </summary>
        public static double lineHeight = Device.RuntimePlatform == Device.Android ? 1.2 : 0.8;
        public static Color lightLabels;
        public static Color lightPlaceholders;
        public static Color navBarColor;
        public static Color textColorEntries;
        public static Color buttonsBg;
        public static Color textsColor;
        public static Color whiteColoQuanora;
        public static Color colorBlanco;
        public static Color blackGreyLabels;
        public static Color coloreVerdeDisponible;
        public static Color colorNegro;


        public static string regularFont;
        public static string terms = "http://";
        public static string privacy = "http://";
        public static string blackFont;
        public static string semiBoldFont;
        public static string boldFont;
        public static string extraBoldFont;
        public static string semibold;
        public static string version;



        public static int timeOutSec = 60;
        public static double screenWidth;
        public static double navigationPageHeight;
        public static double screenHeight;

        //size for fonts
        public static int font_20 = 14;
        public static int smallFontSize = 10;
        public static int font_18 = 14;
        public static int font_12 = 18;
        public static int mainButtonFontSize = 13;
        public static int smallButtonFontSize = 11;
        public static int font_8 = 18;
        public static int questionsFontSize = 20;
        public static int smallxxFontSize = 10;
        //tamaños de font que no estan listados arriba
        public static int mainxxxFontSize = 12;
        public static int font_14 = 12;

        //sizes for elements
        public static double referenceDeviceH = 667;
        /// <summary>
        /// Defaults match what calculateMeasurements yields on a 667-high screen: 667 × 0.072 ≈ 48,
        /// × 0.0585 ≈ 39, × 0.066 ≈ 44, × 0.051 ≈ 34.
        /// </summary>
        public static double elementRowH = 48;
        public static double entryRowH = 39;
        public static double iconButtonH = 44;
        public static double iconMapH = 34;
        public static double labelButtonH = 32;


        public static double footerH = 49;
        //valores que vienen con porcentajes
        public static double borderRadius = 14;
        public static double shadowStrokeThickness = 10;
        public static double keyboard = 0;
        public static double deviceCarrierSpacing = 20;
        public static double paddingL = 15;
        public static double paddingR = 16;

        /// <summary>
        /// Requests a best-accuracy location only while none is cached, so later calls reuse the
        /// first fix and only refresh permiteLocation and the coordinates.
        /// </summary>
        static public async Task initLocation()
        {
            try
            {
                // A non-null cached location skips the request entirely; clear userLocation to
                // force a new fix.
                if (userLocation == null)
                {
                    userLocation = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Best));
                }
                if (userLocation != null)
                {
                    permiteLocation = true;
                    latitud = userLocation.Latitude;
                    longitud = userLocation.Longitude;
                }
                else
                {
                    // GetLocationAsync can complete with null, which leaves location marked as
                    // unavailable.
                    permiteLocation = false;
                }
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                // A device without geolocation support marks location as not allowed; a permission
                // error or any other exception leaves permiteLocation as it was.
                permiteLocation = false;
            }
            catch (Xamarin.Essentials.PermissionException pEx)
            {
            }
            catch (Exception ex)
            {
                // Unable to get location
            }
        }
        /// <summary>
        /// iOS takes the font's family name, while Android takes an asset path plus "#style"; on
        /// any other platform regularFont, boldFont and semibold stay null.
        /// </summary>
        public static void initFonts()
        {
            switch (Xamarin.Forms.Device.RuntimePlatform)
            {
                case Xamarin.Forms.Device.iOS:
                    regularFont = "IsidoraSans-Regular";
                    boldFont = "IsidoraSans-Bold";
                    semibold = "IsidoraSans-SemiBold";
                    break;
                case Xamarin.Forms.Device.Android:
                    regularFont = "IsidoraSans-Regular.ttf#Regular";
                    boldFont = "IsidoraSans-Bold.ttf#Bold";
                    semibold = "IsidoraSans-SemiBold.ttf#SemiBold";

                    break;
                default:
                    break;
            }

        }

        public static void initColors()
        {
            colorPrimario = Color.FromHex("#491986");
            colorSecundario = Color.FromHex("#FBB03B");
            colorFondos = Color.FromHex("#FFFFFF");
            lightLabels = Color.FromHex("#454545");
            lightPlaceholders = Color.FromHex("#8f8f8f");
            colorBlanco = Color.FromHex("#FFFFFF");
            blackGreyLabels = Color.FromHex("#BDBDBD");
            coloreVerdeDisponible = Color.FromHex("#5CEF21");
            colorNegro = Color.FromHex("#000000");

            titleColor = Color.White;

        }

        /// <summary>
        /// Scales row, entry and icon heights as fixed fractions of screenHeight, then rescales
        /// fonts, so screenHeight must be assigned first; iconMapH alone is rounded to a whole
        /// number.
        /// </summary>
        public static void calculateMeasurements()
        {
            //set fixed measurements when needed
            elementRowH = (screenHeight) * 0.072;
            entryRowH = (screenHeight) * 0.0585;
            iconButtonH = (screenHeight) * 0.066;
            iconMapH = Math.Round((screenHeight) * 0.051);
            borderRadius = LayoutTools._w(14);
            adjustFontSizeToDevice(screenHeight);
        }

        /// <summary>
        /// valor must be non-null; empty or unparsable text gives "0". Parsing uses the current
        /// culture, and "#,0" adds group separators and rounds away decimals, e.g. "1234567.6"
        /// becomes "1,234,568" under en-US.
        /// </summary>
        public static string ParsearDinero(string valor)
        {
            if (valor.Length == 0)
            {
                return "0";
            }

            string valorRetorno = "0";
            double aux;

            if (Double.TryParse(valor, out aux))
            {
                valorRetorno = String.Format("{0:#,0}", aux);
            }

            return valorRetorno;
        }

        /// <summary>
        /// Reverses ParsearDinero: the default Double.TryParse accepts thousands separators, so
        /// "1,234" under en-US becomes "1234"; empty or unparsable text gives "0" and null throws.
        /// </summary>
        public static string UnParsearDinero(string valor)
        {
            if (valor.Length == 0)
            {
                return "0";
            }

            string valorRetorno = "0";
            double aux;

            if (Double.TryParse(valor, out aux))
            {
                valorRetorno = aux.ToString();
            }

            return valorRetorno;
        }

        /// <summary>
        /// Copies the stream from its current position to the end in 16 KB chunks, stopping when
        /// Read returns 0; the input stream is not disposed here.
        /// </summary>
        public static byte[] ReadFully(Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        public static void CargandoGeneral(GSLoading loading, bool activar, ContentPage pagina, bool esconder = true)
        {
            // Index of the top page; it is 0 for a one-page stack and -1 for an empty one, and
            // both leave currentPage null.
            int countInStack = pagina.Navigation.NavigationStack.Count - 1;
            Page currentPage = null;
            if (countInStack > 0)
            {
                currentPage = pagina.Navigation.NavigationStack[countInStack];
            }
            //si la pagina que muestra el cargando es pagina actual visible tonces esperamos a que ella sea la visible para mostrar o desaparecer el cargando
            if (pagina == currentPage || currentPage == null)
            {
                // On Android the platform IUtilities service shows or hides the indicator, and the
                // loading view argument is not used.
                if (Device.RuntimePlatform == Device.Android)
                {
                    if (activar)
                    {
                        //mostrando cargando para android

                        DependencyService.Get<IUtilities>().StartLoading();
                    }
                    else
                    {
                        DependencyService.Get<IUtilities>().StopLoading();
                        //ocultando cargando para android
                    }

                }
                else
                {
                    //logica para quitar y mostrar cargando para ios y plataformas desconocidas
                    loading.IsVisible = activar;
                    // On other platforms, Login, RecuperarPassword and Registrar keep their
                    // navigation bar; other pages hide it while loading only when esconder is
                    // true.
                    if (!(pagina is Login || pagina is RecuperarPassword || pagina is Registrar))
                    {
                        if (esconder)
                        {
                            NavigationPage.SetHasNavigationBar(pagina, !activar);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes every page except the top one and noDelete, so the stack shrinks to at most
        /// those two; the stack must not be empty.
        /// </summary>
        public static async Task RemoveNavegationPages(INavigation navigation, Page noDelete)
        {


            Page currentPage = navigation.NavigationStack[navigation.NavigationStack.Count - 1];
            // Takes a snapshot list first because RemovePage changes NavigationStack, which cannot
            // be changed while it is being enumerated.
            var pagesToClear = navigation.NavigationStack.Where(y => y != currentPage).ToList();

            foreach (var page in pagesToClear)
            {
                if (page != noDelete)
                {
                    navigation.RemovePage(page);
                }
            }
        }

        /// <summary>
        /// The 710 threshold is checked against the static screenHeight, while the scaling uses the
        /// parameter; calculateMeasurements passes the same value for both. On tall screens each
        /// base size drops by 2 before scaling, e.g. height 800 turns font_20 into round(18 / 667 ×
        /// 800) = 22.
        /// </summary>
        public static void adjustFontSizeToDevice(double currentDeviceHeight)
        {

            //Reduce de tamaño de letra a dispositivos pequeños, se generaron errores de tamaño al hacer reserva
            if (screenHeight >= 710)
            {
                var adjustsFonts = 2;

                font_20 = converFontSize(20 - adjustsFonts, currentDeviceHeight);
                font_18 = converFontSize(18 - adjustsFonts, currentDeviceHeight);
                font_14 = converFontSize(14 - adjustsFonts, currentDeviceHeight);
                font_12 = converFontSize(12 - adjustsFonts, currentDeviceHeight);
                font_8 = converFontSize(8 - adjustsFonts, currentDeviceHeight);

                return;
            }
            font_20 = converFontSize(20, currentDeviceHeight);
            font_18 = converFontSize(18, currentDeviceHeight);
            font_14 = converFontSize(14, currentDeviceHeight);
            font_12 = converFontSize(12, currentDeviceHeight);
            font_8 = converFontSize(8, currentDeviceHeight);
        }

        /// <summary>
        /// Scales a size designed for the 667-high reference screen to the current height;
        /// referenceDeviceH is a double, so the division is not integer division, e.g. (12, 667)
        /// gives 12 and (12, 1000) gives 18.
        /// </summary>
        public static int converFontSize(int font, double currentDeviceHeight)
        {
            return (int)Math.Round((font / referenceDeviceH) * (currentDeviceHeight));
        }
    }
}
