using Cyrerio.Common.CommonEnum;
using System;
using System.Windows.Media;
using ZXing;
using ZXing.Presentation;

namespace Cyrerio.View
{
    /// <summary>
    /// Encodes the data with ZXing into a Geometry in module units, which the view's Path stretches.
    /// </summary>
    public class BarcodeWriter : BarcodeWriterGeometry, UiModule.Interface.IBarcodeWriter<Geometry>
    {
        public void SetFormat(BarcodeType type)
        {
            switch (type)
            {
                case BarcodeType.Code128:
                    Format = BarcodeFormat.CODE_128;
                    break;
                case BarcodeType.UPCA:
                    Format = BarcodeFormat.UPC_A;
                    break;
                case BarcodeType.UPCE:
                    Format = BarcodeFormat.UPC_E;
                    break;
                case BarcodeType.QRCode:
                    Format = BarcodeFormat.QR_CODE;
                    break;
            }
        }

        /// <summary>
        /// Data that the format rejects, empty data among it, gives null: the view draws nothing.
        /// </summary>
        public Geometry GetData(string data)
        {
            try
            {
                return Write(data);
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (WriterException)
            {
                return null;
            }
        }
    }
}
