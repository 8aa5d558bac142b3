/*
 * Adorner for elements bound to data. A change to the linked-data flag goes through the static
 * callback to a virtual hook, which picks the accent colour and rewrites the lock icon from the
 * overridden LockImage.
 */
using Cyrerio.UiModule.Extension;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cyrerio.View
{
    // DataBinding된 요소들에 사용되는 Adorner
    public class LinkedDataAdornerControl : BaseAdornerControl
    {
        /// <summary>
        /// The default is false. WPF calls the callback only when the value actually changes, so
        /// the adorner keeps the base Transparent colour until the flag is first set to true.
        /// </summary>
        public static DependencyProperty IsLinkedDataProperty =
            DependencyProperty.Register("IsLinkedData", typeof(bool), typeof(LinkedDataAdornerControl),
                new PropertyMetadata(false, OnIsLinkedDataPropertyChanged));
        public bool IsLinkedData
        {
            get => Convert.ToBoolean(GetValue(IsLinkedDataProperty));
            set => SetValue(IsLinkedDataProperty, value);
        }
        /// <summary>
        /// Casts the sender and forwards to the virtual hook, so subclasses can replace the
        /// reaction.
        /// </summary>
        private static void OnIsLinkedDataPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as LinkedDataAdornerControl;
            if (control != null)
            {
                control.OnIsLinkedDataChanged(Convert.ToBoolean(e.NewValue));
            }
        }
        /// <summary>
        /// Linked elements take the tertiary accent, others the secondary one.
        /// </summary>
        protected virtual void OnIsLinkedDataChanged(bool isLinkedData)
        {
            Color = isLinkedData ? ResourceHelper.AccentTertiaryColor : ResourceHelper.AccentSecondaryColor;
            // Re-running the lock update refreshes the icon, because LockImage depends on
            // IsLinkedData.
            base.OnIsLockedChanged(IsLocked);
        }

        public LinkedDataAdornerControl(UIElement adornedElement, AdornerTransform transform)
            : base(adornedElement, transform)
        {
        }

        /// <summary>
        /// Read afresh on each lock update, so the icon follows the flag's value at that moment.
        /// </summary>
        protected override WriteableBitmap LockImage => IsLinkedData
            ? new WriteableBitmap(new BitmapImage(new Uri(LayerResourcePath + "/icon_position_lock_data.png", UriKind.RelativeOrAbsolute)))
            : base.LockImage;
    }
}
