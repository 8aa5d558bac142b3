using System.Windows.Controls.Primitives;

namespace Cyrerio.View
{
    /// <summary>
    /// The rotation handle, which ImageCropAdornerControl hides while cropping. No adorner creates
    /// one yet.
    /// </summary>
    public class RotateThumb : Thumb
    {
    }
}
