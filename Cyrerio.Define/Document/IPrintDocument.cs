namespace Cyrerio.Define.Document
{
    /// <summary>
    /// A label document to print, registered by BootStrapper.
    /// </summary>
    public interface IPrintDocument
    {
    }
}
