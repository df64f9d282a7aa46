using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace GardeRel
{
    /// <summary>
    /// Start-up of the shared values in gb, the session check, and the field checks of the forms.
    /// </summary>
    public static class Core
    {
        /// <summary>
        /// Must run before any page is built: the screen size comes first, since the measurements
        /// and fonts are scaled from it.
        /// </summary>
        public static void init()
        {
            var utilities = DependencyService.Get<IUtilities>();
            gb.screenWidth = utilities.screenWidth();
            gb.screenHeight = utilities.screenHeight();
            gb.navigationPageHeight = utilities.NavigationPageHeight();
            gb.version = utilities.bundleVersion();

            gb.initFonts();
            gb.initColors();
            gb.calculateMeasurements();
        }

        /// <summary>
        /// 1 when a stored session is found, else 0.
        /// </summary>
        public static int isLoggedin()
        {
            return Storage.getSession() != null ? 1 : 0;
        }

        /// <summary>
        /// A short shrink and back, as feedback for a tap; it does nothing else.
        /// </summary>
        public static async void scaleOnTap(View view)
        {
            await view.ScaleTo(0.9, 50);
            await view.ScaleTo(1, 50);
        }

        public static bool checkEmailEntry(string correo)
        {
            return correo != null && Regex.IsMatch(correo, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// A phone number is digits only.
        /// </summary>
        public static bool checkTelEntry(string telefono)
        {
            return !string.IsNullOrEmpty(telefono) && telefono.All(char.IsDigit);
        }

        /// <summary>
        /// A password has 8 or more characters.
        /// </summary>
        public static bool checkPasswordEntry(string password)
        {
            return password != null && password.Length >= 8;
        }
    }
}
