namespace Cyrerio.Define.Helper
{
    /// <summary>
    /// A view model that ThumbnailHelper renders, at this size in pixels.
    /// </summary>
    public interface IThumbnailContext
    {
        int PixelWidth { get; }

        int PixelHeight { get; }
    }
}
