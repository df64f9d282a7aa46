/*
 * Holds three URL strings: urlApple, urlAndroid and url.
 */
namespace GardeRel {
    public class VersionApp {
        public string urlApple { get; set; }
        public string urlAndroid { get; set; }
        public string url { get; set; }
    }
}
