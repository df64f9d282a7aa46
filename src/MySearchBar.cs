/*
 * Subclasses SearchBar without adding members, so it keeps all base behavior.
 */
using Xamarin.Forms;

namespace GardeRel
{
    public class MySearchBar:SearchBar
    {
        public MySearchBar()
        {
        }
    }
}
