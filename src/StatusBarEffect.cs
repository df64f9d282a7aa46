/*
 * Routing effect named "Xamarin.StatusBarEffect" that holds one static colour, shared by all
 * instances and set and read through two static methods.
 */
using Xamarin.Forms;


namespace GardeRel
{
    public class StatusBarEffect : RoutingEffect
    {
        static Color BackgroundColor;

        public static void SetBackgroundColor(Color color)
        {
            BackgroundColor = color;
        }
        public static Color GetBackgroundColor()
        {
            return BackgroundColor;
        }


        public StatusBarEffect() : base("Xamarin.StatusBarEffect")
        {

        }
    }
}
