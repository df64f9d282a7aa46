/*
 * Contract for saving a memory stream, which returns a string, and for showing a share dialog with
 * a title, message and file path.
 */
using System.IO;
using System.Threading.Tasks;

namespace GardeRel
{
    public interface IShare
    {
        Task Show(string title, string message, string filePath);
        string Save(MemoryStream stream);
    }
}
