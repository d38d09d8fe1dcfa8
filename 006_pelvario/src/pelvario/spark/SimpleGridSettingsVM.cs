/*
 * View models for editing grid settings in a dialog. SimpleGridSettingsVM mirrors a GridSettings
 * value as bindable properties: load_from fills them, and create builds a new GridSettings from
 * them. Every property change of the model, its three color pickers and its notifying columns goes
 * to one DeferrableActionWrapper, which raises result_changed. SimpleColumnVM does the same for
 * each column, and feature flags can lock its overrides. ShellSettingsDialogVM holds an instance
 * and a default view model and wires the dialog buttons, import, export and factory reset to a
 * settings manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using briribex.utils;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Media;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.settings;
using pelvario.ui.shell;
using pelvario.ui.utility;
using pelvario.ui.utility.text;
using pelvario.persist;
using briribex.collections;
using briribex.shell;
using pelvario.utils;
using briribex.proto;

namespace pelvario.spark {
/// <summary>
/// Compares by value: two instances are equal when their grids match through the EqualityComparer
/// helpers and their animation data sequences match element by element.
/// </summary>
internal class GridSettingsWithNotifications<TRowData, TPredicateData> : IEquatable<GridSettingsWithNotifications<TRowData, TPredicateData>> {
	public readonly GridSettings grid;
	public readonly IEnumerable<IPredicateAnimationsData<TRowData, TPredicateData>> predicate_animations_data;

	public GridSettingsWithNotifications(GridSettings grid, IEnumerable<IPredicateAnimationsData<TRowData, TPredicateData>> predicate_animations_data) {
		this.grid = grid;
		this.predicate_animations_data = predicate_animations_data;
	}

	public bool Equals(GridSettingsWithNotifications<TRowData, TPredicateData> other) {
		// A null other, or an object of another type passed through the object overload, compares
		// unequal.
		return other != null &&
			EqualityComparer.null_check_equals<GridSettings>(grid, other.grid) &&
			EqualityComparer.safe_sequence_equals<IPredicateAnimationsData<TRowData, TPredicateData>>(predicate_animations_data, other.predicate_animations_data);
	}

	public override bool Equals(object obj) => Equals(obj as GridSettingsWithNotifications<TRowData, TPredicateData>);

	/// <summary>
	/// Combines the grid hash and the aggregated sequence hash, so instances that Equals accepts
	/// hash alike.
	/// </summary>
	public override int GetHashCode() => EqualityComparer.aggregate_hash(new int[] {
			EqualityComparer.safe_get_hash_code<GridSettings>(grid),
			EqualityComparer.safe_aggregate_hash<IPredicateAnimationsData<TRowData, TPredicateData>>(predicate_animations_data)
		});
}

internal class SimpleGridSettingsVM : DisposableViewModelBase, IValueFactory<GridSettings>, IWindowSettingsVM<GridSettings>, ITemplateSelectorKey {
//--------------------------------------------------------------------------
	#region Properties
//--------------------------------------------------------------------------

	public ObservableCollection<ISimpleColumnVM> columns { get; }

	/// <summary>
	/// load_from re-selects the column that has the same id after the columns are replaced, so this
	/// selection survives a reload when possible.
	/// </summary>
	public ISimpleColumnVM current_column {
		get { return _current_column.Value; }
		set { _current_column.set(value); }
	}

	/// <summary>
	/// A derived value with no setter; the backing at construction recomputes it from font_family
	/// and font_size.
	/// </summary>
	public string font_display_name {
		get { return _font_display_name.Value; }
	}

	public FontFamily font_family {
		get { return _font_family.Value; }
		set { _font_family.set(value); }
	}
	
	public FontWeight font_weight {
		get { return _font_weight.Value; }
		set { _font_weight.set(value); }
	}

	public ColorPickerPopupVM font_color { get; } = new ColorPickerPopupVM();

	public ColorPickerPopupVM selection_highlight { get; } = new ColorPickerPopupVM {
		bind_opacity_to_alpha = true
	};

	public ColorPickerPopupVM background_color { get; } = new ColorPickerPopupVM {
		bind_opacity_to_alpha = true
	};

	/// <summary>
	/// Returns the same picker instance as background_color, so bindings through either name edit
	/// one color.
	/// </summary>
	public ColorPickerPopupVM background {
		get { return background_color; }
	}

	/// <summary>
	/// Read-only here and set only by load_from; create uses it to decide whether the picker color
	/// replaces the fixed default background.
	/// </summary>
	public bool show_background_color {
		get { return _show_background_color.Value; }
	}

	public double font_size {
		get { return _font_size.Value; }
		set { _font_size.set(value); }
	}

	public bool enable_sound_triggers {
		// Sound triggers are always reported as disabled.
		get { return false; }
	}

	public bool show_predicate_animations {
		get { return _show_predicate_animations.Value; }
		set { _show_predicate_animations.set(value); }
	}

	public bool show_cell_predicate_animations {
		get { return _show_cell_predicate_animations.Value; }
		set { _show_cell_predicate_animations.set(value); }
	}

	public IReadOnlyList<DialogSkirtItem> dialog_skirt_items {
		// Builds a new array and new commands on each read. OK raises committed and then
		// RequestClose, Cancel only asks to close, and Apply only raises committed.
		get {
			return new DialogSkirtItem[] {
				new DialogSkirtItem("OK", new DelegateCommand(() => {
					committed?.Invoke();
					RequestClose?.Invoke(this, new EventArgs());
				}), null) {
					is_default = true
				},
				new DialogSkirtItem("Cancel", new DelegateCommand(() => RequestClose?.Invoke(this, new EventArgs())), null) {
					is_cancel = true
				},
				new DialogSkirtItem("Apply", new DelegateCommand(() => committed?.Invoke()), null)
			};
		}
	}

	public string key {
		// Constant key for template selection, the same for every instance.
		get { return "SimpleGrid"; }
	}

//--------------------------------------------------------------------------
	#endregion
//--------------------------------------------------------------------------

	public event EventHandler RequestClose;
	/// <summary>
	/// Raised by the OK and Apply buttons of dialog_skirt_items.
	/// </summary>
	public event Action committed;
	/// <summary>
	/// Raised through _update after any watched property changes.
	/// </summary>
	public event Action result_changed;

	private readonly Property<ISimpleColumnVM> _current_column;
	private readonly Property<FontFamily> _font_family;
	private readonly Property<FontWeight> _font_weight;
	private readonly Property<string> _font_display_name;
	private readonly Property<double> _font_size;
	private readonly Property<bool> _show_predicate_animations;
	private readonly Property<bool> _show_cell_predicate_animations;
	private readonly Property<bool> _show_background_color;
	/// <summary>
	/// Wraps the result_changed call. load_from runs all of its sets inside one defer_execution
	/// scope on this wrapper.
	/// </summary>
	private readonly DeferrableActionWrapper _update;
	/// <summary>
	/// Looked up by column id, but only by _default_column_factory, so a caller-supplied factory
	/// bypasses these flags.
	/// </summary>
	private readonly IReadOnlyDictionary<string, GridColumnSettingsFeatureFlags> _column_flags;
	private readonly Func<GridColumnSettings, ISimpleColumnVM> _column_factory;

	/// <summary>
	/// Both arguments are optional. A null flag map becomes an empty dictionary, so every lookup
	/// misses and columns keep full override rights; a null factory falls back to
	/// _default_column_factory.
	/// </summary>
	public SimpleGridSettingsVM(IReadOnlyDictionary<string, GridColumnSettingsFeatureFlags> column_flags = null, Func<GridColumnSettings, ISimpleColumnVM> column_factory = null) {
		columns = new ObservableCollection<ISimpleColumnVM>();
		this._column_flags = column_flags ?? new Dictionary<string, GridColumnSettingsFeatureFlags>();
		this._column_factory = column_factory ?? new Func<GridColumnSettings, ISimpleColumnVM>(_default_column_factory);

		// Starting values until load_from runs: standard font family, size 11, normal weight.
		_font_family = backing("font_family", TextUtils.StandardFontFamily);
		_font_size = backing("font_size", 11d);
		_font_weight = backing("font_weight", FontWeights.Normal);

		// The trailing names list the properties whose change recomputes the display name.
		_font_display_name = backing("font_display_name", () => TextUtils.display_name(font_family, font_size), "font_family", "font_size");

		_show_predicate_animations = backing("show_predicate_animations", true);
		_show_cell_predicate_animations = backing("show_cell_predicate_animations", true);
		_show_background_color = backing("show_background_color", false);

		// No column is selected until load_from picks one.
		_current_column = backing("current_column", default(ISimpleColumnVM));

		_update = new DeferrableActionWrapper(() => result_changed?.Invoke());

		// Subscribes to the model itself and to its pickers, so font, size, animation and color
		// edits all reach _update.
		foreach(var l in _observable_components)
			l.PropertyChanged += _handle_prop_change;

		// Column hooks attach a handler to each column that implements INotifyPropertyChanged and
		// return a disposable that detaches it. Other columns get an empty disposable and never
		// trigger updates.
		_dispose = new CompositeDisposable(
			ObservableAutoWrapper.connect_item_hooks(columns, c => {
				if(c is INotifyPropertyChanged npc) {
					npc.PropertyChanged += _handle_prop_change;
					return Disposable.Create(() => npc.PropertyChanged -= _handle_prop_change);
				} else {
					return Disposable.empty;
				}
			}, false)
		) {
			// gotta be last since things are unregistering
			() => {
				// Runs when the composite is disposed and removes the same handlers the
				// constructor loop added.
				foreach(var l in _observable_components)
					l.PropertyChanged -= _handle_prop_change;
			}
		};
	}

	/// <summary>
	/// Re-evaluated on each enumeration. It yields the same instances each time because the pickers
	/// are get-only properties created once, so the constructor and disposal loops touch identical
	/// objects.
	/// </summary>
	private IEnumerable<INotifyPropertyChanged> _observable_components {
		get {
			yield return font_color;
			yield return selection_highlight;
			yield return background_color;
			yield return this;
		}
	}

	/// <summary>
	/// Builds a fresh GridSettings from current state. Columns are built by their own create,
	/// sorting_criterion is left null, and background and enable_background_color start from fixed
	/// defaults.
	/// </summary>
	public GridSettings create() {
		var ret = new GridSettings(
			font_family: TextUtils.name(font_family),
			font_size: font_size,
			font_weight: font_weight,
			font_color: WPFExtensions.rgb_color(font_color.color),
			selection_highlight: selection_highlight.to_proto(),
			columns: columns.Select(c => c.create()),
			sorting_criterion: null,
			background: 0xffffff,
			enable_background_color: false
		);

		// Only when show_background_color is true is the background replaced, with the RGB of the
		// picker color.
		if (show_background_color) {
			ret = ret.with(
				background: WPFExtensions.rgb_color(background_color.color)
			);
		}

		return ret;
	}

	/// <summary>
	/// A null value leaves all state as it was.
	/// </summary>
	public void load_from(GridSettings value) {
		if(value == null)
			return;

		using(_update.defer_execution()) {
			_font_family.set(new FontFamily(value.font_family));
			_font_weight.set(value.font_weight);
			font_color.load_from(WPFExtensions.rgb_solid_brush(value.font_color));
			selection_highlight.color = value.selection_highlight.color;
			_show_background_color.set(value.enable_background_color);
			// When the loaded settings have the background disabled, the picker keeps whatever
			// color it held before.
			if(value.enable_background_color)
				background_color.color = value.background;
			_font_size.set(value.font_size);

			// The id is read before SetItems replaces the columns, since current_column still
			// points at an old column view model.
			var curr_col_id = current_column?.id;
			// Each column setting goes through _column_factory. Replacing the items also runs the
			// column hooks set up in the constructor.
			columns.SetItems(value.columns.Select(_column_factory));
			// Example: if column "a" was selected and the new list contains an "a", that new
			// column is selected. Otherwise the first column is chosen, and an empty list leaves
			// the selection null.
			if(!(curr_col_id != null && columns.TryGetFirst(c => c.id == curr_col_id, out var col)))
				col = columns.FirstOrDefault();
			_current_column.set(col);
		}
	}

	/// <summary>
	/// Flags are applied after load_from, so they can clear overrides that the settings carried and
	/// overwrite the header with the id.
	/// </summary>
	private ISimpleColumnVM _default_column_factory(GridColumnSettings col_settings) {
		var col_vm = new SimpleColumnVM(this);

		col_vm.load_from(col_settings);
		if(_column_flags.TryGetValue(col_vm.id, out var flags))
			col_vm.apply_flags(flags);

		return col_vm;
	}

	/// <summary>
	/// The dialog interface maps onto load_from and create.
	/// </summary>
	void IWindowSettingsVM<GridSettings>.load(GridSettings value) => load_from(value);
	GridSettings IWindowSettingsVM<GridSettings>.get_result() => create();

	/// <summary>
	/// Every watched change, whatever its sender or property, goes to the same deferrable update.
	/// </summary>
	private void _handle_prop_change(object sender, PropertyChangedEventArgs e) {
		_update.execute();
	}

	/// <summary>
	/// Keeps the GridColumnSettings it last loaded, and create applies edits onto it with "with".
	/// Fields not edited here carry over, and create relies on load_from having set _settings
	/// first.
	/// </summary>
	public class SimpleColumnVM : ViewModelBase, ISimpleColumnVM, IValueFactory<GridColumnSettings> {
		public readonly SimpleGridSettingsVM owner;

		private string _id = string.Empty;
		private string _display_name = string.Empty;
		/// <summary>
		/// Starting width before load_from overwrites it.
		/// </summary>
		private double _width = 70d;
		private HorizontalAlignment _horizontal_alignment;
		private bool _is_visible;
		/// <summary>
		/// Every can_override flag starts true, and only apply_flags lowers it.
		/// </summary>
		private bool _can_override_display_name = true;
		private bool _can_override_font_color = true;
		private bool _is_font_color_overridden = false;
		private bool _can_override_font_weight = true;
		private bool _is_font_weight_overridden = false;
		private bool _can_override_background_color = true;
		private bool _is_background_color_overridden = false;
		private FontWeight _font_weight_override;
		private GridColumnSettings _settings;

		public ColorPickerPopupVM font_color_override { get; } = new ColorPickerPopupVM();
		public ColorPickerPopupVM background_color_override { get; } = new ColorPickerPopupVM();

		public SimpleColumnVM(SimpleGridSettingsVM owner) {
			this.owner = owner;
		}

		public string id {
			get { return _id; }
			// The setter is private, so only load_from changes the id.
			private set { Set(ref _id, value); }
		}

		public double width {
			get { return _width; }
			set { Set(ref _width, value); }
		}

		public HorizontalAlignment horizontal_alignment {
			get { return _horizontal_alignment; }
			set { Set(ref _horizontal_alignment, value); }
		}

		public bool is_visible {
			get { return _is_visible; }
			set { Set(ref _is_visible, value); }
		}

		public bool can_override_display_name {
			get { return _can_override_display_name; }
			private set { Set(ref _can_override_display_name, value); }
		}

		public string display_name {
			get { return _display_name; }
			set { Set(ref _display_name, value); }
		}

		public bool can_override_font_color {
			get { return _can_override_font_color; }
			private set { Set(ref _can_override_font_color, value); }
		}

		public bool is_font_color_overridden {
			get { return _is_font_color_overridden; }
			set { Set(ref _is_font_color_overridden, value); }
		}

		public bool can_override_font_weight {
			get { return _can_override_font_weight; }
			private set { Set(ref _can_override_font_weight, value); }
		}

		public bool is_font_weight_overridden {
			get { return _is_font_weight_overridden; }
			set { Set(ref _is_font_weight_overridden, value); }
		}

		public FontWeight font_weight_override {
			get { return _font_weight_override; }
			set { Set(ref _font_weight_override, value); }
		}

		public bool can_override_background_color {
			get { return _can_override_background_color; }
			private set { Set(ref _can_override_background_color, value); }
		}

		public bool is_background_color_overridden {
			get { return _is_background_color_overridden; }
			set { Set(ref _is_background_color_overridden, value); }
		}

		/// <summary>
		/// Each override yields one of three values. When it can't be overridden the result is a
		/// null nullable. When it can be but isn't overridden the result is a present default
		/// struct. Otherwise the result holds the current value. display_name becomes null when the
		/// header is locked.
		/// </summary>
		public GridColumnSettings create() {
			return _settings.with(
				display_name: can_override_display_name ? display_name : null,
				is_visible: is_visible,
				font_weight_override: can_override_font_weight
					? is_font_weight_overridden ? new NullableFontWeightProto(font_weight_override) : default(NullableFontWeightProto)
					: default(NullableFontWeightProto?),
				font_color_override: can_override_font_color
					? is_font_color_overridden ? new NullableColorProto(font_color_override.color) : default(NullableColorProto)
					: default(NullableColorProto?),
				width: width,
				horizontal_alignment: horizontal_alignment,
				background_color_override: can_override_background_color
					? is_background_color_overridden ? new NullableColorProto(background_color_override.color) : default(NullableColorProto)
					: default(NullableColorProto?)
			);
		}

		public void load_from(GridColumnSettings value) {
			// Stored first because create later builds on this object.
			_settings = value;

			id = value.id;
			display_name = value.display_name;
			width = value.width;
			horizontal_alignment = value.horizontal_alignment;
			is_visible = value.is_visible;
			// Override switches follow HasValue. A missing override leaves its picker's previous
			// color untouched.
			is_font_color_overridden = value.font_color_override.HasValue;
			if(is_font_color_overridden)
				font_color_override.load_from(new SolidColorBrush(_settings.font_color_override.Value));
			is_font_weight_overridden = value.font_weight_override.HasValue;
			if(is_font_weight_overridden)
				_font_weight_override = _settings.font_weight_override.Value;
			is_background_color_overridden = _settings.background_color_override.HasValue;
			if(is_background_color_overridden)
				background_color_override.load_from(new SolidColorBrush(_settings.background_color_override.Value));
		}

		/// <summary>
		/// Each flag bit clears the matching right. The &amp;= lines can turn an active override
		/// off but never turn one on. Example: ImmutableFontColor alone sets
		/// can_override_font_color and is_font_color_overridden to false and leaves the other
		/// rights untouched.
		/// </summary>
		public void apply_flags(GridColumnSettingsFeatureFlags flags) {
			can_override_display_name = (flags & GridColumnSettingsFeatureFlags.ImmutableHeader) == 0;
			
			// A locked header shows the id instead of any stored display name.
			if(!can_override_display_name)
				display_name = id;

			can_override_font_color = (flags & GridColumnSettingsFeatureFlags.ImmutableFontColor) == 0;
			is_font_color_overridden &= can_override_font_color;

			can_override_font_weight = (flags & GridColumnSettingsFeatureFlags.ImmutableFontWeight) == 0;
			is_font_weight_overridden &= can_override_font_weight;

			can_override_background_color = (flags & GridColumnSettingsFeatureFlags.ImmutableBackgroundColor) == 0;
			is_background_color_overridden &= can_override_background_color;
		}

		/// <summary>
		/// Example: display_name "Price" with id "px" gives "Price (px)".
		/// </summary>
		public override string ToString() => $"{display_name} ({id})";
	}
}

/// <summary>
/// Edits a single system sound. create always writes system_sound.
/// </summary>
internal class SoundNotificationVM : DisposableViewModelBase {
	public SoundNotification.SystemSound system_sound {
		get { return _system_sound; }
		set { Set(ref _system_sound, value); }
	}

	public IReadOnlyList<SoundNotification.SystemSound> system_sound_options {
		// Rebuilt from the enum values on each read.
		get { return EnumHelper.get_values<SoundNotification.SystemSound>(); }
	}

	private SoundNotification.SystemSound _system_sound;

	public SoundNotificationVM() {
	}

	public SoundNotification create() => new SoundNotification {
		system_sound = system_sound
	};

	public void load_from(SoundNotification value) {
		// Only the System case changes the selection. None and any other case keep the current
		// sound.
		switch(value.sound_type_case) {
			case SoundNotification.SoundTypeOneofCase.None:
				break;
			case SoundNotification.SoundTypeOneofCase.System:
				system_sound = value.system_sound.Value;
				break;
			default:
				break;
		}
	}
}

internal class TradeSoundsVM : DisposableViewModelBase {
	public TradeSoundsVM() {
	}
}

/// <summary>
/// Holds view models for instance and default settings of type T. It wires import, export, factory
/// reset and the Apply, OK, Cancel and Save As Defaults buttons so they write the instance view
/// model's result through the settings manager.
/// </summary>
internal class ShellSettingsDialogVM<T, TVM> : ViewModelBase, IRequestViewClose, IDisposable, IWillLetYouKnowWhenIDispose where T : class, IEquatable<T> where TVM : IWindowSettingsVM<T>{
//--------------------------------------------------------------------------
	#region Properties
//--------------------------------------------------------------------------

	public string title {
		get { return _title; }
		set { Set(ref _title, value); }
	}

	public TVM instance_vm { get; }
	public TVM default_vm { get; }

	public IReadOnlyCollection<IMenuItemVM> action_menu_items { get; }

	public IEnumerable<DialogSkirtItem> left_skirt_items {
		get { return _left_skirt_items.Value; }
	}

	public IEnumerable<DialogSkirtItem> right_skirt_items {
		get {
			yield return _apply_item;
			yield return _ok_item;
			yield return _cancel_item;
		}
	}

	/// <summary>
	/// Starts true when the manager has no instance settings. _update_save reads it to choose which
	/// settings it writes.
	/// </summary>
	public bool use_default {
		get { return _use_default.Value; }
		set { _use_default.Value = value; }
	}

//--------------------------------------------------------------------------
	#endregion
//--------------------------------------------------------------------------

	public event EventHandler RequestClose;

	private readonly Property<bool> _use_default;
	/// <summary>
	/// Filled with whichever of the two view models are disposable, and released in Dispose.
	/// </summary>
	private readonly List<IDisposable> _resources = new List<IDisposable>(2);
	private readonly DialogSkirtItem _ok_item;
	private readonly DialogSkirtItem _apply_item;
	private readonly DialogSkirtItem _cancel_item;
	private readonly DialogSkirtItem _apply_to_defaults_item;
	private readonly DelegateProperty<IEnumerable<DialogSkirtItem>> _left_skirt_items;
	private string _title;

	/// <summary>
	/// A null merge_with_current becomes the identity, so results are saved unchanged.
	/// </summary>
	public ShellSettingsDialogVM(
		pelvario.persist.IWindowSettingsManager<T> settings_manager,
		Func<UserSettings, T> get_factory_settings,
		string settings_file_ext,
		Func<T, TVM> vm_factory,
		Func<T, T> merge_with_current = default(Func<T, T>),
		bool show_save_as_defaults = true
	) {
		if(merge_with_current == null)
			merge_with_current = s => s;

		_use_default = backing(
			"use_default",
			settings_manager.instance_settings == null
		);

		// default_vm is built from the default settings and instance_vm from current_settings();
		// every command here reads or loads only instance_vm.
		default_vm = vm_factory(settings_manager.default_settings);
		instance_vm = vm_factory(settings_manager.current_settings());

		// Example: extension "grid" gives the display text "grid settings files" and filters on
		// "grid".
		var file_formats = (display: $"{settings_file_ext} settings files", extensions: new[] { settings_file_ext });

		// Import loads the file straight into instance_vm, and export writes instance_vm's current
		// result.
		var import_command = FileDialogCommand.import_proto<T>(
			proto => instance_vm.load(proto),
			null,
			settings_file_ext,
			null,
			null,
			file_formats
		);
		var export_command = FileDialogCommand.export_proto<T>(
			get_proto: () => instance_vm.get_result(),
			can_execute: null,
			error_msg_title: null,
			initial_dir: null,
			file_formats
		);

		// Load Factory Defaults only loads values into instance_vm. Nothing reaches the manager
		// until Apply, OK or Save As Defaults.
		action_menu_items = new IMenuItemVM[] {
			new MenuItemVM(
				name: "Load Settings File ...",
				command: import_command,
				icon: Icons.Import,
				group: "i"
			),
			new MenuItemVM(
				name: "Save Settings File ...",
				command: export_command,
				icon: Icons.Export,
				group: "e"
			),
			new MenuItemVM(
				name: "Load Factory Defaults",
				command: new DelegateCommand(() => instance_vm.load(get_factory_settings(UserSettings.factory_defaults))),
				icon: Icons.Factory,
				group: null
			)
		};

		// Evaluates _get_left_skirt_items through a delegate.
		_left_skirt_items = backing(
			"left_skirt_items",
			new Func<IEnumerable<DialogSkirtItem>>(_get_left_skirt_items)
		);

		_apply_item = new DialogSkirtItem(
			header: "Apply",
			command: new DelegateCommand(() => {
				// Setting use_default to false before saving makes _update_save store the result
				// as instance settings.
				use_default = false;
				_update_save(merge_with_current(instance_vm.get_result()));
			}),
			input_gesture_text: null
		);
		_ok_item = new DialogSkirtItem(
			header: "OK",
			command: new DelegateCommand(() => {
				use_default = false;
				_update_save(merge_with_current(instance_vm.get_result()));
				// Closes only after saving, so the saved settings reflect the edits.
				_do_close();
			}),
			input_gesture_text: null
		) {
			is_default = true
		};
		_cancel_item = new DialogSkirtItem(
			header: "Cancel",
			command: new DelegateCommand(_do_close),
			input_gesture_text: null
		) {
			is_cancel = true
		};
		_apply_to_defaults_item = new DialogSkirtItem(
			header: "Save As Defaults",
			command: new DelegateCommand(() => {
				// With use_default true, _update_save clears the instance settings and stores the
				// result as defaults.
				use_default = true;
				var merged_settings = merge_with_current(instance_vm.get_result());
				_update_save(merged_settings);
				_do_close();
			}),
			input_gesture_text: "Reset"
		);

		if(instance_vm is IDisposable disp) _resources.Add(disp);
		if(default_vm is IDisposable def) _resources.Add(def);

		// Captures settings_manager, and reads use_default at call time.
		void _update_save(T settings) {
			if(!use_default) {
				settings_manager.instance_settings = settings;
				return;
			}

			settings_manager.instance_settings = default(T);
			// Defaults are written only when they differ from the stored ones. The save call's
			// result is passed to ignore() rather than awaited.
			if(!settings.safe_equals(settings_manager.default_settings)) {
				settings_manager.save_default_settings(settings).ignore();
			}
		}

		void _do_close() => RequestClose?.Invoke(this, new EventArgs());

		// With show_save_as_defaults false the left side has no buttons.
		IEnumerable<DialogSkirtItem> _get_left_skirt_items() {
			if(show_save_as_defaults)
				yield return _apply_to_defaults_item;
		}
	}

	public event Action<bool> OnDisposed;
	public void Dispose() {
		// Disposes the held view models before raising OnDisposed with true.
		Disposable.dispose(_resources);
		OnDisposed?.Invoke(true);
	}
}

internal static class WindowSettingsManagerDialogExtensions {
	/// <summary>The grid settings dialog over this manager (factory defaults: the fills grid).</summary>
	public static System.Windows.Window create_edit_window(this pelvario.persist.IWindowSettingsManager<pelvario.ui.settings.GridSettings> manager)
	{
		// Each settings value gets a new SimpleGridSettingsVM loaded from it, and "grid" is the
		// import and export extension.
		var vm = new pelvario.spark.ShellSettingsDialogVM<pelvario.ui.settings.GridSettings, pelvario.spark.SimpleGridSettingsVM>(
			manager, us => us.fills_grid, "grid", s => { var v = new pelvario.spark.SimpleGridSettingsVM(); v.load_from(s); return v; });
		var dialog = new pelvario.ui.spark.ShellSettingsDialog { DataContext = vm };
		// The view model's close request force-closes this window.
		vm.RequestClose += (s, e) => pelvario.ui.utility.WindowUtilities.force_close(dialog);
		return dialog;
	}
}
}
