/*
 * Adorner for cropping an image element. While it is visible, the element's maximum size is held
 * at its current size, and each size change clips the image to a rectangle of the new size. Moves
 * caused by resizing shift the clip origin by the opposite amount. Hiding the adorner removes the
 * size cap and the handlers but leaves the last clip in place.
 */
using Cyrerio.UiModule.Helper;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Cyrerio.View
{
    public class ImageCropAdornerControl : BaseAdornerControl
    {
        protected Image Image => AdornedElement as Image;

        private Rect _cropArea;
        private WriteableBitmap _originalBitmap;

        public ImageCropAdornerControl(UIElement adornedElement, AdornerTransform transform)
            : base(adornedElement, transform)
        {
        }

        protected override void OnInitialized(EventArgs e)
        {
            // Copies the source at initialization, and the field is null if the source is not a
            // WriteableBitmap.
            _originalBitmap = Image.Source.Clone() as WriteableBitmap;

            IsVisibleChanged += OnIsVisibleChanged;
            base.OnInitialized(e);
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (Convert.ToBoolean(e.NewValue))
            {
                InitializeCropArea();
                ChangeThumbVisible();

                Image.SizeChanged += OnSizeChanged;
                Transform.TranslateChanging += OnTranslateChanging;

                // Capping MaxWidth and MaxHeight at the present size means resizing can only
                // shrink the image below its size when cropping began.
                SetMaxSize(Size.Width, Size.Height);

                _originalBitmap = ImageHelper.Resize(_originalBitmap, Size);
            }
            else
            {
                Image.SizeChanged -= OnSizeChanged;
                Transform.TranslateChanging -= OnTranslateChanging;

                SetMaxSize(double.PositiveInfinity, double.PositiveInfinity);
            }
        }

        private void OnTranslateChanging(object sender, TranslateChangingEventArgs e)
        {
            // Only a move caused by a resize thumb shifts the clip, so DeltaX 10 takes the clip X
            // from 0 to -10, while ordinary moves leave the clip alone.
            if (e.OriginalSourceType == typeof(ResizeThumb))
            {
                _cropArea.X -= e.DeltaX;
                _cropArea.Y -= e.DeltaY;
            }
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            _cropArea.Size = e.NewSize;
            Crop(_cropArea);
        }

        private void InitializeCropArea()
        {
            _cropArea = new Rect
            {
                Location = new Point(0, 0),
                Size = new Size(Image.Width, Image.Height)
            };
        }
        private void ChangeThumbVisible()
        {
            for (var i = 0; i < VisualChildrenCount; i++)
            {
                var rotateThumb = GetVisualChild(i) as RotateThumb;
                if (rotateThumb != null)
                {
                    rotateThumb.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void SetMaxSize(double maxWidth, double maxHeight)
        {
            AdornedElement.SetValue(MaxWidthProperty, maxWidth);
            AdornedElement.SetValue(MaxHeightProperty, maxHeight);
        }

        /// <summary>
        /// Rect is a value type, so the lambda keeps the area as it was at call time; the clip is
        /// applied later, at Render priority on the image's dispatcher.
        /// </summary>
        private void Crop(Rect cropArea)
        {
            Image.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
            {
                Image.Clip = new RectangleGeometry(cropArea);
            }));
        }
    }
}
