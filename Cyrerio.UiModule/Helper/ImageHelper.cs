using Cyrerio.Define.Helper;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cyrerio.UiModule.Helper
{
    /// <summary>
    /// Converts bitmaps to and from encoded bytes, and scales them.
    /// </summary>
    public class ImageHelper : IImageHelper
    {
        /// <summary>
        /// Decodes any format that WPF reads; the pixels are loaded before the stream closes.
        /// </summary>
        public static BitmapSource GetImageFromBytes(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            }
        }

        /// <summary>
        /// Scales the bitmap to a WriteableBitmap of the given size in pixels.
        /// </summary>
        public static WriteableBitmap Resize(BitmapSource bitmap, Size size)
        {
            var scale = new ScaleTransform(size.Width / bitmap.PixelWidth, size.Height / bitmap.PixelHeight);

            return new WriteableBitmap(new TransformedBitmap(bitmap, scale));
        }

        public static byte[] GetBytesFromImage(BitmapSource image)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(image));

            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }
    }
}
