/*
 * Extension helpers on a WPF AdornerLayer that test whether an element has adorners and remove all
 * of them, relying on GetAdorners returning null when the element has none.
 */
using System.Windows;
using System.Windows.Documents;

namespace Cyrerio.View
{
    public static class AdornerLayerExtension
    {
        public static bool IsEmpty(this AdornerLayer adornerLayer, UIElement element)
        {
            return adornerLayer.GetAdorners(element) == null;
        }

        public static void Clear(this AdornerLayer adornerLayer, UIElement element)
        {
            var adorners = adornerLayer.GetAdorners(element);
            if (adorners != null)
            {
                foreach (Adorner adorner in adorners)
                {
                    adornerLayer.Remove(adorner);
                }
            }
        }
    }
}
