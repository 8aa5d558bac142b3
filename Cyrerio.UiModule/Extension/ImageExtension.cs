using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Cyrerio.UiModule.Extension
{
    public static class ImageExtension
    {
        /// <summary>
        /// The image shows the bitmap in place of what it showed before.
        /// </summary>
        public static void Overwrite(this Image image, BitmapSource bitmap)
        {
            image.Source = bitmap;
        }
    }
}
