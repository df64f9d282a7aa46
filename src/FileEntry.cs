/*
 * Pairs a stream with its MIME type so both travel together as one value.
 */
using System.IO;

namespace GardeRel
{
    internal struct FileEntry
    {
        public Stream stream;
        public string mimeType;

        public FileEntry(Stream stream, string mimeType)
        {
            this.stream = stream;
            this.mimeType = mimeType;
        }
    }
}
