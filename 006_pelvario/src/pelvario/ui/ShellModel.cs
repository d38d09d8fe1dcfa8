/*
 * Hosts the shell's parts through MEF: a lazily built container reads this assembly plus an
 * optional plugins folder, and Initialize composes this object to fill its module, initializer and
 * daemon imports. Initialize then drops modules marked invisible in configuration, orders the rest
 * by priority into Modules, and runs initializers by ascending priority. Dispose tears down
 * modules in reverse priority, then any disposable daemons.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using briribex;
using pelvario.config;
using briribex.config;

namespace pelvario.ui
{
    [PartNotDiscoverable]
    public class ShellModel : IDisposable
    {
        /// <summary>
        /// Filled by composition and consumed once by TidyModuleList, which then sets it to null.
        /// </summary>
        [ImportMany]
        private IShellModule[] _rawmodules;

        [Export]
        public ObservableCollection<IShellModule> Modules { get { return _modules; } }

        [ImportMany]
        private List<IInitializable> _initializers = new List<IInitializable>();

        [ImportMany]
        private List<IShellDaemon> _services = new List<IShellDaemon>();

        private ObservableCollection<IShellModule> _modules = new ObservableCollection<IShellModule>();
        private Lazy<CompositionContainer> _container = new Lazy<CompositionContainer>(create_container);

        public ShellModel()
        {
            // DO NOT PERFORM ANY SIGNIFICANT WORK
            // To explicitly start this up, call Initialize()
            // Constructors should not do REAL_WORK            
        }

        public void Initialize()
        {
            PerformMEFComposition();
            TidyModuleList();
            InitInitializers();
        }

        /// <summary>
        /// Calls loaded on initializers first, then daemons, but only on those implementing
        /// IDelayLoad.
        /// </summary>
        public void notify_delayed_load()
        {
            foreach (var it in _initializers.OfType<IDelayLoad>())
                it.loaded();

            foreach (var it in _services.OfType<IDelayLoad>())
                it.loaded();
        }

        [Export]
        private CompositionContainer Container { get { return _container.Value; } }

        private static CompositionContainer create_container()
        {
            var aggregateCatalog = new AggregateCatalog();

            aggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(ShellModel).Assembly));

            // The plugins folder lives under AppData.DataFolder and is added only when it exists;
            // otherwise only this assembly is cataloged.
            var plugin_folder = Path.Combine(AppData.DataFolder, "plugins");
            if (Directory.Exists(plugin_folder))
            {
                aggregateCatalog.Catalogs.Add(new DirectoryCatalog(plugin_folder));
            }
            return new CompositionContainer(aggregateCatalog);
        }

        /// <summary>
        /// Reading Container builds the container on first use, even if Initialize has not run yet.
        /// </summary>
        public T create<T>() where T : class
        {
            return Container.GetExportedValue<T>();
        }

        private void PerformMEFComposition()
        {
            Log.Ui.Info("Beginning briribex_shell module composition.");

            // Registers this instance as an export before composing, so imported parts that need
            // the ShellModel itself can receive it.
            Container.ComposeExportedValue(this);

            try
            {
                Container.ComposeParts(this);
            }
            catch (ReflectionTypeLoadException e)
            {
                // Try to catch base case of root ca tree error so it's not so opaque what went wrong.
                var builder = new StringBuilder(e.ToString());
                // Appends each loader exception after a separator line so the per-type load
                // failures appear in the one asserted message.
                foreach (var le in e.LoaderExceptions)
                {
                    builder.AppendLine("============================");
                    builder.AppendLine(le.ToString());
                }

                Log.assert(false, builder.ToString());
            }
            catch (CompositionException e)
            {
                Log.assert(false, e.Message);
            }
        }

        private void TidyModuleList()
        {
            // A lookup yields an empty group for a missing key, so lists with no hidden or no
            // visible modules need no special case.
            var remove_list = _rawmodules.ToLookup(m => IsHidden(m));
            _rawmodules = null;

            //  dispose manually when usinging MEF
            foreach (var m in remove_list[true])
                m.Dispose();

            // Visible modules go in by ascending priority, e.g. priorities 3, 1, 2 become 1, 2, 3;
            // Dispose later walks them as 3, 2, 1.
            _modules.AddRange(remove_list[false].OrderBy(m => m.priority));
        }

        private void InitInitializers()
        {
            // Lower priority values initialize first; an exception from one initializer stops the
            // rest.
            foreach (var init in _initializers.OrderBy(i => i.priority))
            {
                Log.Ui.Info("Initializing {0} prority {1}".fmt(init.GetType().ToString(), init.priority));
                init.initialize();
            }
        }

        private bool IsHidden(IShellModule module)
        {
            // Compares the module's simple type name to each configured entry case-insensitively;
            // the first match decides by its visible flag, and an unlisted module stays visible.
            var props = Configuration.get<IShellModuleProps>();
            var name = module.GetType().Name;
            foreach (var m in props.module)
            {
                if (m.name.ToLower() == name.ToLower())
                {
                    return !m.visible;
                }
            }
            return false;
        }

        public void Dispose()
        {
            // Modules are disposed in descending priority, the reverse of start order, before the
            // daemons.
            foreach (var module in _modules.OrderBy(m => m.priority).Reverse())
            {
                module.Dispose();
            }
            _modules.Clear();

            foreach (var m in _services)
            {
                if (m is IDisposable disposable)
                {
                    disposable.Dispose();
                }
            }
            _services.Clear();
            
        }
    }
}
