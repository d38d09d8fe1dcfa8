using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using pelvario.ui.settings;

namespace pelvario.ui.shell
{
    /// <summary>
    /// A top-level window holding shell windows as tabs. The documents of one host id share a
    /// floating window (see WindowManager); the window closes when its last tab goes, and closing
    /// it closes its tabs. A tab's context menu bookmarks or duplicates its window.
    /// </summary>
    public class FloatingWindow : Window
    {
        FloatingWindow(string host_id, WindowManager wm, IBookmarks bookmarks, ISettingsCollector settings,
                       ISavedWindowFactory factory)
        {
            this.host_id = host_id;
            _wm = wm;
            _bookmarks = bookmarks;
            _settings = settings;
            _factory = factory;
            Style = TryFindResource("BRIRIBEXWindow") as Style;
            pelvario.ui.WindowStyle.SetAllowResize(this, true);
            pelvario.ui.WindowStyle.SetShowMaximizeButton(this, true);
            Content = _tabs;
            SetBinding(TitleProperty, new Binding("SelectedItem.ViewModel.Title") { Source = _tabs });
            SetBinding(IconProperty, new Binding("SelectedItem.ViewModel.Icon") { Source = _tabs });
            Loaded += (s, e) => DragDropHelper.attach_dragdrop_events(_tabs);
        }

        /// <summary>
        /// A document without a host id gets a new one, so it starts a window of its own. With
        /// positioned false the window takes the size the document's content asks for; otherwise
        /// the caller places it.
        /// </summary>
        public static async Task<FloatingWindow> create_async(TabDocument document, WindowManager wm, IBookmarks bookmarks,
            ISettingsCollector settings, ISavedWindowFactory factory, bool positioned)
        {
            var vm = document.ViewModel;
            if (string.IsNullOrEmpty(vm.host_id)) vm.host_id = Guid.NewGuid().ToString();
            var window = new FloatingWindow(vm.host_id, wm, bookmarks, settings, factory);
            await window.add_document(document, -1, positioned);
            if (!positioned)
            {
                if (vm.InitialWidth > 0) window.Width = vm.InitialWidth;
                if (vm.InitialHeight > 0) window.Height = vm.InitialHeight;
            }
            return window;
        }

        public string host_id { get; }

        public IEnumerable<TabDocument> Documents => _tabs.Items.OfType<TabDocument>().ToList();

        public bool SingleChild => _tabs.Items.Count == 1;

        /// <summary>
        /// Inserts the tab at index (the end for -1 or past it). A new tab is selected; a restored
        /// one is not, so a workspace keeps the tab that was in front.
        /// </summary>
        public Task add_document(TabDocument document, int index, bool restoring)
        {
            // The content is made now, so the size it asks for is known before the window shows.
            _ = document.ViewModel.AppContent;
            document.ContextMenu = context_menu(document);
            _tabs.Items.Insert(index < 0 || index > _tabs.Items.Count ? _tabs.Items.Count : index, document);
            if (!restoring || _tabs.SelectedItem == null) _tabs.SelectedItem = document;
            return Task.CompletedTask;
        }

        public void remove_document(TabDocument document)
        {
            _tabs.Items.Remove(document);
            if (_tabs.Items.Count == 0 && !_closing) Close();
        }

        public void show_document(IShellWindow window)
        {
            var document = document_of(window);
            if (document != null) _tabs.SelectedItem = document;
        }

        public int document_index(IShellWindow window) => _tabs.Items.IndexOf(document_of(window));

        public bool IsSelectedDocument(IShellWindow window) =>
            (_tabs.SelectedItem as TabDocument)?.ViewModel.Model == window;

        TabDocument document_of(IShellWindow window) => Documents.FirstOrDefault(d => d.ViewModel.Model == window);

        ContextMenu context_menu(TabDocument document)
        {
            var bookmark = new MenuItem { Header = "Bookmark" };
            bookmark.Click += (s, e) => _bookmarks.save_bookmark(document.ViewModel.Model);
            var duplicate = new MenuItem { Header = "Duplicate" };
            duplicate.Click += (s, e) =>
            {
                // The copy is restored from this window's state, so it opens as a tab beside it.
                var state = _settings.get_window_state(document.ViewModel.Model);
                if (state != null) _wm.add(_factory.restore(state)).ignore();
            };
            return new ContextMenu { Items = { bookmark, duplicate } };
        }

        /// <summary>
        /// Closing the window closes every tab in it, as each tab's close button does.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (e.Cancel) return;
            _closing = true;
            foreach (var document in Documents)
            {
                if (document.ViewModel.CloseCommand.CanExecute(null))
                    document.ViewModel.CloseCommand.Execute(null);
            }
        }

        readonly TabControl _tabs = new TabControl();
        readonly WindowManager _wm;
        readonly IBookmarks _bookmarks;
        readonly ISettingsCollector _settings;
        readonly ISavedWindowFactory _factory;
        bool _closing;
    }
}
