/*
 * Manages saved shell layouts: it captures the current windows, module state, launcher position
 * and bookmarks into a WorkspaceDefinition, stores it in a private or a public store, and restores
 * it later. On construction it loads both stores into the Workspaces list, starts a periodic
 * background save under a per-machine recovery name, and restores an initial workspace. When the
 * launcher closes, the layout is saved once more and, if that store write does not finish in time,
 * written to a local file that a later start can restore. A _closing flag shared by these paths
 * stops periodic saves and window restoring once shutdown begins.
 */
using briribex;
using pelvario.persist;
using pelvario.ui.settings;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace pelvario.ui.shell
{
    [Export]
    public class WorkspacesModel : ViewModelBaseWithValidation
    {
        internal const string WORKSPACE_NAMESPACE = "workspace";
        /// <summary>
        /// Keys starting with this prefix are recovery saves; init hides them from Workspaces, but
        /// they can still be loaded as the initial workspace.
        /// </summary>
        internal const string ACTIVE_WORKSPACE_PREFIX = "Where I left off on ";
        /// <summary>
        /// Appended to the name of each public workspace, so a shared save of "Alpha" is stored and
        /// listed as "Alpha (shared)".
        /// </summary>
        public const string SHARED_MONIKER = " (shared)";

        /// <summary>
        /// Built from the machine name, so each machine keeps its own recovery entry.
        /// </summary>
        public static string ACTIVE_WORKSPACE_NAME =>        
            $"{ACTIVE_WORKSPACE_PREFIX}{Environment.MachineName}";
        
        public ObservableCollection<WorkspaceViewModel> Workspaces { get; private set; }

        public event Action<string> WorkspaceLoaded;

        private ISettingsCollector _settings_collector;

        private ISavedWindowFactory _window_restore;

        private IWindowManager _wm;

        /// <summary>
        /// Holds shared workspaces; _private holds the user's own workspaces and the recovery
        /// entries.
        /// </summary>
        private IPersist _public;

        private IPersist _private;

        private ObservableCollection<IShellModule> _modules;

        /// <summary>
        /// Set when the launcher starts closing; read by the periodic save loop and by
        /// load_workspace to stop work during shutdown.
        /// </summary>
        private bool _closing;

        private ILauncher _launcher;

        private IUndoActions _undo;

        private readonly IBookmarks _bookmarks;

        [ImportingConstructor]
        public WorkspacesModel(
            ISettingsCollector settings,
            ISavedWindowFactory window_restore,
            IWindowManager windows,
            ObservableCollection<IShellModule> modules,
            IPersist persist,
            IBookmarks bm,
            IUserPersist user_persist,
            ILauncher launcher,
            IUndoActions undo,
            [Import(WorkspacesModel.WORKSPACE_NAMESPACE)]
            string initial_workspace)
        {
            _settings_collector = settings;
            
            _window_restore = window_restore;

            _public = persist;

            _private = user_persist;

            _wm = windows;

            _modules = modules;

            _launcher = launcher;

            // when the user starts to close the main window save our workspace
            _launcher.closing += _launcher_closing;

            _undo = undo;

            _bookmarks = bm;

            Workspaces = new ObservableCollection<WorkspaceViewModel>();

            // Started without awaiting, so construction returns before the stores are queried and
            // the list fills in later.
            init(initial_workspace).ignore();
        }

        /// <summary>
        /// Private results come before public ones; both feed the list and the lookup of
        /// initial_workspace.
        /// </summary>
        public async Task init(string initial_workspace)
        {
            // load our private data then our public data
            var result = (await _private.query<WorkspaceDefinition>(WorkspacesModel.WORKSPACE_NAMESPACE, ".*"))
                        .Concat(await _public.query<WorkspaceDefinition>(WorkspacesModel.WORKSPACE_NAMESPACE, ".*"));

            // add all workspaces to our list
            Workspaces.AddRange(result.Where(x => !x.key.StartsWith(ACTIVE_WORKSPACE_PREFIX))
                                      .Select(x => new WorkspaceViewModel(this, x.key, x.value))
                                );

            // The periodic save starts once the list is filled and runs on its own without being
            // awaited.
            save_workspace_periodically();
            
            // now that all workspaces have been loaded see if we can laod the initial one
            // since we'll double used this workspace for the user we need to see if
            // we actually have one present...
            var initial = result.SingleOrDefault(r => r.key == initial_workspace);   

            // first see if we are loading our on disk recovery workspace
            if (initial_workspace == ACTIVE_WORKSPACE_NAME)
            {
                // The local file is consulted only when the requested workspace is this machine's
                // recovery name, and it takes priority over the store copy. Otherwise a stored
                // recovery entry can still load, because initial is looked up in the unfiltered
                // results.
                var disk_workspace = load_local_workspace();
                if (disk_workspace != null)
                {
                    Log.Ui.Info("Loading workspace from disk");
                    // Loaded with an empty name, so no undo entry is pushed, and the launcher is
                    // repositioned.
                    await load_workspace(disk_workspace, position_shell: true);
                    return;
                }
            }

            if (initial != null)
            {
                Log.Ui.Info($"Loading initial workspace '{initial.key}'");
                // Shared workspaces leave the launcher where it is; only private ones restore its
                // position.
                await load_workspace(initial.value, initial.key, undo: false, position_shell: !initial.value.is_shared);
            }
            else
            {
                Log.Ui.Info("Showing launcher without loading initial workspace.");
                _launcher.set_position(null);
            }
        }

        public async void save_workspace_periodically()
        {
            // save_timer is read as seconds, and the first save happens one interval after start,
            // not immediately.
            var interval = TimeSpan.FromSeconds(pelvario.config.Configuration.get<briribex.config.ShellSettingsConfig>().save_timer);

            await Task.Delay(interval);

            // The flag is checked only between rounds, so a round already capturing state still
            // finishes after closing begins.
            while (!_closing)
            {
                var workspace = await get_workspace_async();

                try
                {
                    // Each round overwrites the same per-machine key in the private store, keeping
                    // only the latest layout.
                    await _private.set(WorkspacesModel.WORKSPACE_NAMESPACE, ACTIVE_WORKSPACE_NAME, workspace);
                }
                catch (Exception e)
                {
                    // Failures are logged and the loop keeps running, so one failed write does not
                    // stop later saves.
                    Log.Ui.Error($"Periodic workspace save failed: {e.Message}");
                }

                await Task.Delay(interval);
            }
        }

        private void _launcher_closing(CancelEventArgs obj)
        {
            // Set first so the periodic loop and any workspace load in progress stop adding
            // windows.
            _closing = true;
            // Captured synchronously, since this handler blocks rather than awaits.
            var w = get_workspace();

            var workspace_saving = _private.set(WorkspacesModel.WORKSPACE_NAMESPACE, ACTIVE_WORKSPACE_NAME, w);

            // now clear our window state once we have the workspace...
            _wm.clear();

            // in the off chance our upload fails save to PC
            try
            {
                // A faulted save surfaces here as AggregateException and is swallowed; the status
                // check below decides whether the fallback runs.
                workspace_saving.Wait(TimeSpan.FromSeconds(10));
            }
            catch (AggregateException)
            {
            }
            // The close handler blocks for up to 10 seconds. A save still pending after that, or
            // one that failed, is written to the local recovery file.
            if (workspace_saving.Status != TaskStatus.RanToCompletion)
            {
                Log.Ui.Error("Failed to save workspace during UI shutdown");
                save_workspace_locally(w);
            }
        }

        private static string local_workspace_path()
        {
            // The result names a file, recover_workspace, inside a workspace folder under
            // AppData.DataFolder.
            var workspace_dir = Path.Combine(AppData.DataFolder, WORKSPACE_NAMESPACE, "recover_workspace");
            return workspace_dir;
        }

        private static void save_workspace_locally(WorkspaceDefinition workspace)
        {
            var workspace_path = local_workspace_path();
            try
            {
                // Creates the folder that holds the file; CreateDirectory does nothing when it
                // already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(workspace_path));

                // Written with a Base128 length prefix, which load_local_workspace reads back with
                // the same style; the two must change together.
                using (var file = File.OpenWrite(workspace_path))
                    Serializer.SerializeWithLengthPrefix(file, workspace, PrefixStyle.Base128);
            }
            catch
            {
                // Any failure, folder creation included, is only logged, and the layout is lost in
                // that case.
                Log.Ui.Error("The settings server is gone and I can't write to disk either. Shell is not having a good day.");
            }
        }

        private static WorkspaceDefinition load_local_workspace()
        {
            var workspace_path = local_workspace_path();
            if (File.Exists(workspace_path))
            {
                WorkspaceDefinition result = null;
                using (var file = File.OpenRead(workspace_path))
                    result = Serializer.DeserializeWithLengthPrefix<WorkspaceDefinition>(file, PrefixStyle.Base128);

                // Deleted after a successful read, so the recovery file is used at most once.
                File.Delete(workspace_path);
                return result;
            }

            return null;
        }

        private WorkspaceDefinition get_workspace()
        {
            // Synchronous capture used by save_workspace and the close handler.
            var w = new WorkspaceDefinition
            {                
                windows = _settings_collector.get_window_state().ToList(),
                modules = _settings_collector.get_module_state().ToList(),
                launcher_state = _settings_collector.get_launcher_state(),
                named_windows = _bookmarks.bookmarks.ToList()
            };

            return w;
        }

        private async Task<WorkspaceDefinition> get_workspace_async()
        {
            var w = new WorkspaceDefinition();
            w.windows = new List<WindowState>();
            foreach (var win in _settings_collector.get_window_state())
            {
                w.windows.Add(win);
                // Yielding after each item lets other queued work run in between, so a periodic
                // capture does not hold the thread for the whole list.
                await Task.Yield();
            }
            
            w.modules = new List<ModuleState>();
            foreach (var mod in _settings_collector.get_module_state())
            {
                w.modules.Add(mod);
                await Task.Yield();
            }
            
            w.launcher_state = _settings_collector.get_launcher_state();
            w.named_windows = _bookmarks.bookmarks.ToList();

            return w;
        }

        public void save_workspace(string name, bool persist = true, bool ispublic = false)
        {
            var workspace = get_workspace();
            // The flag is stored inside the definition, so it travels with it and later picks the
            // store on delete.
            workspace.is_shared = ispublic;
            if (ispublic)
                name += SHARED_MONIKER;

            // An entry with the same final name and visibility is replaced rather than duplicated.
            var existing = Workspaces.SingleOrDefault(w => w.Name == name && ispublic == w.IsShared);
            if (existing != null)
                Workspaces.Remove(existing);

            Workspaces.Add(new WorkspaceViewModel(this, name, workspace));

            // With persist false only the in-memory list changes.
            if (persist)
            {
                // Shared workspaces go to the public store, others to the private one.
                var p = ispublic ? _public : _private;
                p.set(WorkspacesModel.WORKSPACE_NAMESPACE, name, workspace);
            }
        }

        public async Task load_workspace(WorkspaceDefinition def, string name = "", bool undo = true, bool position_shell = false)
        {
            Log.assert(def != null);

            Log.Ui.Info($"Loading workspace '{name}'");
            var sw = Stopwatch.StartNew();

            // Only named loads are undoable; the undo action loads with an empty name, so undoing
            // pushes no further undo entry.
            if (undo && !string.IsNullOrEmpty(name))
            {
                // Captured before _wm.clear so the undo restores the layout that is about to be
                // replaced.
                var current_workspace = await get_workspace_async();
                _undo.push($"Undo Load workspace '{name}'", async () => await load_workspace(current_workspace));
            }

            // now clear our window state
            _wm.clear();
                      
            if (position_shell)
            {
                _launcher.set_position(def.launcher_state);
            }

            if (def.modules != null)
            {
                // give all the modules their state as well....
                foreach (var settings in def.modules)
                {
                    // Modules with no saved bytes keep their current state; others are matched by
                    // key, and an entry with no matching module is skipped.
                    if (settings.app_data.Length > 0)
                    {
                        var module = _modules.OfType<IPersistShellModule>().SingleOrDefault(m => m.key() == settings.name);
                        if (module != null)
                        {
                            module.load_state(new MemoryStream(settings.app_data));
                        }
                    }
                }
            }

            if (def.windows != null)
            {
                // now restore our saved state
                await Task.WhenAll(def.windows.Select(async (window) =>
                {
                    // All windows are restored concurrently, so they reach the window manager in
                    // completion order, not list order.
                    var w = await _window_restore.restore(window);

                    // A window whose restore finishes after closing began is not added.
                    if (!_closing)
                        await _wm.add(w);
                }));

                // Returning here skips the bookmark reload and the WorkspaceLoaded event.
                if (_closing)
                    return;
            }
            
            sw.Stop();
            Log.Ui.Info($"Time to load workspace '{name}': {sw.Elapsed}");

            // load our bookmarks
            _bookmarks.clear();           
            // Bookmarks are replaced, not merged: clear runs even when the definition carries
            // none.
            if (def.named_windows != null)
            {
                foreach(var bookmark in def.named_windows)
                {
                    _bookmarks.save_bookmark(bookmark);
                }
            }

            // Raised with the name passed in, which is empty for recovery and undo loads.
            WorkspaceLoaded?.Invoke(name);
        }

        public Task delete_workspace(string name, WorkspaceDefinition def)
        {
            // Name and sharing together identify the entry, matching how save_workspace keys the
            // list.
            var existing = Workspaces.SingleOrDefault(x => x.Name == name && x.IsShared == def.is_shared);
            if (existing != null)
            {
                Workspaces.Remove(existing);
                // The undo restores both the list entry and the stored copy, in the store the
                // definition's flag selects.
                _undo.push($"Restore workspace: '{name}'", () =>
                {
                    Workspaces.Add(new WorkspaceViewModel(this, name, def));

                    var store = def.is_shared ? _public : _private;
                    store.set(WorkspacesModel.WORKSPACE_NAMESPACE, name, def);
                });
            }

            // The store entry is cleared even when no list entry matched, and the returned task is
            // that clear.
            var p = def.is_shared ? _public : _private;
            return p.clear(WorkspacesModel.WORKSPACE_NAMESPACE, name);
        }
    }

    /// <summary>
    /// Serialized with protobuf both to the stores and to the recovery file; the member numbers are
    /// the wire tags, so changing one means earlier saves are read without that field.
    /// </summary>
    [ProtoContract(Name = nameof(WorkspaceDefinition))]
    public class WorkspaceDefinition
    {
        [ProtoMember(2, IsRequired = false)]
        public List<WindowState> windows { get; set; }

        [ProtoMember(3)]
        public List<WindowState> named_windows { get; set; }

        [ProtoMember(9, IsRequired = false)]
        public List<ModuleState> modules { get; set; }

        [ProtoMember(8, IsRequired = false)]
        public WindowPosition launcher_state { get; set; }

        [ProtoMember(10, IsRequired = false)]
        public bool is_shared { get; set; }
    }

    public class WorkspaceViewModel : ViewModelBase
    {
        public WorkspaceViewModel(WorkspacesModel parent, string name, WorkspaceDefinition definition)
        {
            _parent = parent;
            Name = name;
            Definition = definition;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Derived from the definition, so visibility always matches the stored flag.
        /// </summary>
        public bool IsShared { get { return Definition.is_shared; } }

        public object Icon { get { return Icons.Window; } }

        internal WorkspaceDefinition Definition { get; private set; }

        private WorkspacesModel _parent;
    }
}
