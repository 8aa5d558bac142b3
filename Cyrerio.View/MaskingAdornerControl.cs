/*
 * Masks an image: the whole image is dimmed with half-transparent black, and only the crop
 * rectangle is drawn undimmed. Moving the adorner through its transform moves the crop origin, and
 * hiding the adorner clamps the crop rectangle to the image bounds. SetSource rescales the
 * element, the stored original size and the crop so that a new source image fits the current crop
 * on screen.
 */
using Cyrerio.UiModule.Extension;
using Cyrerio.UiModule.Helper;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Cyrerio.View
{
    public class MaskingAdornerControl : BaseAdornerControl
    {
        protected Image Image => AdornedElement as Image;

        private Rect _cropArea = Rect.Empty;
        private Size _originalSize;
        private readonly SolidColorBrush _backColor;

        public MaskingAdornerControl(UIElement adornedElement, AdornerTransform transform, Size originalSize, Rect cropArea = default(Rect))
            : base(adornedElement, transform.CloneCurrentValue())
        {
            // This replaces the render transform that the base constructor set from the clone. The
            // element therefore follows the transform passed in, while this adorner's own
            // Transform is the object that CloneCurrentValue returned.
            adornedElement.RenderTransform = transform.Transform;

            _originalSize = originalSize;
            // A default crop area is empty, so the crop starts as the whole element at its
            // measured size.
            _cropArea = cropArea.IsEmpty ? new Rect(adornedElement.DesiredSize) : cropArea;
            _backColor = new SolidColorBrush(Colors.Black)
            {
                Opacity = 0.5
            };
        }
        public override Size Size
        {
            get => _cropArea.Size;
            set
            {
                _cropArea.Size = value;
                InvalidateVisual();
            }
        }

        protected override void OnIsVisibleChanged(bool isVisible)
        {
            if (isVisible)
            {
                Transform.TranslateChanging += OnTranslateChanging;
            }
            else
            {
                // Clamping runs before the translate handler is removed, and the clamping itself
                // may move the transform.
                ValidateCropArea(ref _cropArea);
                Transform.TranslateChanging -= OnTranslateChanging;
            }

            base.OnIsVisibleChanged(isVisible);
        }
        protected override void OnRender(DrawingContext drawingContext)
        {
            // The image is placed relative to the crop location so that the crop's top-left lands
            // on the adorner origin. The dim layer covers the whole image, and the clip limits the
            // undimmed copy to the crop size.
            var imageArea = new Rect(_cropArea.Location.Inverse(), AdornedElement.DesiredSize);

            drawingContext.DrawRectangle(_backColor, null, imageArea);
            drawingContext.PushClip(new RectangleGeometry(new Rect(_cropArea.Size)));
            drawingContext.DrawImage(Image.Source, imageArea);
            drawingContext.Pop();

            base.OnRender(drawingContext);
        }
        private void OnTranslateChanging(object sender, TranslateChangingEventArgs e)
        {
            // Moving the window right by 10 moves the crop origin right by 10 within the image, so
            // the image, drawn at its inverse, stays fixed.
            _cropArea.X += e.DeltaX;
            _cropArea.Y += e.DeltaY;

            InvalidateVisual();
        }

        /// <summary>
        /// Ignores the incoming transform and uses this adorner's own Transform, so the adorner is
        /// positioned by that transform rather than by the element's render transform.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            return base.GetDesiredTransform(Transform.Transform);
        }

        public Rect GetCropArea()
        {
            return _cropArea;
        }
        public Size GetOriginalSize()
        {
            return _originalSize;
        }

        private void ValidateCropArea(ref Rect cropArea)
        {
            cropArea.Width = ValidateCropSize(cropArea.X, cropArea.Width, Image.Width);
            cropArea.Height = ValidateCropSize(cropArea.Y, cropArea.Height, Image.Height);

            // On an axis where the crop went past the image's left or top edge, the translation
            // snaps back to the image's render offset. The location is zeroed only afterwards,
            // because the size checks above need its negative value.
            Transform.SetTranslate(cropArea.X < 0.0 ? Image.RenderTransform.Value.OffsetX : Transform.Location.X,
                                   cropArea.Y < 0.0 ? Image.RenderTransform.Value.OffsetY : Transform.Location.Y);

            cropArea.X = Math.Max(cropArea.X, 0.0);
            cropArea.Y = Math.Max(cropArea.Y, 0.0);
        }
        /// <summary>
        /// Example with an image size of 200: location -20 and size 250 give 200, location 50 and
        /// size 180 give 150, location -20 and size 100 give 80, and location 50 with size 100
        /// stays 100.
        /// </summary>
        private double ValidateCropSize(double cropLocation, double cropSize, double imageSize)
        {
            if (cropLocation < 0.0 && cropLocation + cropSize > imageSize)
            {
                return imageSize;
            }
            else if (cropLocation + cropSize > imageSize)
            {
                return imageSize - cropLocation;
            }
            else if (cropLocation < 0.0)
            {
                return cropSize + cropLocation;
            }
            return cropSize;
        }

        public void SetSource(byte[] originalSource, Point newLocation)
        {
            Transform.SetTranslate(newLocation);

            // Example: an image 200 wide over a crop 100 wide gives a rate of 2, so an original
            // width of 400 becomes 800 and the crop's width and X both double.
            var magnifyRate = new Point(Image.Width / _cropArea.Width, Image.Height / _cropArea.Height);
            var newSize = new Size(_originalSize.Width * magnifyRate.X, _originalSize.Height * magnifyRate.Y);

            _cropArea.Size = new Size(_cropArea.Width * magnifyRate.X, _cropArea.Height * magnifyRate.Y);
            _cropArea.Location = new Point(_cropArea.X * magnifyRate.X, _cropArea.Y * magnifyRate.Y);

            InitializeImageTranslate(_cropArea.Location);
            SetAdornerElementSize(newSize);

            var originalImage = ImageHelper.GetImageFromBytes(originalSource);
            Image.Overwrite(ImageHelper.Resize(originalImage, newSize));

            _originalSize = newSize;
        }
        public void Clear()
        {
            _cropArea = Rect.Empty;
        }

        /// <summary>
        /// Acts only when the render transform is a TransformGroup, and then only on that group's
        /// first TranslateTransform.
        /// </summary>
        private void InitializeImageTranslate(Point location)
        {
            var group = Image.RenderTransform as TransformGroup;
            if (group != null)
            {
                var translate = group.Children.FirstOrDefault(transform => transform is TranslateTransform) as TranslateTransform;
                if (translate != null)
                {
                    translate.X -= location.X;
                    translate.Y -= location.Y;
                }

                Image.InvalidateVisual();
            }
        }

        private void SetAdornerElementSize(Size newSize)
        {
            AdornedElement.SetValue(WidthProperty, newSize.Width);
            AdornedElement.SetValue(HeightProperty, newSize.Height);
        }
    }
}
