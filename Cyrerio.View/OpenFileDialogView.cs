using Cyrerio.Define;

namespace Cyrerio.View
{
    /// <summary>
    /// Registered by BootStrapper as the program's IOpenFileDialog.
    /// </summary>
    public class OpenFileDialogView : IOpenFileDialog
    {
    }
}
