/*
 * Code-behind for a user control whose content comes entirely from its XAML through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyrerio.View
{
    public partial class CanvasContainerView : UserControl
    {
        public CanvasContainerView()
        {
            InitializeComponent();
        }
    }
}
