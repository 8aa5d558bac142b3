/*
 * Builds the label canvas in code: a 1D barcode at (40, 40) and a QR code at (40, 200), each view
 * wrapped in a BarcodeContainerAdornerLayerControl and bound to the text typed into DataBox.
 */
using Cyrerio.Common.CommonEnum;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Cyrerio.View
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The canvas holds a 1D barcode and a QR code, both showing the text typed into DataBox.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            var canvas = new Canvas();
            canvas.Children.Add(CreateBarcode(BarcodeDimension.OneD, 40, 40));
            canvas.Children.Add(CreateBarcode(BarcodeDimension.TwoD, 40, 200));

            CanvasContainer.Canvas.Content = canvas;
        }

        private BarcodeContainerAdornerLayerControl CreateBarcode(BarcodeDimension dimension, double left, double top)
        {
            var layerView = new BarcodeContainerLayerView { Dimension = dimension, MaxLength = 40 };
            // The binding's Source is DataBox itself, so every keystroke there updates both views'
            // Data.
            layerView.SetBinding(BarcodeContainerLayerView.DataProperty, new Binding(nameof(TextBox.Text)) { Source = DataBox });

            var barcode = new BarcodeContainerAdornerLayerControl { Content = layerView };
            // Left and Top are set on the wrapper, the canvas's direct child, because the canvas
            // places only its own children.
            Canvas.SetLeft(barcode, left);
            Canvas.SetTop(barcode, top);

            return barcode;
        }
    }
}
