using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Cyrerio.View
{
    /// <summary>
    /// Covers the whole element with the adorner's Color as its border; dragging moves the element.
    /// </summary>
    public class MoveThumb : BaseThumb
    {
        public MoveThumb(IAdornerControl adorner)
            : base(adorner)
        {
            // A transparent fill keeps the whole area hit-testable, so the element can be dragged
            // from anywhere inside it.
            Background = Brushes.Transparent;
            BorderThickness = new Thickness(1);

            DragDelta += OnDragDelta;
        }

        private void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            Adorner.Transform.Translate(e.HorizontalChange, e.VerticalChange, typeof(MoveThumb));
        }

        public override void OnArrange()
        {
            Arrange(new Rect(Adorner.Size));
        }
    }
}
