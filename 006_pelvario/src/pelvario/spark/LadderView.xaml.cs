using briribex;
using briribex.collections;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace pelvario.spark
{
    /// <summary>
    ///   Interaction logic for LadderView.xaml
    /// </summary>
    internal partial class LadderView : UserControl
    {
        /// <summary>
        /// The minimum left panel width also sets the minimum width of each column header.
        /// </summary>
        public const double MinLeftPanelWidth = 60;
        public const double MaxLeftPanelWidth = 150;
        /// <summary>
        /// These bound the slider and the Ctrl+wheel zoom steps.
        /// </summary>
        public const double MinZoomFactor = .5;
        public const double MaxZoomFactor = 1.5;
        /// <summary>
        /// The parameters of the cancel buttons (markup cannot name the nested enum).
        /// </summary>
        public const LadderModel.CancelType CancelAll = LadderModel.CancelType.All;
        public const LadderModel.CancelType CancelBids = LadderModel.CancelType.Bids;
        public const LadderModel.CancelType CancelAsks = LadderModel.CancelType.Asks;
    }
}
