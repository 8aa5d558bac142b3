namespace Cyrerio.Define
{
    /// <summary>
    /// The dialog that picks a file to open, registered by BootStrapper.
    /// </summary>
    public interface IOpenFileDialog
    {
    }
}
