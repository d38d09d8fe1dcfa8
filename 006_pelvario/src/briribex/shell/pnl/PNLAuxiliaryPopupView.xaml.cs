/*
 * Code-behind for a HeaderedContentControl whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace briribex.shell.pnl
{
    /// <summary>
    /// Interaction logic for PNLAuxiliaryPopupView.xaml
    /// </summary>
    internal partial class PNLAuxiliaryPopupView : HeaderedContentControl
    {
        public PNLAuxiliaryPopupView()
        {
            InitializeComponent();
        }
    }
}
