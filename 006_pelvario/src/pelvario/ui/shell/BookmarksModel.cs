/*
 * Keeps window states in memory as bookmarks, keyed by window title, and is exported through MEF
 * as the IBookmarks implementation. A window is turned into its state by the injected settings
 * collector, and a state whose title is already stored replaces the earlier entry.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using pelvario.ui.settings;

namespace pelvario.ui.shell
{
  [Export(typeof (IBookmarks))]
  public class BookmarksModel : IBookmarks
  {
    readonly ISettingsCollector _settings_collector;

    [ImportingConstructor]
    public BookmarksModel(ISettingsCollector settings)
    {
      _settings_collector = settings;
    }
    readonly Dictionary<string, WindowState> _bookmarks = new Dictionary<string, WindowState>();

    public void save_bookmark(IShellWindow window)
    {
      var state = _settings_collector.get_window_state(window);
      // A null state from the collector stores nothing.
      if (state != null)
        _bookmarks[state.title] = state;
    }
    public void save_bookmark(WindowState window)
    {
      _bookmarks[window.title] = window;
    }
    public void clear()
    {
      _bookmarks.Clear();
    }
    public void remove(WindowState window)
    {
      _bookmarks.Remove(window.title);
    }
    public IEnumerable<WindowState> bookmarks => _bookmarks.Values;
  }
}
