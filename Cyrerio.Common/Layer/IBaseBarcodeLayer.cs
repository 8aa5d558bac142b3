using Cyrerio.Common.CommonEnum;

namespace Cyrerio.Common.Layer
{
    /// <summary>
    /// Options of a barcode element, handed to BarcodeContainerLayerView.BaseBarcodeLayer.
    /// </summary>
    public interface IBaseBarcodeLayer
    {
        BarcodeDimension Dimension { get; }
    }
}
