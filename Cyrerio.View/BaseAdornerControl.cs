/*
 * Base WPF adorner that surrounds an element with a move thumb, four corner resize thumbs and a
 * lock icon. It assigns its AdornerTransform's Transform as the element's render transform, so
 * both follow the same transform. While the adorner is visible it listens for the transform's
 * scale, angle and translate changes and re-arranges. Arranging hands placement to each thumb and
 * centres the lock icon on the origin. The Color and IsLocked dependency properties push their
 * values straight onto the child visuals, and subclasses adjust behaviour through the virtual
 * visibility, locking, arranging and Size members.
 */
using Cyrerio.UiModule.Extension;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cyrerio.View
{
    public class BaseAdornerControl : Adorner, IAdornerControl
    {
        // DependencyProperty: Color
        public static DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(SolidColorBrush), typeof(BaseAdornerControl),
                new PropertyMetadata(Brushes.Transparent, (d, e) =>
                {
                    var control = d as BaseAdornerControl;
                    if (control != null)
                    {
                        // Only Control children are painted: a MoveThumb takes the brush as its
                        // border, any other Control child takes it as its background, and
                        // non-Control children such as the Image are skipped.
                        foreach (Visual visual in control._visualCollection)
                        {
                            var newBrush = e.NewValue as SolidColorBrush;
                            var thumb = visual as Control;
                            if (thumb != null)
                            {
                                var moveThumb = thumb as MoveThumb;
                                if (moveThumb != null)
                                {
                                    moveThumb.BorderBrush = newBrush;
                                }
                                else
                                {
                                    thumb.Background = newBrush;
                                }
                            }
                        }
                    }
                }));
        public SolidColorBrush Color
        {
            get => GetValue(ColorProperty) as SolidColorBrush;
            set => SetValue(ColorProperty, value);
        }

        // DependencyProperty: IsLocked
        public static DependencyProperty IsLockedProperty =
            DependencyProperty.Register("IsLocked", typeof(bool), typeof(BaseAdornerControl),
                new PropertyMetadata(false, (d, e) =>
                {
                    var control = d as BaseAdornerControl;
                    if (control != null)
                    {
                        control.OnIsLockedChanged(Convert.ToBoolean(e.NewValue));
                    }
                }));
        public bool IsLocked
        {
            get => Convert.ToBoolean(GetValue(IsLockedProperty));
            set => SetValue(IsLockedProperty, value);
        }
        /// <summary>
        /// Locking passes the lock icon to the Image through Overwrite, collapses every child
        /// except the Image and the move thumb, and disables every child. The move thumb therefore
        /// stays visible but disabled, and unlocking shows and enables the children again. The
        /// Image's own visibility is set in OnArrange instead.
        /// </summary>
        protected virtual void OnIsLockedChanged(bool isLocked)
        {
            foreach (UIElement visual in _visualCollection)
            {
                var image = visual as Image;
                if (image != null)
                {
                    image.Overwrite(LockImage);
                }
                else if (!(visual is MoveThumb))
                {
                    visual.Visibility = isLocked ? Visibility.Collapsed : Visibility.Visible;
                }

                visual.IsEnabled = !isLocked;
            }
        }

        /// <summary>
        /// Holds the children in the z-order built in the constructor: the move thumb at the
        /// bottom, then the four corner resize thumbs, then the Image on top. It backs
        /// VisualChildrenCount and GetVisualChild.
        /// </summary>
        private VisualCollection _visualCollection;

        public event EventHandler<EventArgs> TransformDone;

        public BaseAdornerControl(UIElement adornedElement, AdornerTransform transform)
            : base(adornedElement)
        {
            Transform = transform;

            IsVisibleChanged += OnIsVisibleChanged;

            // The adorned element renders through the same Transform this adorner listens to, so a
            // change made through the transform moves both together.
            adornedElement.RenderTransform = transform.Transform;

            _visualCollection = new VisualCollection(this)
            {
                new MoveThumb(this),
                new ResizeThumb(this, VerticalAlignment.Top, HorizontalAlignment.Left),
                new ResizeThumb(this, VerticalAlignment.Top, HorizontalAlignment.Right),
                new ResizeThumb(this, VerticalAlignment.Bottom, HorizontalAlignment.Left),
                new ResizeThumb(this, VerticalAlignment.Bottom, HorizontalAlignment.Right),
                new Image()
            };
        }
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            OnIsVisibleChanged(Convert.ToBoolean(e.NewValue));
        }
        /// <summary>
        /// Transform events are wired only while the adorner is visible, so a hidden adorner
        /// doesn't re-arrange, and each visibility flip adds or removes the three handlers once.
        /// </summary>
        protected virtual void OnIsVisibleChanged(bool isVisible)
        {
            if (isVisible)
            {
                OnRegisterTransformChangedEvent(Transform);
            }
            else
            {
                OnDeregisterTransformChangedEvent(Transform);
            }
        }
        protected virtual void OnRegisterTransformChangedEvent(AdornerTransform transform)
        {
            transform.ScaleChanged += OnTransformScaleChanged;
            transform.AngleChanged += OnTransformAngleChanged;
            transform.TranslateChanged += OnTransformTranslateChanged;
        }
        protected virtual void OnDeregisterTransformChangedEvent(AdornerTransform transform)
        {
            transform.ScaleChanged -= OnTransformScaleChanged;
            transform.AngleChanged -= OnTransformAngleChanged;
            transform.TranslateChanged -= OnTransformTranslateChanged;
        }
        /// <summary>
        /// A scale, angle or translate change only invalidates arrange, and the thumbs then
        /// recompute their placement in OnArrange.
        /// </summary>
        private void OnTransformScaleChanged(object sender, ScaleChangedEventArgs e) => InvalidateArrange();
        private void OnTransformAngleChanged(object sender, AngleChangedEventArgs e) => InvalidateArrange();
        private void OnTransformTranslateChanged(object sender, TranslateChangedEventArgs e) => InvalidateArrange();

        public Type Type { get { return AdornedElement.GetType(); } }
        public AdornerTransform Transform { get; }

        /// <summary>
        /// The getter reads the element's measured DesiredSize, but the setter writes Width and
        /// Height, so a new value shows up in the getter only after the next measure pass.
        /// </summary>
        public virtual Size Size
        {
            get => AdornedElement.DesiredSize;
            set
            {
                AdornedElement.SetValue(WidthProperty, value.Width);
                AdornedElement.SetValue(HeightProperty, value.Height);
            }
        }
        public Size MinSize
        {
            get => new Size(
                Convert.ToDouble(AdornedElement.GetValue(MinWidthProperty)),
                Convert.ToDouble(AdornedElement.GetValue(MinHeightProperty)));
        }
        /// <summary>
        /// When no limit is set on the element this reports infinite width and height, which is
        /// WPF's default for MaxWidth and MaxHeight.
        /// </summary>
        public Size MaxSize
        {
            get => new Size(
                Convert.ToDouble(AdornedElement.GetValue(MaxWidthProperty)),
                Convert.ToDouble(AdornedElement.GetValue(MaxHeightProperty)));
        }

        protected override int VisualChildrenCount { get { return _visualCollection.Count; } }
        protected override Visual GetVisualChild(int index)
        {
            return _visualCollection[index];
        }
        /// <summary>
        /// Matches the exact runtime type, not subclasses, and returns the first match or null.
        /// </summary>
        protected TVisual FindVisualChild<TVisual>() where TVisual : Visual
        {
            foreach (Visual visual in _visualCollection)
            {
                if (visual.GetType() == typeof(TVisual))
                {
                    return visual as TVisual;
                }
            }
            return null;
        }

        protected virtual void OnArrange()
        {
            foreach (Visual visual in _visualCollection)
            {
                var adornerThumb = visual as BaseThumb;
                if (adornerThumb != null)
                {
                    adornerThumb.OnArrange();
                }
                else
                {
                    var image = visual as Image;
                    if (image != null)
                    {
                        // The lock icon shows only while locked and is centred on the adorner
                        // origin, so a 24x24 source is arranged at (-12,-12).
                        image.Visibility = IsLocked ? Visibility.Visible : Visibility.Collapsed;
                        if (image.Source != null)
                        {
                            image.Width = image.Source.Width;
                            image.Height = image.Source.Height;
                            image.Arrange(new Rect() { Location = new Point(-(image.Width / 2), -(image.Height / 2)), Size = image.RenderSize });
                        }
                    }
                }
            }
        }
        protected override Size ArrangeOverride(Size finalSize)
        {
            OnArrange();
            // The adorner keeps whatever size the layout offers; the children are positioned in
            // OnArrange rather than sized here.
            return finalSize;
        }
        /// <summary>
        /// Public, so code outside the adorner can raise TransformDone; the call does nothing when
        /// no handler is attached.
        /// </summary>
        public void InvokeTransformDone()
        {
            TransformDone?.Invoke(this, EventArgs.Empty);
        }

        protected string LayerResourcePath => "pack://application:,,,/Resources/Icon/Layer";
        /// <summary>
        /// Builds a new WriteableBitmap from the resource on every read, so each lock gets its own
        /// copy.
        /// </summary>
        protected virtual WriteableBitmap LockImage => new WriteableBitmap(new BitmapImage(new Uri(LayerResourcePath + "/icon_position_lock.png", UriKind.RelativeOrAbsolute)));
    }
}
