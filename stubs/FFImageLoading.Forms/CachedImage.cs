// Stand-in for the FFImageLoading.Forms assembly, which NuGet does not serve here: only the
// CachedImage view that the app's XAML and code use, a plain Xamarin.Forms Image underneath.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public bool DownsampleToViewSize { get; set; }
    }
}
