/*
 * Abstract Grid base for barcode views, holding a writer that turns data into output of type
 * TWriterType. Changes to Type or Data re-render through the abstract OnDataChanged, always with
 * Data cut to MaxLength. On initialization the subclass builds its children first, then the writer
 * gets the current format, then the first render runs. MaxLength has no change callback, so
 * changing it alone does not re-render.
 */
using Cyrerio.Common.CommonEnum;
using Cyrerio.UiModule.Interface;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cyrerio.View
{
    public abstract class BaseBarcodeLayerView<TWriterType> : Grid, IBaseBarcodeLayerView
    {
        protected IBarcodeWriter<TWriterType> Writer { get; }

        /// <summary>
        /// The default 0 cuts any data to an empty string. For example, "12345" renders as "" with
        /// MaxLength 0 and as "1234" with MaxLength 4.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty =
            DependencyProperty.Register(
                "MaxLength",
                typeof(int),
                typeof(BaseBarcodeLayerView<TWriterType>),
                new PropertyMetadata(0));

        public int MaxLength
        {
            get => Convert.ToInt32(GetValue(MaxLengthProperty));
            set => SetValue(MaxLengthProperty, value);
        }

        public static readonly DependencyProperty TypeProperty =
            DependencyProperty.Register(
                "Type",
                typeof(BarcodeType),
                typeof(BaseBarcodeLayerView<TWriterType>),
                new PropertyMetadata(BarcodeType.Code128, OnTypePropertyChanged));

        public BarcodeType Type
        {
            get => (BarcodeType)GetValue(TypeProperty);
            set => SetValue(TypeProperty, value);
        }

        /// <summary>
        /// The type is parsed from its string form. The current Data, cut to MaxLength, is then
        /// rendered again with the new format.
        /// </summary>
        private static void OnTypePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            switch (d)
            {
                case BaseBarcodeLayerView<TWriterType> layer when Enum.TryParse(Convert.ToString(e.NewValue), out BarcodeType type):
                    layer.Writer.SetFormat(type);
                    layer.OnDataChanged(layer.Data.Length > layer.MaxLength ? layer.Data.Substring(0, layer.MaxLength) : layer.Data);
                    break;
            }
        }

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register(
                "Data",
                typeof(string),
                typeof(BaseBarcodeLayerView<TWriterType>),
                new PropertyMetadata(string.Empty, OnDataPropertyChanged));

        public string Data
        {
            get => Convert.ToString(GetValue(DataProperty));
            set => SetValue(DataProperty, value);
        }

        private static void OnDataPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            switch (d)
            {
                case BaseBarcodeLayerView<TWriterType> layer:
                    var data = Convert.ToString(e.NewValue);
                    // Only the rendered text is cut. The Data property keeps the full string.
                    data = data.Length > layer.MaxLength ? data.Substring(0, layer.MaxLength) : data;
                    layer.OnDataChanged(data);
                    break;
            }
        }

        public BaseBarcodeLayerView(IBarcodeWriter<TWriterType> writer)
        {
            // A transparent brush, unlike a null one, makes the whole grid area respond to hit
            // testing.
            AllowDrop = true;
            Writer = writer;
            Background = Brushes.Transparent;
        }

        protected abstract void OnDataChanged(string data);

        protected void AddChild(UIElement element, int row = 0, int column = 0)
        {
            // Grid row and column are set as attached properties before the element is added.
            SetRow(element, row);
            SetColumn(element, column);

            Children.Add(element);
        }

        protected T Find<T>() where T : class
        {
            // Returns the first child of type T, or null if there is none. Subclasses add at most
            // one child of each looked-up type.
            return Children.OfType<UIElement>().FirstOrDefault(child => child is T) as T;
        }

        protected override void OnInitialized(EventArgs e)
        {
            // Children are built before the first render so that OnDataChanged can find them. The
            // format is set before rendering so that the first output uses Type.
            OnInitialized();
            Writer.SetFormat(Type);
            OnDataChanged(Data.Length > MaxLength ? Data.Substring(0, MaxLength) : Data);
            base.OnInitialized(e);
        }

        protected abstract void OnInitialized();
    }
}
