/*
 * Code-behind for the algo parameters window; it only loads its XAML.
 */
using System.Windows;

namespace briribex.shell.orderbook
{
    internal partial class OrderBookAlgoParamsDialog : Window
    {
        public OrderBookAlgoParamsDialog ()
        {
            InitializeComponent ();
        }
    }
}
