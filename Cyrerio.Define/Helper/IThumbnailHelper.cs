namespace Cyrerio.Define.Helper
{
    /// <summary>
    /// Renders a thumbnail of a view model's view, registered by BootStrapper.
    /// </summary>
    public interface IThumbnailHelper
    {
    }
}
