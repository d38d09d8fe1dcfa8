/*
 * Builds PNL shell windows, either on a show request from the bus or from a saved PNLSaveState,
 * and carries the migration rules for stored PNL settings. Both paths go through _create, which
 * wires a PNLView to a PNLVM and to a per-window settings manager, and keeps a column list
 * mirrored from the grid. get_save_state reads that list and the view model's state to persist the
 * window. Each migration rule returns true with new settings only when it changed something, and
 * returns null settings otherwise.
 */
using briribex.collections;
using briribex.settings;
using briribex.shell.pnl;
using briribex.spark;
using briribex.utils;
using briribex.view;
using pelvario;
using pelvario.spark;
using pelvario.ui.controls;
using static pelvario.ui.controls.DIYGrid;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using System.Windows;

using briribex.api;
using pelvario.config;
using pelvario.persist;
using briribex.config;
using pelvario.ui;
using pelvario.ui.settings;
using pelvario.ui.spark;
using pelvario.ui.utility;

namespace briribex.shell {
	class PNLWindowFactory : ShellWindowFactory<PNLSaveState> {
		private const string _window_type = "PNL";
		private const string _window_title = "PNL";

		private readonly IBus _bus;
		private readonly OrdersModel _orders_model;

		private readonly UserSettingsHub _settings_hub;

		private readonly PNLConfig _pnl_conf;

		/// <summary>
		/// Gives each window it creates an id via next_id(); it is built from the pnl entry of the
		/// MultiThreadedWindows configuration.
		/// </summary>
		private readonly IShellWindowThreadIDProvider _thread_id_provider;

		public PNLWindowFactory(IShellModule owner, IBus bus, UserSettingsHub settings_hub, OrdersModel orders_model)
			: base(owner, _window_type, 1) {
			_bus = bus;
			_orders_model = orders_model;
			_settings_hub = settings_hub;

			// Options are read from Configuration once, when the factory is constructed.
			_pnl_conf = new PNLConfig(Configuration.get<PNLOptions>());
			_thread_id_provider = ShellWindowThreadIDFactory.create(_window_type, Configuration.get<MultiThreadedWindows>().pnl);

			// Each PNLSettings posted under ShowPNLTag opens a new window through _show; the
			// subscription is stored in _dispose.
			_dispose = bus.subscribe<PNLSettings>(SparkTags.ShowPNLTag)
				.OnDispatcher()
				.Subscribe(_show);
		}

		/// <summary>
		/// The window is built synchronously, so the task is already completed when returned.
		/// </summary>
		public override Task<IShellWindow> load(PNLSaveState state) {
			return Task.FromResult((IShellWindow)_create(state.settings));
		}

		/// <summary>
		/// Only builds the window; showing it is requested by posting it back on the bus under
		/// ShowWindow.
		/// </summary>
		private void _show(PNLSettings settings) {
			_bus.post(SparkTags.ShowWindow, _create(settings));
		}

		private IShellWindow _create(PNLSettings settings) {
			// The manager is created from the incoming settings, and from here on the code uses
			// only its resolved current settings.
			var settings_manager = _settings_hub.create_pnl_settings_manager(settings);
			// A window opened from the menu has no settings of its own and shows the user's defaults.
			settings = settings_manager.current_settings();
			// Immutable copy of the grid's columns, kept in step by the CollectionChanged handler
			// below; get_save_state reads this copy instead of the grid.
			var cached_columns = ImmutableList<ColumnBase>.Empty;
			Action<SparkWindowView> on_parent_view_created_impl = null;

			return SparkWindow<PNLSaveState>.create(_window_type, "PNL", _bus, this, Icons.Accounting,
				_thread_id_provider.next_id(),
				() => {
					// The columns already in the grid are copied in before the handler is
					// attached, because they raise no Add event.
					var content = new PNLView();  cached_columns = cached_columns.AddRange(content._grid.Columns);
					content._grid.Columns.CollectionChanged += (s, e) => {
						switch (e.Action) {
						case NotifyCollectionChangedAction.Add:
							// A negative start index means the position is unknown, so the items
							// are appended. Example: cache [A,B,C] and X added at index 1 gives
							// [A,X,B,C].
							cached_columns = e.NewStartingIndex >= 0 ? cached_columns.InsertRange(e.NewStartingIndex, e.NewItems.OfType<ColumnBase>()) : cached_columns.AddRange(e.NewItems.OfType<ColumnBase>());
							break;
						case NotifyCollectionChangedAction.Remove:
							// Without an index, items are removed by value instead of by position.
							cached_columns = e.OldStartingIndex >= 0 ? cached_columns.RemoveRange(e.OldStartingIndex, e.OldItems.Count) : cached_columns.RemoveRange(e.OldItems.OfType<ColumnBase>());
							break;
						case NotifyCollectionChangedAction.Replace:
						case NotifyCollectionChangedAction.Move:
							// Replace and Move are both treated as removal at the old index
							// followed by insertion at the new one. Example: moving B from 1 to 2
							// in [A,B,C] gives [A,C] and then [A,C,B].
							cached_columns = e.OldStartingIndex >= 0 ? cached_columns.RemoveRange(e.OldStartingIndex, e.OldItems.Count) : cached_columns.RemoveRange(e.OldItems.OfType<ColumnBase>());
							cached_columns = e.NewStartingIndex >= 0 ? cached_columns.InsertRange(e.NewStartingIndex, e.NewItems.OfType<ColumnBase>()) : cached_columns.AddRange(e.NewItems.OfType<ColumnBase>());
							break;
						case NotifyCollectionChangedAction.Reset:
							// Reset carries no item lists, so the cache is rebuilt from the grid
							// as it is now.
							cached_columns = ImmutableList<ColumnBase>.Empty.AddRange(content._grid.Columns);
							break;
						}
					};
					var vm = new PNLVM(_bus, _orders_model, settings);
					content.DataContext = vm;
					// Loaded once from the initial settings; its state is written back by
					// get_save_state through create().
					var menu_display_vm = new SparkMenuDisplayVM();
					menu_display_vm.load_from(settings.menu_display);

					// Sort changes from the view model are shown on the grid's columns; any
					// exception from set_sort_directions is discarded.
					var vm_sorting_subscription = vm.sorting_hierarchy_changed.Subscribe(sh => {
						try {
							DIYGridSortHelper.set_sort_directions(sh, content._grid.Columns);
						} catch {
						}
					});

					// The reverse direction: sorting done in the view is passed to the view model,
					// keeping the first and third tuple items.
					var view_sorting_subscription = content.sorting_hierarchy_changed.Subscribe(sh => vm.sorting_hierarchy = sh.Select(s => (s.Item1, s.Item3)).ToList());

					// Every settings emission reloads the view model, applies per-column settings
					// to each PNLColumn, and then makes the grid's column set match the settings.
					var settings_subscription = settings_manager.subscribe_current().Subscribe(s => {
						vm.load_from(s);
						// ToDictionary throws on duplicate ids, so every id in each settings list
						// has to be distinct.
						var columns_settings = s.grid.columns.ToDictionary(c => c.id);
						var group_columns_settings = s.group_columns.ToDictionary(c => c.id);
						var group_appearance = s.group_cell_appearance.to_appearance();
						var header_columns_settings = s.header_columns.ToDictionary(c => c.id);
						var header_appearance = s.header_cell_appearance.to_appearance();
						foreach (var column in content._grid.Columns.OfType<PNLColumn>()) {
							if (columns_settings.TryGetValue(column.id, out var column_settings))
								column.load_from(column_settings);
							if (group_columns_settings.TryGetValue(column.id, out var group_settings))
								column.load_group_params(group_appearance.font_size, group_settings.font_weight_override ?? group_appearance.font_weight, group_settings.font_color_override ?? group_appearance.foreground, group_appearance.font_family);
							if (header_columns_settings.TryGetValue(column.id, out var header_settings))
								column.load_header_params(header_appearance.font_size, header_settings.font_weight_override ?? header_appearance.font_weight, header_settings.font_color_override ?? header_appearance.foreground, header_appearance.font_family);
						}
						// Ids are compared in lower case on both sides; the element-creation
						// delegate passed here only throws InvalidOperationException.
						CollectionHelper.sync_with_never_duplicate<ColumnBase, GridColumnSettings, string>(content._grid.Columns, s.grid.columns, cs => throw new InvalidOperationException(), c => c.id.ToLower(), cs => cs.id.ToLower());
					});

					// Collects the window's live state: columns from the cache, plus filters,
					// sorting, calculation type and other values from the view model.
					PNLSaveState get_save_state() {
						var grid_columns_settings = cached_columns.Select(c => c.create()).ToArray();
						var filters_states = vm.get_filters_states();
						var sorting_criterion = vm.sorting_hierarchy.Select(tup => new SortingCriteria(tup.Item1.ToString(), tup.Item2 == ListSortDirection.Ascending)).ToArray();
						var calculation_type = vm.calculation_type;
						var save_settings = settings_manager.instance_settings;
						// With no instance settings, a state identical to the defaults is saved as
						// use_defaults with null settings.
						if (save_settings == null) {
							var default_settings = settings_manager.default_settings;
							// compare to default without allocating instance-specific settings
							if (calculation_type == default_settings.calculation_type && sorting_criterion.SequenceEqual(default_settings.sorting_criterion) && grid_columns_settings.SequenceEqual(default_settings.grid.columns) && filters_states.safe_equals(default_settings.filters)) {
								return new PNLSaveState {
									use_defaults = true,
									settings = null
								};
							} else {
								// Otherwise the defaults are the base that the live state is laid
								// over.
								save_settings = default_settings;
							}
						}
						// Every field named here is replaced from the live state; all other fields
						// keep the base settings' values.
						save_settings = save_settings.@with(
							sorting_criterion: sorting_criterion,
							anchors: vm.anchors,
							filters: filters_states,
							grid: save_settings.grid.@with(
								columns: grid_columns_settings,
								background: vm.grid_background_color.rgb_color()
							),
							calculation_type: calculation_type,
							header_row_display: vm.header_row_display,
							menu_display: menu_display_vm.create()
						);
						return new PNLSaveState {
							use_defaults = false,
							settings = save_settings
						};
					}

					// Returns the view, its menu commands, the save-state function and one
					// disposable for the three subscriptions created above.
					return (visual: content, menu_items: (IEnumerable<SparkCommand>)new SparkCommand[] {
						SparkUICommand.create(string.Format("Collapse All"),() => vm.set_all_expanded(false)),
						SparkUICommand.create(string.Format("Expand All"), () => vm.set_all_expanded(true)),
						SparkUICommand.create(string.Format("Resume"), () => vm.is_paused = false),
						SparkUICommand.create(string.Format("Pause"), () => vm.is_paused = true),
						SparkUICommand.create_dialog("Settings...", () => {
							// Current window state is written to the instance settings before the
							// dialog opens; when it equals the defaults this sets them to null.
							settings_manager.instance_settings = get_save_state().settings;
							var dialog_vm = new ShellSettingsDialogVM<PNLSettings, PNLSettingsVM>(settings_manager, us => us.pnl, "pnl", s => new PNLSettingsVM(s), null, true);
							var dialog = new ShellSettingsDialog { DataContext = dialog_vm };
							// The dialog closes when its view model requests it.
							dialog_vm.RequestClose += (sender, e) => WindowUtilities.force_close(dialog);
							return (Window)dialog;
						})
					}, get_save_state: get_save_state, to_dispose: (IDisposable)new CompositeDisposable(vm_sorting_subscription, view_sorting_subscription, settings_subscription));
				},
				column_width: Double.NaN,
				max_column_width: Double.NaN,
				min_width: SystemParameters.HorizontalScrollBarButtonWidth + 8,
				min_height: 60,
				on_parent_view_created: new Action<SparkWindowView>(pview => {
					on_parent_view_created_impl?.Invoke(pview);
				})
			);
		}

		/// <summary>
		/// Copies the two option flags at construction time.
		/// </summary>
		readonly struct PNLConfig {
			public readonly bool enable_animations;
			public readonly bool show_pause_resume;

			public PNLConfig(PNLOptions options) {
				enable_animations = options.enable_animations;
				show_pause_resume = options.show_pause_resume;
			}
		}

		#region Migration rules
		/// <summary>
		/// Adds default animation triggers missing from the three trigger lists. The
		/// non-short-circuit | makes every list get checked even after an earlier one has changed.
		/// </summary>
		[Export(typeof(IPNLSettingsMigrationRule))] class AddMissingAnimationsMigrationRule : IPNLSettingsMigrationRule {
			public bool apply(PNLSettings settings, out PNLSettings new_settings) {
				if (settings != null) {
					if (
						_apply(ref settings, settings.animations, PNLSettings.default_animations, (s, anims) => s.@with(animations: anims))
						|
						_apply(ref settings, settings.group_header_animations, PNLSettings.default_group_header_animations, (s, anims) => s.@with(group_header_animations: anims))
						|
						_apply(ref settings, settings.header_row_animations, PNLSettings.default_header_row_animations, (s, anims) => s.@with(header_row_animations: anims))
					) {
						new_settings = settings;
						return true;
					}
				}
				new_settings = null;
				return false;
			}

			/// <summary>
			/// Stores the merged triggers through the supplied setter only when a change was made.
			/// </summary>
			static bool _apply(ref PNLSettings settings, IEnumerable<PNLAnimationTriggerData> actual_triggers, IEnumerable<PNLAnimationTriggerData> default_triggers, Func<PNLSettings, PNLAnimationTriggerData[], PNLSettings> set_triggers) {
				if (_apply(actual_triggers, default_triggers, out var result)) {
					settings = set_triggers(settings, result.ToArray());
					return true;
				}
				return false;
			}

			/// <summary>
			/// Matches triggers by expression. Duplicate expressions in either input make the
			/// dictionary builds throw.
			/// </summary>
			static bool _apply(IEnumerable<PNLAnimationTriggerData> actual_triggers, IEnumerable<PNLAnimationTriggerData> default_triggers, out IEnumerable<PNLAnimationTriggerData> result) {
				var default_triggers_dic = default_triggers.ToDictionary(t => t.expression);

				var actual_triggers_immdic = actual_triggers.ToImmutableDictionary(t => t.expression);
				var old_actual_triggers_immdic = actual_triggers_immdic;

				// Loops over the original immutable dictionary, so replacing entries in
				// actual_triggers_immdic does not affect the iteration.
				foreach (var kv in actual_triggers_immdic) {
					if (default_triggers_dic.TryGetValue(kv.Key, out var def)) {
						var actual_by_col = kv.Value.animations.ToDictionaryCrushed(a => a.column);
						var default_by_col = def.animations.ToDictionaryCrushed(a => a.column);

						actual_by_col.Difference(default_by_col, out var only_in_left, out var only_in_right, out var different_in_common);

						// Only only_in_right is used here.
						var added = only_in_right.ToList();
						if (added.Count > 0) {
							// The entries of only_in_right come before the existing animations.
							// Example: only_in_right [X] and actual [A,B] give [X,A,B].
							added.AddRange(actual_by_col);
							actual_triggers_immdic = actual_triggers_immdic.SetItem(kv.Key, kv.Value.@with(animations: added.Select(col_anim => col_anim.Value).ToArray()));
						}
					}
				}

				// Default triggers whose expression is absent are added whole.
				foreach (var kv in default_triggers_dic) {
					if (!actual_triggers_immdic.ContainsKey(kv.Key))
						actual_triggers_immdic = actual_triggers_immdic.Add(kv.Key, kv.Value);
				}

				// The immutable dictionary is a new instance only after SetItem or Add changed it.
				// Values come in dictionary order, so trigger order may differ from the input.
				if (!object.ReferenceEquals(actual_triggers_immdic, old_actual_triggers_immdic)) {
					result = actual_triggers_immdic.Values;
					return true;
				}

				result = null;
				return false;
			}
		}

		[Export(typeof(IPNLSettingsMigrationRule))]
		class AddMissingColumnsMigrationRule : IPNLSettingsMigrationRule {
			/// <summary>
			/// Adds default columns missing from the grid, group and header column lists. It relies
			/// on GridSettingsHelper to report whether anything was added.
			/// </summary>
			public bool apply(PNLSettings settings, out PNLSettings new_settings) {
				if (settings != null) {
					var default_settings = PNLSettings.Default;

					if (
						_apply(ref settings, settings.grid.columns, default_settings.grid.columns, (s, cols) => s.@with(grid: s.grid.@with(columns: cols)))
						|
						_apply(ref settings, settings.group_columns, default_settings.group_columns, (s, cols) => s.@with(group_columns: cols))
						|
						_apply(ref settings, settings.header_columns, default_settings.header_columns, (s, cols) => s.@with(header_columns: cols))
					) {
						new_settings = settings;
						return true;
					}
				}
				new_settings = null;
				return false;
			}

			static bool _apply(ref PNLSettings settings, IEnumerable<GridColumnSettings> actual_columns, IEnumerable<GridColumnSettings> default_columns, Func<PNLSettings, IEnumerable<GridColumnSettings>, PNLSettings> set_columns) {
				if (GridSettingsHelper.add_missing_columns(actual_columns, default_columns, out var result)) {
					// Replaces a list only when the helper reports added columns.
					settings = set_columns(settings, result);
					return true;
				}
				return false;
			}
		}

		[Export(typeof(IPNLSettingsMigrationRule))]
		class RemoveColumnsMigrationRule : IPNLSettingsMigrationRule {
			public bool apply(PNLSettings settings, out PNLSettings new_settings) {
				if (settings != null) {
					if (
						_apply(ref settings, settings.grid.columns, (s, cols) => s.@with(grid: s.grid.@with(columns: cols)))
						|
						_apply(ref settings, settings.group_columns, (s, cols) => s.@with(group_columns: cols))
						|
						_apply(ref settings, settings.header_columns, (s, cols) => s.@with(header_columns: cols))
					) {
						new_settings = settings;
						return true;
					}
				}
				new_settings = null;
				return false;
			}

			bool _apply(ref PNLSettings settings, IEnumerable<GridColumnSettings> columns, Func<PNLSettings, IEnumerable<GridColumnSettings>, PNLSettings> set_columns) {
				if (_apply(columns, out var result)) {
					settings = set_columns(settings, result);
					return true;
				}
				return false;
			}

			/// <summary>
			/// Drops column settings whose id is not a PNLView.Columns name, ignoring case.
			/// Enum.TryParse also accepts numeric strings, so an id such as "3" is kept.
			/// </summary>
			bool _apply(IEnumerable<GridColumnSettings> columns, out IEnumerable<GridColumnSettings> result) {
				var columns_list = columns.ToList();
				var count = columns_list.Count;
				columns_list.RemoveAll(c => !Enum.TryParse<PNLView.Columns>(c.id, ignoreCase: true, out var _));
				// A smaller count is the only sign of change; an unchanged list yields null and
				// false.
				if (columns_list.Count < count) {
					result = columns_list;
					return true;
				}

				result = null;
				return false;
			}
		}

		[Export(typeof(IPNLSettingsMigrationRule))]
		class RemoveColumnAnimationsMigrationRule : IPNLSettingsMigrationRule {
			public bool apply(PNLSettings settings, out PNLSettings new_settings) {
				if (settings != null) {
					if (
						_apply(ref settings, settings.animations, (s, t) => s.@with(animations: t))
						|
						_apply(ref settings, settings.group_header_animations, (s, t) => s.@with(group_header_animations: t))
						|
						_apply(ref settings, settings.header_row_animations, (s, t) => s.@with(header_row_animations: t))
					) {
						new_settings = settings;
						return true;
					}
				}
				new_settings = null;
				return false;
			}

			bool _apply(ref PNLSettings settings, IEnumerable<PNLAnimationTriggerData> triggers, Func<PNLSettings, IEnumerable<PNLAnimationTriggerData>, PNLSettings> set_triggers) {
				if (_apply(triggers, out var result)) {
					settings = set_triggers(settings, result);
					return true;
				}
				return false;
			}

			bool _apply(IEnumerable<PNLAnimationTriggerData> triggers, out IEnumerable<PNLAnimationTriggerData> result) {
				// Triggers are keyed by expression; a duplicate expression throws, and the result
				// comes out in dictionary order.
				var cols_list = triggers.ToImmutableDictionary(t => t.expression);
				var old_list = cols_list;

				// The foreach captures the original Values, so reassigning cols_list inside the
				// loop leaves the iteration unchanged.
				foreach(var trigg in cols_list.Values) {
					var list = trigg.animations.ToList();
					var count = list.Count;
					// Keeps only animations whose column is a defined PNLView.Columns value.
					list.RemoveAll(a => !Enum.IsDefined(typeof(PNLView.Columns), a.column));
					if (list.Count < count)
						cols_list = cols_list.SetItem(trigg.expression, trigg.@with(animations: list.ToArray()));
				}

				if (!object.ReferenceEquals(cols_list, old_list)) {
					result = cols_list.Values;
					return true;
				}

				result = null;
				return false;
			}
		}

		[Export(typeof(IPNLSettingsMigrationRule))]
		class EnableGridBackgroundColorMigrationRule : IPNLSettingsMigrationRule {
			public bool apply(PNLSettings settings, out PNLSettings new_settings) {
				// Forces enable_background_color on; settings that already have it on return
				// false, so applying the rule again changes nothing.
				if (settings != null && !settings.grid.enable_background_color) {
					new_settings = settings.@with(grid: settings.grid.@with(enable_background_color: true));
					return true;
				}
				new_settings = null;
				return false;
			}
		}
		#endregion
	}
}
