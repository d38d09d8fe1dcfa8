using briribex;
using pelvario.ui.native;
using System.CodeDom.Compiler;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace pelvario.ui
{
    // Misc. helpers and extensions for WPF Cursors
    internal partial class CursorsEx : ResourceDictionary
    {
        // TWEAK: hard code the grab and grabbing cursors from resources. WPF's standard didn't provide cursors for them.
        // https://stackoverflow.com/questions/223211/wpf-grabbing-drag-resize-window-cursors-are-missing, some answers can be followed.
        public const string GrabKey = "Grab.Cursor";
        public const string GrabbingKey = "Grabbing.Key";

        /// <summary>
        /// Both cursors are added when the dictionary is constructed, so they can be looked up by
        /// GrabKey and GrabbingKey as soon as the XAML dictionary is merged.
        /// </summary>
        public CursorsEx()
        {
            // Bytes to Cursor
            void add_cursor(string key, byte[] cur_bytes)
            {
                using (var stream = new System.IO.MemoryStream(cur_bytes))
                {
                    Add(key, new Cursor(stream));
                }
            };

            add_cursor(GrabKey, briribex.Properties.Resources.Grab);
            add_cursor(GrabbingKey, briribex.Properties.Resources.Grabbing);
        }
    }
}
