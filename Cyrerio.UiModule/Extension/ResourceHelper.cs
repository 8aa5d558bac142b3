using System.Windows.Media;

namespace Cyrerio.UiModule.Extension
{
    /// <summary>
    /// Accent brushes that the adorners draw with.
    /// </summary>
    public static class ResourceHelper
    {
        public static SolidColorBrush AccentSecondaryColor { get; } = new SolidColorBrush(Color.FromRgb(0x1E, 0x88, 0xE5));

        public static SolidColorBrush AccentTertiaryColor { get; } = new SolidColorBrush(Color.FromRgb(0xFB, 0x8C, 0x00));
    }
}
