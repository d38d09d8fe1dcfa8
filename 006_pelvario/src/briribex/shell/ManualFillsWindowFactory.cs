/*
 * Builds the Manual Fills shell window. It opens a new one for every ManualFillsSettings message
 * on ShowManualFillsTag and posts the loaded window as ShowWindow. load gives SparkWindow a
 * factory that creates the view model, the view, the toolbar commands and a custom multi-column
 * sort on the data grid. Saved sorting criteria are put back on the columns and the rows view, and
 * later sort changes are tracked so the window can hand back fresh ManualFillsSettings. Options
 * read once at construction choose between modal and direct adding and set the window's thread id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using briribex.api;
using briribex.shell.manual_fills;
using briribex.spark;
using pelvario;
using pelvario.config;
using pelvario.persist;
using pelvario.spark;
using briribex.config;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.spark;
using static pelvario.spark.SparkTags;

namespace briribex.shell
{
	class ManualFillsWindowFactory : ShellWindowFactory<ManualFillsSettings>
    {
        public const string window_type = "ManualFills";
        public const string window_name = "Manual Fills";
        private const double _window_min_width = 466;

		public ManualFillsWindowFactory(IShellModule owner, IBus bus, OrdersModel orders_model) : base(owner, window_name, 1)
        {
            _bus = bus;
            _orders_model = orders_model;
            // Each settings message loads a window and posts it; the subscription handle is kept
            // in _dispose.
            _dispose = bus.subscribe<ManualFillsSettings>(ShowManualFillsTag).Subscribe(async state => _bus.post(ShowWindow, await load(state)));
        }

	    private static class CommandGroups
	    {
	        public const string Add = "Add";
	        public const string Save = "Save";
	        public const string Revert = "Revert";
	    }

	    private readonly IBus _bus;
	    private readonly OrdersModel _orders_model;
	    /// <summary>
	    /// Read once when the factory is built, so option changes after that do not reach windows
	    /// this instance creates.
	    /// </summary>
	    private readonly ManualFillsConfig _manual_fills_conf = ManualFillsConfig.read();

	    public override Task<IShellWindow> load(ManualFillsSettings settings) 
            => Task.FromResult((IShellWindow)SparkWindow<ManualFillsSettings>.create(
                window_type,
                window_name,
                _bus,
                this,
                Icons.DataEdit,
                _manual_fills_conf.thread_id,
                () =>
                {
                    // Each window gets its own view model and view; the Sorting handler replaces
                    // the grid's built-in sorting.
                    var vm = ManualFillsVM.create(_bus, _orders_model);
                    
                    var view = new ManualFillsView { DataContext = vm };
                    view.data_grid.Sorting += on_sorting;
                    
                    // Add New hands the add flow to the view when modal_transactions is set, and
                    // otherwise runs the view model's add command. Selected-row Save and Revert
                    // stay off the toolbar.
                    var commands = new[]
                    {
                        new SparkCommandCommand("Add New", Icons.AddBoxes,_manual_fills_conf.modal_transactions ? (ICommand)new DelegateCommand(add_fill_modal) : vm.add_fill_cmd) { group = CommandGroups.Add },
                        new SparkCommandCommand("Import Fills", Icons.Import, vm.import_fills_cmd) { group = CommandGroups.Add },
                        new SparkCommandCommand("Revert Selected", Icons.UndoCircular, vm.revert_selected_fills_cmd) { group = CommandGroups.Revert, show_in_toolbar = false },
                        new SparkCommandCommand("Revert All", Icons.UndoCircular, vm.revert_all_cmd) { group = CommandGroups.Revert },
                        new SparkCommandCommand("Save Selected", Icons.Disk, vm.commit_selected_fills_cmd) {group = CommandGroups.Save, show_in_toolbar = false},
                        new SparkCommandCommand("Save All", Icons.Disk, vm.commit_all_fills_cmd) {group = CommandGroups.Save},
                        new SparkCommandCommand("Delete Selected", Icons.Trash, vm.remove_selected_fills_cmd)
                    };

                    // Holds the latest criteria reported by the rows view; it starts empty and is
                    // what the settings callback below saves.
                    IReadOnlyList<SortingCriteria> last_sorting_criterion = Array.Empty<SortingCriteria>();
                    // Saved criteria are matched to columns by cell key in their saved order, and
                    // a criterion that names no current column is dropped. Disposing the
                    // _sync_view scope then puts the placeholder_key sort back in front.
                    using(_sync_view())
                    	foreach(var (col, sc) in from sc in settings.sorting_criterion
                    	                         join col in view.data_grid.Columns on sc.col_name equals _col_id(col)
                    	                         select (col, sc))
                    	{
                            col.SortDirection = sc.direction();
                            vm.rows_view.SortDescriptions.Add(new SortDescription(col.SortMemberPath, sc.direction()));
                    	}

                    void add_fill_modal()
                    {
                    	view.begin_add_fill();
                    }
                    // Maps a sort member path back to the column's cell key, or null when no
                    // column sorts on that path.
                    string? col_id_for(string sm) => !view.data_grid.Columns.TryGetFirst(dc => dc.SortMemberPath == sm, out var col) ? null : _col_id(col);
                    void on_sorting_criterion_changed(IReadOnlyList<SortingCriteria> sc)
                    {
                        last_sorting_criterion = sc;
                    }
                    
                    void on_sorting(object sender, DataGridSortingEventArgs e)
                    {
                        // Handled stops the grid's own sort. Direction cycles: unsorted or
                        // descending goes to ascending, and ascending goes to descending.
                        e.Handled = true;
                        using(_sync_view())
                        {
                            var sort_dir = new SortDescription(e.Column.SortMemberPath, e.Column.SortDirection != ListSortDirection.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
                            
                            e.Column.SortDirection = sort_dir.Direction;
                            // Shift-click builds a multi-column sort. An existing description for
                            // this column is replaced at its index, so it keeps its priority, and
                            // otherwise the new one is appended last.
                            if(KeyboardExtensions.IsShiftDown())
                            {
                            	if(vm.rows_view.SortDescriptions.TryGetFirst(sd => sd.PropertyName == e.Column.SortMemberPath, out var p, out var idx))
                            	{
                            		vm.rows_view.SortDescriptions[idx] = sort_dir;
                            		return;
                            	}
                            	
                            	vm.rows_view.SortDescriptions.Add(sort_dir);
                            	return;
                            }
                            
                        	// A plain click clears every sort, placeholder_key included, resets
                        	// the other columns' arrows and sorts by this column alone. The scope
                        	// then inserts placeholder_key at index 0 again.
                        	vm.rows_view.SortDescriptions.Clear();
                        
	                        foreach(var dc in view.data_grid.Columns.Except(new[]{ e.Column }))
	                            dc.SortDirection = default;
	                        
                            vm.rows_view.SortDescriptions.Add(sort_dir);
                        }
                    }
                    
                    // On dispose, guarantees an ascending placeholder_key sort at index 0. Nothing
                    // changes if it is already first; otherwise the first entry on that property,
                    // in either direction, is removed and a fresh one is inserted. Because it acts
                    // on dispose, the early returns in on_sorting still pass through it.
                    IDisposable _sync_view()
                    {
                    	return Disposable.Create(() =>
                    	    {
                        		var pk_sort_desc = new SortDescription("placeholder_key", ListSortDirection.Ascending);
                        
                        		if(vm.rows_view.SortDescriptions.Count > 0)
                        		{
                        		    if(vm.rows_view.SortDescriptions[0].Equals(pk_sort_desc))
                        		        return;
                        
		                            vm.rows_view.SortDescriptions.removeFirst(sd => sd.PropertyName == pk_sort_desc.PropertyName);
                        		}
                        
                            vm.rows_view.SortDescriptions.Insert(0, pk_sort_desc);
                    	});
                    }
                    
                    // Returns the view, the commands, a callback that wraps the latest criteria in
                    // new settings, and one disposable covering the sort subscription and the view
                    // model.
                    return (view,
                            commands,
                            () => new ManualFillsSettings(last_sorting_criterion),
                            Disposable.Create(
                                vm.rows_view.subscribe_sorting_criterion(col_id_for)
                                            .Subscribe(on_sorting_criterion_changed),
                                vm));
                },
				min_width: _window_min_width));


        /// <summary>
        /// A column without a cell key yields null, and Join never matches null keys, so such a
        /// column takes no saved sort.
        /// </summary>
        private static string? _col_id(DataGridColumn col) => DataGridEx.GetCellKey(col)?.ToString();

        private readonly struct ManualFillsConfig
        {
			public readonly bool modal_transactions;
			public readonly string? thread_id;

            private ManualFillsConfig(string? thread_id, bool modal_transactions)
            {
                this.thread_id = thread_id;
                this.modal_transactions = modal_transactions;
            }

            /// <summary>
            /// thread_id is the window type when multi-threaded manual fills windows are enabled,
            /// and null otherwise.
            /// </summary>
            public static ManualFillsConfig read() => new(Configuration.get<MultiThreadedWindows>().manual_fills ? window_type : null, Configuration.get<ManualFillsOptions>().modal_transactions);
        }
    }
}
