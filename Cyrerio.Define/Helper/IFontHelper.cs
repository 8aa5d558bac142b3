namespace Cyrerio.Define.Helper
{
    /// <summary>
    /// Fonts for text elements, registered by BootStrapper.
    /// </summary>
    public interface IFontHelper
    {
    }
}
