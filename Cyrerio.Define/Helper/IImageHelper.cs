namespace Cyrerio.Define.Helper
{
    /// <summary>
    /// Bitmap conversions, registered by BootStrapper.
    /// </summary>
    public interface IImageHelper
    {
    }
}
