/*
 * Shows a barcode inside a Border by keeping two child views, one linear and one QR, and making
 * one of them the Child according to Dimension. MaxLength and Data are pushed to both views, so
 * switching Dimension shows data that is already rendered. Type goes only to the view currently
 * shown. Setting BaseBarcodeLayer applies caption visibility or ECC level to the matching view and
 * then switches content. Every Data or Dimension change recomputes MinWidth and MinHeight, and
 * each Data change raises DataChanged. On unload, bindings are cleared and the views are dropped.
 */
using Cyrerio.Common;
using Cyrerio.Common.CommonEnum;
using Cyrerio.Common.Layer;
using Cyrerio.Define;
using Cyrerio.UiModule.Extension;
using Cyrerio.UiModule.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Cyrerio.View
{
    public class DataChangedEventArgs : EventArgs
    {
        public string NewData { get; }

        public DataChangedEventArgs(string newData)
        {
            NewData = newData;
        }
    }

    public class BarcodeContainerLayerView : Border
    {
        public event EventHandler<DataChangedEventArgs> DataChanged;

        public BarcodeContainerLayerView()
        {
            // ChangeContent and FindLayer look views up by type, so each of these two views must
            // stay in Contents.
            Contents = new List<IBaseBarcodeLayerView>()
            {
                new BarcodeLayerView(),
                new QRCodeLayerView()
            };

            // No property has been set yet, so Dimension is the default OneD. The linear view
            // becomes Child, with MinWidth 288 and MinHeight 80 because Data is still empty.
            ChangeContent(Dimension);
        }

        public IList<IBaseBarcodeLayerView> Contents { get; }

        protected override Size MeasureOverride(Size constraint)
        {
            // Every view is measured, including the one not currently shown as Child.
            foreach (var childControl in Contents.OfType<UIElement>())
            {
                childControl.Measure(constraint);
            }

            // With a finite constraint, the control claims all the space it is offered. Otherwise
            // Border measures only its Child.
            if (!double.IsInfinity(constraint.Width) && !double.IsInfinity(constraint.Height))
            {
                return constraint;
            }

            return base.MeasureOverride(constraint);
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            foreach (var childControl in Contents.OfType<UIElement>())
            {
                // Each view is arranged over the whole area, without going through Border's own
                // padding and border layout.
                childControl.Arrange(new Rect(arrangeSize));
            }

            return arrangeSize;
        }

        protected override void OnInitialized(EventArgs e)
        {
            Unloaded += OnUnloaded;
            base.OnInitialized(e);
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // The handler detaches itself, so it runs once. Afterwards Contents is empty.
            Unloaded -= OnUnloaded;

            foreach (var childControl in Contents.OfType<UIElement>())
            {
                BindingOperations.ClearAllBindings(childControl);
            }

            Contents.Clear();
            Child = null;

            BindingOperations.ClearAllBindings(this);
        }

        /// <summary>
        /// OnBaseBarcodeLayerPropertyChanged is passed as the coerce callback, not a change
        /// callback. It runs whenever WPF computes the value and returns that value unchanged.
        /// </summary>
        public static DependencyProperty BaseBarcodeLayerProperty =
            DependencyProperty.Register("BaseBarcodeLayer",
                                               typeof(IBaseBarcodeLayer),
                                               typeof(BarcodeContainerLayerView),
                                               new PropertyMetadata(null, null, OnBaseBarcodeLayerPropertyChanged));

        public IBaseBarcodeLayer BaseBarcodeLayer
        {
            get => GetValue(BaseBarcodeLayerProperty) as IBaseBarcodeLayer;
            set => SetValue(BaseBarcodeLayerProperty, value);
        }

        private static object OnBaseBarcodeLayerPropertyChanged(DependencyObject d, object baseValue)
        {
            switch (d)
            {
                // A null value matches no case, so nothing is updated.
                case BarcodeContainerLayerView view when baseValue is IBaseBarcodeLayer baseBarcodeLayer:
                    view.Update(baseBarcodeLayer);
                    break;
            }

            return baseValue;
        }

        public static DependencyProperty DimensionProperty =
            DependencyProperty.Register(
                "Dimension",
                typeof(BarcodeDimension),
                typeof(BarcodeContainerLayerView),
                new PropertyMetadata(BarcodeDimension.OneD,
                OnDimensionPropertyChanged));

        public BarcodeDimension Dimension
        {
            get => (BarcodeDimension)GetValue(DimensionProperty);
            set => SetValue(DimensionProperty, value);
        }

        private static void OnDimensionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            switch (d)
            {
                case BarcodeContainerLayerView view when e.NewValue is BarcodeDimension dimension:
                    view.ChangeContent(dimension);
                    break;
            }
        }

        public static DependencyProperty TypeProperty =
        DependencyProperty.Register(
            "Type",
            typeof(BarcodeType),
            typeof(BarcodeContainerLayerView),
            new PropertyMetadata(
                BarcodeType.Code128,
                OnTypePropertyChanged));

        public BarcodeType Type
        {
            get => (BarcodeType)GetValue(TypeProperty);
            set => SetValue(TypeProperty, value);
        }

        private static void OnTypePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            switch (d)
            {
                case BarcodeContainerLayerView view when e.NewValue is BarcodeType type:
                    // Only the shown view gets the new Type. The hidden view keeps its previous
                    // Type until it is shown and Type is set again.
                    if (view.Child is IBaseBarcodeLayerView layerView)
                    {
                        layerView.Type = type;
                    }
                    break;
            }
        }

        public static readonly DependencyProperty MaxLengthProperty =
            DependencyProperty.Register(
                "MaxLength",
                typeof(int),
                typeof(BarcodeContainerLayerView),
                new PropertyMetadata(0, OnMaxLengthPropertyChanged));

        public int MaxLength
        {
            get => Convert.ToInt32(GetValue(MaxLengthProperty));
            set => SetValue(MaxLengthProperty, value);
        }

        private static void OnMaxLengthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            switch (d)
            {
                case BarcodeContainerLayerView view:
                    foreach (var content in view.Contents)
                    {
                        // The base view has no callback on MaxLength, so existing data is cut to
                        // the new length only when Data or Type next changes. Setting MaxLength
                        // before Data avoids rendering with the default 0.
                        content.MaxLength = Convert.ToInt32(e.NewValue);
                    }
                    break;
            }
        }

        public static DependencyProperty DataProperty =
           DependencyProperty.Register(
               "Data",
               typeof(string),
               typeof(BarcodeContainerLayerView),
               new PropertyMetadata(string.Empty,
               OnDataPropertyChanged));

        public string Data
        {
            get => Convert.ToString(GetValue(DataProperty));
            set => SetValue(DataProperty, value);
        }

        private static void OnDataPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            switch (d)
            {
                case BarcodeContainerLayerView view:
                    var data = Convert.ToString(e.NewValue);

                    foreach (var content in view.Contents)
                    {
                        // Both views receive the full string. Each view cuts it to its own
                        // MaxLength.
                        content.Data = data;
                    }

                    // ApplyMinSize reads the Data property, which already holds the new value
                    // inside this callback.
                    view.ApplyMinSize(view.Dimension);
                    // The event carries the untruncated data.
                    view.DataChanged?.Invoke(view, new DataChangedEventArgs(data));
                    break;
            }
        }

        private void Update(IBaseBarcodeLayer baseBarcodeLayer)
        {
            switch (baseBarcodeLayer)
            {
                case IBarcodeLayer barcodeLayer:
                    UpdateBarcode(barcodeLayer);
                    break;
                case IQRCodeLayer qrCodeLayer:
                    UpdateQRCode(qrCodeLayer);
                    break;
            }

            // Content is switched after the view settings are applied, using the dimension of the
            // layer, not the Dimension property.
            ChangeContent(baseBarcodeLayer.Dimension);
        }

        private void UpdateBarcode(IBarcodeLayer barcodeLayer)
        {
            var barcodeView = FindLayer<BarcodeLayerView>();

            if (barcodeView != null)
            {
                barcodeView.IsCaptionVisible = barcodeLayer.IsCaptionVisible;
            }
        }

        private void UpdateQRCode(IQRCodeLayer qrCodeLayer)
        {
            var qrCodeView = FindLayer<QRCodeLayerView>();

            if (qrCodeView != null)
            {
                qrCodeView.ECCLevel = qrCodeLayer.ECCLevel;
            }
        }

        /// <summary>
        /// The linear barcode gets a width that grows with the data and a fixed height of 80. The
        /// QR code is kept square.
        /// </summary>
        private void ApplyMinSize(BarcodeDimension dimension)
        {
            switch (dimension)
            {
                case BarcodeDimension.OneD:
                    MinWidth = GetBarcodeMinSize();
                    MinHeight = 80;
                    break;

                case BarcodeDimension.TwoD:
                    var minSize = GetQRCodeMinSize();
                    MinWidth = minSize;
                    MinHeight = minSize;
                    break;
            }
        }

        private double GetBarcodeMinSize()
        {
            // Up to 10 characters gives 288. Each further character adds 28.8, so 15 characters
            // give 288 + 5 × 28.8 = 432.
            var basicSize = 288;
            var growPerCharacter = basicSize * 0.1;

            if (Data.Length > 10)
            {
                return basicSize + (Data.Length - 10) * growPerCharacter;
            }

            return basicSize;
        }

        private double GetQRCodeMinSize()
        {
            var basicSize = 84;
            var qrCodeView = Contents.FirstOrDefault(content => content is QRCodeLayerView) as QRCodeLayerView;

            if (qrCodeView != null)
            {
                // Version 1 gives 84 and each higher version adds 16, so version 3 gives 84 + 2 ×
                // 16 = 116.
                return basicSize + ((qrCodeView.Version - 1) * 16);
            }

            return basicSize;
        }

        private void ChangeContent(BarcodeDimension dimension)
        {
            switch (dimension)
            {
                case BarcodeDimension.OneD:
                    // First requires a matching view in Contents. The as cast yields null if that
                    // view is not a UIElement.
                    Child = Contents.First(content => content is BarcodeLayerView) as UIElement;
                    break;
                case BarcodeDimension.TwoD:
                    Child = Contents.First(content => content is QRCodeLayerView) as UIElement;
                    break;
            }

            ApplyMinSize(dimension);
        }

        /// <summary>
        /// Compares exact runtime types, so subclasses are not matched. Returns null when no view
        /// of that type is present.
        /// </summary>
        private TBarcodeLayer FindLayer<TBarcodeLayer>() where TBarcodeLayer : UIElement
        {
            return Contents.FirstOrDefault(content => content.GetType() == typeof(TBarcodeLayer)) as TBarcodeLayer;
        }
    }
}
