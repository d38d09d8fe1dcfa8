/*
 * Tracks shell windows: list, asynchronous add, remove, membership test and clear. It also makes a
 * window visible, alerts it, or checks whether it is visible.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace pelvario.ui
{
    public interface IWindowManager
    {
        IReadOnlyList<IShellWindow> list_windows();

        Task add(IShellWindow window);

        void remove( IShellWindow window );
        
        bool contains( IShellWindow window );

        void clear();

        void MakeVisible( IShellWindow window );

        void AlertWindow( IShellWindow window );

        bool IsVisible( IShellWindow window );
    }
}
