namespace Cyrerio.Common.CommonEnum
{
    /// <summary>
    /// The symbology a barcode view encodes its data in.
    /// </summary>
    public enum BarcodeType
    {
        Code128,
        UPCA,
        UPCE,
        QRCode
    }
}
