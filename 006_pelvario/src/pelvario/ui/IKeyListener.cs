/*
 * Receives key down events as WPF KeyEventArgs.
 */
using System.Windows.Input;

namespace pelvario.ui
{
    public interface IKeyListener
    {
        void key_down(KeyEventArgs e);
    }
}
