// Stand-in for FFImageLoading.Forms: a cached image is the Xamarin.Forms Image; there is no cache.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public bool BitmapOptimizations { get; set; }

        public int RetryCount { get; set; }

        public int RetryDelay { get; set; }
    }
}
