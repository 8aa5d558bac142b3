/*
 * Renders a linear barcode as a two-row grid: a black Path filled with geometry from a
 * BarcodeWriter, and below it a caption TextBlock in an auto-height row. The font and
 * caption-visibility properties are copied onto the TextBlock when it exists. OnInitialized reads
 * their current values when it builds the children. The base class calls OnDataChanged with data
 * cut to MaxLength. That method uppercases the data for UPC types, sets the geometry and caption
 * text, and turns the background white only when there is data.
 */
using Cyrerio.Common;
using Cyrerio.Common.CommonEnum;
using Cyrerio.UiModule.Extension;
using Cyrerio.UiModule.Helper;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Cyrerio.View
{
    public class BarcodeLayerView : BaseBarcodeLayerView<Geometry>
    {
        public static readonly DependencyProperty FontFamilyProperty =
            DependencyProperty.Register("FontFamily", typeof(FontFamily), typeof(BarcodeLayerView),
            new PropertyMetadata(new FontFamily(), OnFontFamilyPropertyChanged));

        public FontFamily FontFamily
        {
            get => GetValue(FontFamilyProperty) as FontFamily;
            set => SetValue(FontFamilyProperty, value);
        }

        private static void OnFontFamilyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            switch (d)
            {
                case BarcodeLayerView layer:
                    // Find returns null before OnInitialized has built the children, so earlier
                    // changes are only stored and are picked up when the TextBlock is created.
                    var textBlock = layer.Find<TextBlock>();

                    if (textBlock != null)
                    {
                        textBlock.FontFamily = e.NewValue as FontFamily;
                    }
                    break;
            }
        }

        public static readonly DependencyProperty FontSizeProperty =
            DependencyProperty.Register("FontSize", typeof(double), typeof(BarcodeLayerView),
            new PropertyMetadata(28d, OnFontSizePropertyChanged));

        public double FontSize
        {
            get => Convert.ToDouble(GetValue(FontSizeProperty));
            set => SetValue(FontSizeProperty, value);
        }

        private static void OnFontSizePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            switch (d)
            {
                case BarcodeLayerView layer:
                    var textBlock = layer.Find<TextBlock>();

                    if (textBlock != null)
                    {
                        textBlock.FontSize = Convert.ToDouble(e.NewValue);
                    }
                    break;
            }
        }

        public static readonly DependencyProperty IsCaptionVisibleProperty =
            DependencyProperty.Register("IsCaptionVisible", typeof(bool), typeof(BarcodeLayerView),
            new PropertyMetadata(true, (d, e) =>
            {
                switch (d)
                {
                    case BarcodeLayerView layer:
                        var textBlock = layer.Find<TextBlock>();

                        if (textBlock != null)
                        {
                            // Collapsing the caption lets its auto-sized row shrink to zero, so
                            // the barcode row gets the full height.
                            textBlock.Visibility = Convert.ToBoolean(e.NewValue) ? Visibility.Visible : Visibility.Collapsed;
                        }
                        break;
                }
            }));

        public bool IsCaptionVisible
        {
            get => Convert.ToBoolean(GetValue(IsCaptionVisibleProperty));
            set => SetValue(IsCaptionVisibleProperty, value);
        }

        /// <summary>
        /// The writer produces WPF Geometry, matching the generic argument of the base class.
        /// </summary>
        public BarcodeLayerView() : base(new BarcodeWriter())
        {
        }

        protected override void OnDataChanged(string data)
        {
            // The data is never null here, because the base class derives it through
            // Convert.ToString.
            data = ValidateData(data);

            var path = Find<Path>();

            if (path != null)
            {
                path.Data = Writer.GetData(data);
            }

            var textBlock = Find<TextBlock>();

            if (textBlock != null)
            {
                textBlock.Text = data;
            }

            // Empty data leaves the view transparent instead of showing a blank white box.
            Background = string.IsNullOrEmpty(data) ? Brushes.Transparent : Brushes.White;
        }

        protected override void OnInitialized()
        {
            var barcode = new RowDefinition();
            // The barcode row keeps the default star height and takes what the caption row leaves.
            var caption = new RowDefinition { Height = GridLength.Auto };
            RowDefinitions.Add(barcode);
            RowDefinitions.Add(caption);

            var pathLayer = new Path
            {
                Fill = Brushes.Black,
                Stretch = Stretch.Fill,
                VerticalAlignment = VerticalAlignment.Bottom,
                HorizontalAlignment = HorizontalAlignment.Center,
            };

            var textLayer = new TextBlock
            {
                Text = Data,
                FontSize = FontSize,
                Foreground = Brushes.Black,
                FontFamily = FontFamily,
                TextAlignment = TextAlignment.Center,
                Visibility = IsCaptionVisible ? Visibility.Visible : Visibility.Collapsed,
            };

            AddChild(pathLayer);
            // The caption goes into row 1, under the barcode.
            AddChild(textLayer, 1);
        }

        private string ValidateData(string data)
        {
            if (Type == BarcodeType.UPCE || Type == BarcodeType.UPCA)
            {
                return data.ToUpper();
            }

            return data;
        }
    }
}
