using ZXing.QrCode.Internal;

namespace Cyrerio.Common.Layer
{
    /// <summary>
    /// Options of a QR code.
    /// </summary>
    public interface IQRCodeLayer : IBaseBarcodeLayer
    {
        ErrorCorrectionLevel ECCLevel { get; }
    }
}
