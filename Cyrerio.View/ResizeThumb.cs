using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Cyrerio.View
{
    /// <summary>
    /// A corner handle filled with the adorner's Color; dragging it resizes the element within
    /// MinSize and MaxSize.
    /// </summary>
    public class ResizeThumb : BaseThumb
    {
        private const double HandleSize = 8;

        private readonly VerticalAlignment _vertical;
        private readonly HorizontalAlignment _horizontal;

        public ResizeThumb(IAdornerControl adorner, VerticalAlignment vertical, HorizontalAlignment horizontal)
            : base(adorner)
        {
            _vertical = vertical;
            _horizontal = horizontal;

            Width = HandleSize;
            Height = HandleSize;

            DragDelta += OnDragDelta;
        }

        /// <summary>
        /// A top or left handle keeps the opposite edge in place: the element moves by as much as
        /// that side shrinks or grows, with ResizeThumb as the move's source.
        /// </summary>
        private void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            var size = Adorner.Size;
            var isLeft = _horizontal == HorizontalAlignment.Left;
            var isTop = _vertical == VerticalAlignment.Top;

            var width = Clamp(isLeft ? size.Width - e.HorizontalChange : size.Width + e.HorizontalChange, Adorner.MinSize.Width, Adorner.MaxSize.Width);
            var height = Clamp(isTop ? size.Height - e.VerticalChange : size.Height + e.VerticalChange, Adorner.MinSize.Height, Adorner.MaxSize.Height);

            Adorner.Transform.Translate(isLeft ? size.Width - width : 0, isTop ? size.Height - height : 0, typeof(ResizeThumb));
            Adorner.Size = new Size(width, height);
        }

        private static double Clamp(double value, double min, double max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        /// <summary>
        /// Centres the handle on its corner of the adorned element.
        /// </summary>
        public override void OnArrange()
        {
            var x = _horizontal == HorizontalAlignment.Left ? 0 : Adorner.Size.Width;
            var y = _vertical == VerticalAlignment.Top ? 0 : Adorner.Size.Height;

            Arrange(new Rect(x - HandleSize / 2, y - HandleSize / 2, HandleSize, HandleSize));
        }
    }
}
