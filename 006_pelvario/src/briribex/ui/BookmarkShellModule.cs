/*
 * Builds the "My Windows" menu: open documents with custom titles, which activate the existing
 * window, plus saved bookmarks not already open, which are restored, all sorted by title. The list
 * is produced lazily each time actions is enumerated, so it reflects the current windows and
 * bookmarks. Creating a window from a stream is not supported.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Dispose = System.IDisposable;

using System.Windows.Media;
using pelvario.ui;
using pelvario.ui.shell;
using pelvario.ui.settings;
using pelvario.spark;
using briribex.spark;

namespace briribex.ui
{
	[Export(typeof(IShellModule))]
	public class BookmarkShellModule : ILazyMenuModule
	{
		private readonly WindowManager _wm;
		private readonly IBookmarks _bookmarks;
		private readonly ISavedWindowFactory _window_factory;
		private readonly WorkspacesModel _workspaces;

		[ImportingConstructor]
		public BookmarkShellModule(WorkspacesModel workspaces, WindowManager wm, IBookmarks bm, ISavedWindowFactory swf)
		{
			_workspaces = workspaces;
			_wm = wm;
			_bookmarks = bm;
			_window_factory = swf;
		}

		public ImageSource icon => Icons.Bookmarks;

		public string name => "My Windows";

		public int priority => 35;

		public IEnumerable<SparkCommand> actions
		{
			get
			{
				// Only documents with a custom title are listed; choosing one activates the model
				// that is already open.
				var open_docs = _wm.list_documents()
					.Select(td => td.ViewModel)
					.Where(vm => vm.HasCustomTitle)
					.Select(
						vm => SparkCommand.create(vm.Title, vm.Icon, SparkTags.ActivateWindow,
							() => vm.Model))
					.Cast<SparkCommand>();

				// Titles are the match key, so a bookmark whose title equals an open window's
				// title is hidden.
				var open_set = new HashSet<string>(open_docs.Select(c => c.title));

				var bookmarks = _bookmarks.bookmarks
					.Where(state => !open_set.Contains(state.title))
					.Select(state => SparkCommand.create(state.title, Icons.Bookmarks, SparkTags.ShowWindowAsync,
						delegate
						{
							// The bookmark is removed before restoring, so it no longer appears in
							// the next listing.
							_bookmarks.remove(state);
							return _window_factory.restore(state);
						}))
					.Cast<SparkCommand>();

				// Sorted with the default string comparer.
				foreach (var window in Enumerable.Concat(open_docs, bookmarks).OrderBy(w => w.title))
				{
					yield return window;
				}
			}
		}

		public Task<IShellWindow> create(Stream load_stream)
		{
			throw new System.NotSupportedException();
		}

		public void Dispose()
		{
		}
	}
}
