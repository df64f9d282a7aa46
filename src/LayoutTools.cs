using Xamarin.Forms;

namespace GardeRel
{
    /// <summary>
    /// Sizes are given for the 375 x 667 design and scaled to the device's screen, so _w(14) is 14
    /// on a 375-wide screen.
    /// </summary>
    public static class LayoutTools
    {
        const double referenceDeviceW = 375;

        public static double _w(double size)
        {
            return size / referenceDeviceW * gb.screenWidth;
        }

        public static double _h(double size)
        {
            return size / gb.referenceDeviceH * gb.screenHeight;
        }

        /// <summary>
        /// Without a height the child's own content decides it.
        /// </summary>
        public static void addChild(this RelativeLayout layout, View child, double x, double y, double w)
        {
            layout.Children.Add(child, Constraint.Constant(x), Constraint.Constant(y), Constraint.Constant(w));
        }

        public static void addChild(this RelativeLayout layout, View child, double x, double y, double w, double h)
        {
            layout.Children.Add(child, Constraint.Constant(x), Constraint.Constant(y), Constraint.Constant(w), Constraint.Constant(h));
        }
    }
}
