using System.Windows;

namespace Cyrerio.UiModule.Extension
{
    public static class PointExtension
    {
        /// <summary>
        /// The point mirrored through the origin: (3, -4) gives (-3, 4).
        /// </summary>
        public static Point Inverse(this Point point)
        {
            return new Point(-point.X, -point.Y);
        }
    }
}
