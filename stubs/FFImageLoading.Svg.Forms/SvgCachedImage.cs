// Stand-in for FFImageLoading.Svg.Forms: an SVG image is shown as its file name, like any image.
using FFImageLoading.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : CachedImage { }
}
