// Stand-in for the FFImageLoading image library (not served by NuGet): a CachedImage is a plain
// Xamarin.Forms Image that keeps the loading options the app sets; transformations are recorded,
// not drawn, since there is no renderer.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : FFImageLoading.Work.ITransformation
    {
    }

    public class RoundedTransformation : FFImageLoading.Work.ITransformation
    {
        public RoundedTransformation(double radius, double cropWidthRatio, double cropHeightRatio)
        {
            Radius = radius;
            CropWidthRatio = cropWidthRatio;
            CropHeightRatio = cropHeightRatio;
        }

        public double Radius { get; }
        public double CropWidthRatio { get; }
        public double CropHeightRatio { get; }
    }
}

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public ImageSource LoadingPlaceholder { get; set; }
        public int RetryCount { get; set; }
        public int RetryDelay { get; set; }
        public List<FFImageLoading.Work.ITransformation> Transformations { get; set; } = new List<FFImageLoading.Work.ITransformation>();
        public TimeSpan? CacheDuration { get; set; }
        public bool DownsampleToViewSize { get; set; }
        public bool BitmapOptimizations { get; set; }
        public double DownsampleWidth { get; set; }
    }
}
