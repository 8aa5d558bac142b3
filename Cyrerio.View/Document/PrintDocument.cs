using Cyrerio.Define.Document;

namespace Cyrerio.View.Document
{
    /// <summary>
    /// Registered by BootStrapper as the program's IPrintDocument.
    /// </summary>
    public class PrintDocument : IPrintDocument
    {
    }
}
