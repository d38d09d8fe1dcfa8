/*
 * Edits one PNL grid column: its layout fields, three appearance override sets for ordinary, group
 * and header cells, and a list of rule columns that each carry the same three sets for one rule
 * text. load_from fills all of these from GridColumnSettings and from animation dictionaries keyed
 * by rule text. create and get_triggers write the column settings and the per-rule animations back
 * out. The weight and font color members are forwarded to default_column_vm.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

using briribex.collections;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.settings;
using pelvario.ui.shell;

namespace briribex.shell.pnl {
	class PNLColumnVM : ViewModelBase, ISimpleColumnVM, IValueFactory<GridColumnSettings> {
		SimpleGridSettingsVM _owner;
		PNLView.Columns _pnl_id;
		public PNLCellAppearanceOverrideVM default_column_vm { get; } = new PNLCellAppearanceOverrideVM();
		public PNLCellAppearanceOverrideVM group_column_vm { get; } = new PNLCellAppearanceOverrideVM();
		public PNLCellAppearanceOverrideVM header_column_vm { get; } = new PNLCellAppearanceOverrideVM();

		public PNLColumnVM(SimpleGridSettingsVM owner, PNLView.Columns id) {
			(_owner, _pnl_id) = (owner, id);
			// Only the two flag names are relayed. They match this class's forwarding properties,
			// so re-raising them refreshes bindings on PNLColumnVM when default_column_vm changes.
			default_column_vm.PropertyChanged += (sender, e) => {
				switch (e.PropertyName) {
				case nameof(PNLCellAppearanceOverrideVM.is_font_weight_overridden):
				case nameof(PNLCellAppearanceOverrideVM.is_font_color_overridden):
					RaisePropertyChanged(e.PropertyName);
					break;
				}
			};
		}

		object _selected_item;
		public object selected_item {
			get => _selected_item;
			// Assigning null keeps the current selection, so this setter can change the selected
			// item but never clear it.
			set => Set(ref _selected_item, value ?? _selected_item);
		}

		public string id {
			get => _pnl_id.ToString();
			// The id is fixed by the PNLView.Columns key; assigning it only asserts that the value
			// matches the key's name and stores nothing.
			set => Log.assert(value == _pnl_id.ToString());
		}

		string _display_name;
		public string display_name {
			get => _display_name;
			set { Set(ref _display_name, value); }
		}
		double _width;
		public double width {
			get => _width;
			set => Set(ref _width, value);
		}

		bool _is_visible;
		public bool is_visible { get => _is_visible;
			set { Set(ref _is_visible, value); } }

		public ObservableCollection<PNLRuleColumnVM> rule_columns { get; } = new ObservableCollection<PNLRuleColumnVM>();

		public bool is_font_color_overridden {
			get => default_column_vm.is_font_color_overridden;
			set => default_column_vm.is_font_color_overridden = value;
		}
		HorizontalAlignment _horizontal_alignment;
		public HorizontalAlignment horizontal_alignment {
			get => _horizontal_alignment;
			set => Set(ref _horizontal_alignment, value);
		}
		public ColorPickerPopupVM font_color_override => default_column_vm.font_color_override;

		public bool is_font_weight_overridden {
			get => default_column_vm.is_font_weight_overridden;
			set => default_column_vm.is_font_weight_overridden = value;
		}
		public FontWeight font_weight_override {
			get => default_column_vm.font_weight_override;
			set => default_column_vm.font_weight_override = value;
		}

		public void apply_flags(GridColumnSettingsFeatureFlags flags) {

		}

		/// <summary>
		/// Builds settings from the layout fields, then default_column_vm.apply_to adds the weight,
		/// font color and background overrides. group_column_vm, header_column_vm and the rule
		/// columns are not written here.
		/// </summary>
		public GridColumnSettings create() {
			var r = new GridColumnSettings(id, display_name, is_visible : is_visible, horizontal_alignment : horizontal_alignment, width : width);
			r = default_column_vm.apply_to(r);
			return r;
		}

		public void load_from(GridColumnSettings value) {
			_assert_id(value.id);
			default_column_vm.load(value);
			display_name = value.display_name;
			width = value.width;
			is_visible = value.is_visible;
			horizontal_alignment = value.horizontal_alignment;
		}

		/// <summary>
		/// The default column is loaded first, then the group and header sets when they are given.
		/// Each key in triggers becomes a rule column whose group and header animations are looked
		/// up under the same key. A missing entry gives null, which load(PNLAnimation) ignores, so
		/// that set keeps its initial values. Keys found only in group_triggers or header_triggers
		/// produce no rule column.
		/// </summary>
		public void load_from(GridColumnSettings value, IReadOnlyDictionary<string, PNLAnimation> triggers, GridColumnSettings group, IReadOnlyDictionary<string, PNLAnimation> group_triggers, IReadOnlyDictionary<string, PNLAnimation> header_triggers, GridColumnSettings header) {
			_assert_id(value.id);

			load_from(value);

			if (group != null) group_column_vm.load(group);
			if (header != null) header_column_vm.load(header);
			rule_columns.SetItems(triggers.Select(kv => { var r = new PNLRuleColumnVM(kv.Key); r.load_from(kv.Value, group_triggers.GetValueOrDefault(kv.Key), header_triggers.GetValueOrDefault(kv.Key)); return r;  }));
		}

		/// <summary>
		/// Yields one tuple per rule column, in list order: the rule text, then the row, group and
		/// header animations, each tagged with this column's key.
		/// </summary>
		public IEnumerable<(string, PNLAnimation, PNLAnimation, PNLAnimation)> get_triggers() {
			foreach(var c in rule_columns) {
				yield return (c.rule_text, c.row_params.to_animation(_pnl_id), c.group_params.to_animation(_pnl_id), c.header_params.to_animation(_pnl_id));
			}
		}

		void _assert_id(string id) {
			Log.assert(id == _pnl_id.ToString(), $"PNLColumn id string '{id}' does not match the expected {typeof(PNLView.Columns)} key '{_pnl_id}.'");
		}

		public override string ToString() => "Default";
	}

	/// <summary>
	/// Rule columns compare and hash by rule_text alone, so two entries with the same text are
	/// equal whatever their appearance settings.
	/// </summary>
	class PNLRuleColumnVM : ViewModelBase, IEquatable<PNLRuleColumnVM> {
		public PNLCellAppearanceOverrideVM row_params { get; } = new PNLCellAppearanceOverrideVM();
		public PNLCellAppearanceOverrideVM group_params { get; } = new PNLCellAppearanceOverrideVM();
		public PNLCellAppearanceOverrideVM header_params { get; } = new PNLCellAppearanceOverrideVM();

		public PNLRuleColumnVM(string rule_text) {
			this.rule_text = rule_text;
		}

		public string rule_text { get; }

		public void load_from(PNLAnimation row, PNLAnimation group, PNLAnimation header) {
			row_params.load(row);
			group_params.load(group);
			header_params.load(header);
		}

		#region IEquatable

		public bool Equals(PNLRuleColumnVM other) => other != null && rule_text == other.rule_text;
		public override bool Equals(object obj) => Equals(obj as PNLRuleColumnVM);
		public override int GetHashCode() => rule_text.GetHashCode();

		#endregion

		public override string ToString() => rule_text;
	}
}
