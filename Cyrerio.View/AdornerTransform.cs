using System;
using System.Windows;
using System.Windows.Media;

namespace Cyrerio.View
{
    public class ScaleChangedEventArgs : EventArgs
    {
    }

    public class AngleChangedEventArgs : EventArgs
    {
    }

    public class TranslateChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A move that is about to be applied: the offsets it adds, and the type of thumb that made it.
    /// </summary>
    public class TranslateChangingEventArgs : EventArgs
    {
        public double DeltaX { get; }

        public double DeltaY { get; }

        public Type OriginalSourceType { get; }

        public TranslateChangingEventArgs(double deltaX, double deltaY, Type originalSourceType)
        {
            DeltaX = deltaX;
            DeltaY = deltaY;
            OriginalSourceType = originalSourceType;
        }
    }

    /// <summary>
    /// The render transform that an element and its adorner share: a TransformGroup holding the
    /// TranslateTransform that places the element.
    /// </summary>
    public class AdornerTransform
    {
        private readonly TranslateTransform _translate = new TranslateTransform();

        public event EventHandler<ScaleChangedEventArgs> ScaleChanged;
        public event EventHandler<AngleChangedEventArgs> AngleChanged;
        public event EventHandler<TranslateChangedEventArgs> TranslateChanged;
        public event EventHandler<TranslateChangingEventArgs> TranslateChanging;

        public AdornerTransform()
        {
            Transform = new TransformGroup();
            Transform.Children.Add(_translate);
        }

        public TransformGroup Transform { get; }

        public Point Location => new Point(_translate.X, _translate.Y);

        /// <summary>
        /// Places the element and raises TranslateChanged only, so a TranslateChanging handler may
        /// call it.
        /// </summary>
        public void SetTranslate(double x, double y)
        {
            _translate.X = x;
            _translate.Y = y;

            TranslateChanged?.Invoke(this, new TranslateChangedEventArgs());
        }

        public void SetTranslate(Point location)
        {
            SetTranslate(location.X, location.Y);
        }

        /// <summary>
        /// A thumb's move: TranslateChanging is raised before the offsets are added.
        /// </summary>
        public void Translate(double deltaX, double deltaY, Type originalSourceType)
        {
            TranslateChanging?.Invoke(this, new TranslateChangingEventArgs(deltaX, deltaY, originalSourceType));

            SetTranslate(Location.X + deltaX, Location.Y + deltaY);
        }

        /// <summary>
        /// A new transform at the same place, with no handlers, that moves on its own.
        /// </summary>
        public AdornerTransform CloneCurrentValue()
        {
            var transform = new AdornerTransform();
            transform.SetTranslate(Location);

            return transform;
        }
    }
}
