using Cyrerio.UiModule.Extension;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Cyrerio.View
{
    /// <summary>
    /// Holds one label element as Content and shows its TAdornerControl on the element's adorner
    /// layer while loaded.
    /// </summary>
    public class BaseLinkedDataAdornerLayerControl<TAdornerControl> : ContentControl where TAdornerControl : LinkedDataAdornerControl
    {
        private AdornerLayer _adornerLayer;

        public static DependencyProperty IsLinkedDataProperty =
            DependencyProperty.Register("IsLinkedData", typeof(bool), typeof(BaseLinkedDataAdornerLayerControl<TAdornerControl>),
                new PropertyMetadata(false, OnIsLinkedDataPropertyChanged));

        public bool IsLinkedData
        {
            get => Convert.ToBoolean(GetValue(IsLinkedDataProperty));
            set => SetValue(IsLinkedDataProperty, value);
        }

        private static void OnIsLinkedDataPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            switch (d)
            {
                case BaseLinkedDataAdornerLayerControl<TAdornerControl> control:
                    control.OnIsLinkedDataChanged(Convert.ToBoolean(e.NewValue));
                    break;
            }
        }

        public BaseLinkedDataAdornerLayerControl()
        {
            Loaded += OnAdornerLayerLoaded;
            Unloaded += OnAdornerLayerUnloaded;
        }

        public TAdornerControl AdornerControl { get; private set; }

        /// <summary>
        /// By default the adorner shows the flag.
        /// </summary>
        protected virtual void OnIsLinkedDataChanged(bool isLinkedData)
        {
            AdornerControl.IsLinkedData = isLinkedData;
        }

        /// <summary>
        /// The adorner is made as soon as Content is set, so it is there in OnInitialized. It starts
        /// in the secondary accent, so the border and handles show.
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            AdornerControl = (TAdornerControl)Activator.CreateInstance(typeof(TAdornerControl), newContent, new AdornerTransform());
            AdornerControl.Color = ResourceHelper.AccentSecondaryColor;

            base.OnContentChanged(oldContent, newContent);
        }

        /// <summary>
        /// The layer is kept, because after unloading the element no longer finds it.
        /// </summary>
        private void OnAdornerLayerLoaded(object sender, RoutedEventArgs e)
        {
            var content = Content as UIElement;
            _adornerLayer = AdornerLayer.GetAdornerLayer(content);

            if (_adornerLayer.IsEmpty(content))
            {
                _adornerLayer.Add(AdornerControl);
            }
        }

        private void OnAdornerLayerUnloaded(object sender, RoutedEventArgs e)
        {
            _adornerLayer.Clear(Content as UIElement);
        }
    }
}
