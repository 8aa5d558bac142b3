/*
 * Draws a placeholder barcode or QR icon over a barcode container layer while that layer has no
 * data. The icon is drawn at three times its size, centred in the control and shifted by the
 * adorner's current translation. The control repaints when it loads, when the adorner transform is
 * translated and when the layer's data changes, and it drops those subscriptions on unload. Both
 * the layer view and the adorner control must already be set when initialization runs, because
 * their events are hooked there.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cyrerio.View
{
    public class BarcodeContainerAdornerLayerControl : BaseLinkedDataAdornerLayerControl<LinkedDataAdornerControl>
    {
        /// <summary>
        /// Each icon is loaded once per control from application resources, and OnRender picks
        /// between them by the layer's dimension.
        /// </summary>
        private readonly BitmapImage _barcodeIcon;
        private readonly BitmapImage _qrIcon;

        public BarcodeContainerAdornerLayerControl()
        {
            _barcodeIcon = new BitmapImage(new Uri("pack://application:,,,/Resources/icon_create_barcode.png", UriKind.RelativeOrAbsolute));
            _qrIcon = new BitmapImage(new Uri("pack://application:,,,/Resources/icon_create_qrcode.png", UriKind.RelativeOrAbsolute));
        }

        public BarcodeContainerLayerView BarcodeContainerLayer => Content as BarcodeContainerLayerView;

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (IsLoaded && BarcodeContainerLayer != null && string.IsNullOrEmpty(BarcodeContainerLayer.Data))
            {
                // OneD gets the barcode icon, and any other dimension gets the QR icon.
                var barcodeImage = BarcodeContainerLayer.Dimension == Common.CommonEnum.BarcodeDimension.OneD
                    ? _barcodeIcon
                    : _qrIcon;

                // Example: a 16x16 icon becomes 48x48, and with a desired size of 200x100 and a
                // translation of (10,20) the anchor is ((200-48)/2+10, (100-48)/2+20) = (86, 46).
                var barcodeImageZoomSize = new Size(barcodeImage.Width * 3, barcodeImage.Height * 3);
                var barcodeImageAnchorPoint = new Point((DesiredSize.Width - barcodeImageZoomSize.Width) / 2 + AdornerControl.Transform.Location.X,
                                                        (DesiredSize.Height - barcodeImageZoomSize.Height) / 2 + AdornerControl.Transform.Location.Y);

                drawingContext.DrawImage(barcodeImage, new Rect(barcodeImageAnchorPoint, barcodeImageZoomSize));
            }

            base.OnRender(drawingContext);
        }

        protected override void OnInitialized(EventArgs e)
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;

            AdornerControl.Transform.TranslateChanged += OnTranslateChanged;
            BarcodeContainerLayer.DataChanged += OnDataChanged;

            base.OnInitialized(e);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            InvalidateVisual();
        }
        private void OnTranslateChanged(object sender, TranslateChangedEventArgs e)
        {
            InvalidateVisual();
        }
        private void OnDataChanged(object sender, DataChangedEventArgs e)
        {
            InvalidateVisual();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnLoaded;
            Unloaded -= OnUnloaded;

            AdornerControl.Transform.TranslateChanged -= OnTranslateChanged;
            BarcodeContainerLayer.DataChanged -= OnDataChanged;
        }

        protected override void OnIsLinkedDataChanged(bool isLinkedData)
        {
            
        }
    }
}
