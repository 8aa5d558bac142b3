using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Cyrerio.View
{
    /// <summary>
    /// A thumb of an adorner, drawn as a plain border so that the Background and BorderBrush set
    /// on it show. Every drag ends with IAdornerControl.InvokeTransformDone.
    /// </summary>
    public abstract class BaseThumb : Thumb
    {
        protected BaseThumb(IAdornerControl adorner)
        {
            Adorner = adorner;

            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));
            Template = new ControlTemplate(typeof(BaseThumb)) { VisualTree = border };

            DragCompleted += OnDragCompleted;
        }

        protected IAdornerControl Adorner { get; }

        private void OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            Adorner.InvokeTransformDone();
        }

        /// <summary>
        /// Places the thumb over the adorned element; the adorner calls it on every arrange pass.
        /// </summary>
        public abstract void OnArrange();
    }
}
