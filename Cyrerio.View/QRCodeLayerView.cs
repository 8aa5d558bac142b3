using Cyrerio.Common.CommonEnum;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using ZXing;
using ZXing.QrCode.Internal;

namespace Cyrerio.View
{
    /// <summary>
    /// Two-dimensional barcode: the QR code's Geometry in a square Path.
    /// </summary>
    public class QRCodeLayerView : BaseBarcodeLayerView<Geometry>
    {
        public static readonly DependencyProperty ECCLevelProperty =
            DependencyProperty.Register("ECCLevel", typeof(ErrorCorrectionLevel), typeof(QRCodeLayerView),
            new PropertyMetadata(ErrorCorrectionLevel.L, OnECCLevelPropertyChanged));

        public ErrorCorrectionLevel ECCLevel
        {
            get => GetValue(ECCLevelProperty) as ErrorCorrectionLevel;
            set => SetValue(ECCLevelProperty, value);
        }

        /// <summary>
        /// The writer encodes with the new level, and the current Data, cut to MaxLength, is drawn
        /// again.
        /// </summary>
        private static void OnECCLevelPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            switch (d)
            {
                case QRCodeLayerView layer:
                    ((BarcodeWriter)layer.Writer).Options.Hints[EncodeHintType.ERROR_CORRECTION] = e.NewValue;
                    layer.OnDataChanged(layer.Data.Length > layer.MaxLength ? layer.Data.Substring(0, layer.MaxLength) : layer.Data);
                    break;
            }
        }

        /// <summary>
        /// The QR version (1 to 40) that the drawn data needs; 1 while nothing is drawn.
        /// </summary>
        public int Version { get; private set; } = 1;

        public QRCodeLayerView() : base(new BarcodeWriter())
        {
            Type = BarcodeType.QRCode;
        }

        protected override void OnDataChanged(string data)
        {
            var geometry = Writer.GetData(data);

            Version = geometry == null ? 1 : Encoder.encode(data, ECCLevel).Version.VersionNumber;

            var path = Find<Path>();

            if (path != null)
            {
                path.Data = geometry;
            }

            Background = geometry == null ? Brushes.Transparent : Brushes.White;
        }

        protected override void OnInitialized()
        {
            // Stretch.Uniform keeps the code square within the view.
            AddChild(new Path
            {
                Fill = Brushes.Black,
                Stretch = Stretch.Uniform,
            });
        }
    }
}
