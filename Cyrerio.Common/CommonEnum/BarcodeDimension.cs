namespace Cyrerio.Common.CommonEnum
{
    /// <summary>
    /// A linear barcode (OneD) or a matrix code (TwoD).
    /// </summary>
    public enum BarcodeDimension
    {
        OneD,
        TwoD
    }
}
