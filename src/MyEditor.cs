using Xamarin.Forms;

namespace GardeRel
{
    /// <summary>
    /// Adds nothing to Editor; it exists only as a separate type.
    /// </summary>
    public class MyEditor : Editor
    {
    }
}
