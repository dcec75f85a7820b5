// Stand-in for the Windows Phone SDK: the brushes and images of System.Windows.Media. Nothing is
// drawn; an image keeps only the Uri that names it.
namespace System.Windows.Media
{
    public class Brush
    {
    }

    public class ImageBrush : Brush
    {
        public ImageSource ImageSource { get; set; }
    }

    public class ImageSource
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; private set; }
    }
}
