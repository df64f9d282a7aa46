/*
 * Carries two image streams and a file URI together as one result object.
 */
using System.IO;
using Xamarin.Forms;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;

namespace GardeRel
{
    public class MediaResult
    {
        public Stream ImageStream { get; set; }
        public Stream ImageStreamMostrar { get; set; }
        public string FileUri { get; set; }
    }
}
