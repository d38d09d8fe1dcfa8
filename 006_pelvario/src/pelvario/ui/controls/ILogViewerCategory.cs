/*
 * A log category with a name, a fill brush and a show toggle; show_changed reports a string
 * together with the flag.
 */
using System;
using System.Windows.Media;

namespace pelvario.ui.controls
{
    public interface ILogViewerCategory
    {
        string name { get; }
        Brush fill { get; }
        bool show { get; set; }

        event Action<string, bool> show_changed;
    }
}
