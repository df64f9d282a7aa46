/*
 * Contract for taking or picking a picture asynchronously. Both methods return a MediaResult and
 * take the same three flags, all false by default.
 */
using System.Threading.Tasks;

namespace GardeRel
{
    public interface IMediaManager
    {
        Task<MediaResult> takePictureAsync (bool onlyPhoto = false, bool original = false, bool editing = false);
        Task<MediaResult> selectPictureAsync(bool onlyPhoto = false, bool original = false, bool editing = false);
    }

}
