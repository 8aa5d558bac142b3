using Cyrerio.Common.CommonEnum;

namespace Cyrerio.UiModule.Interface
{
    /// <summary>
    /// Turns text into a barcode of the chosen type, as a T that a view can show.
    /// </summary>
    public interface IBarcodeWriter<T>
    {
        void SetFormat(BarcodeType type);

        T GetData(string data);
    }
}
