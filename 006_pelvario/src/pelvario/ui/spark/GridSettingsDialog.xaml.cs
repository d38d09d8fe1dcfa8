/*
 * Empty window code-behind; its content is defined entirely by markup.
 */
using System.Windows;

namespace pelvario.ui.spark
{
    public partial class GridSettingsDialog : Window
    {
        public GridSettingsDialog ()
        {
            InitializeComponent ();
        }
    }
}
