namespace Cyrerio.Common.Layer
{
    /// <summary>
    /// Options of a one-dimensional barcode.
    /// </summary>
    public interface IBarcodeLayer : IBaseBarcodeLayer
    {
        bool IsCaptionVisible { get; }
    }
}
