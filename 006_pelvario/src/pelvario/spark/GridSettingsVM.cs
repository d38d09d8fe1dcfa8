/*
 * Backs a grid settings dialog. load copies a settings object into editable state: fonts, colors,
 * per-column view models, and entries that pair predicate data with row animations and sounds.
 * get_result turns that state back into a new settings object. Cell animations are edited per
 * column but delivered grouped by predicate. load splits them by column id and then by predicate
 * data. get_result merges every column's groups back under one predicate key, together with the
 * row entries for that key. The OK, Cancel and Apply buttons raise committed and RequestClose.
 * Optional per-column flags limit which overrides a column may keep.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using briribex.api;
using briribex.collections;
using briribex.proto;
using pelvario.collections;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.settings;
using pelvario.ui.shell;
using pelvario.ui.utility;
using WpfColor = System.Windows.Media.Color;
using pelvario.ui.utility.text;
using briribex.utils;
using briribex.shell;

namespace pelvario.spark {
  /// <summary>
  /// Generic over the row type, the predicate payload and the settings type it loads and rebuilds.
  /// TPredicateData is used as a dictionary and grouping key, so its equality decides which entries
  /// merge.
  /// </summary>
  internal class GridSettingsVM<TRowData, TPredicateData, TSettingsData> 
      : DisposableViewModelBase, IRequestViewClose, IWindowSettingsVM<TSettingsData>, ITemplateSelectorKey
          where TSettingsData : class, IGridSettingsWithNotifications<TRowData, TPredicateData> {
    /// <summary>
    /// Makes a fresh predicate editor for each new row-level entry, whether it comes from the UI or
    /// from load.
    /// </summary>
    protected readonly Func<IPropertyWrapperVM<TPredicateData>> _create_predicate_vm;
    /// <summary>
    /// Makes a predicate editor for a cell-level entry, given the id of the column it belongs to.
    /// </summary>
    protected readonly Func<string, IPropertyWrapperVM<TPredicateData>> _create_column_predicate_vm;
    private readonly Func<TPredicateData> _predicate_data_factory;
    /// <summary>
    /// Builds the final settings object from the general grid settings and the merged per-predicate
    /// animation data.
    /// </summary>
    private readonly Func<GridSettings, IEnumerable<IPredicateAnimationsData<TRowData, TPredicateData>>, TSettingsData> 
      _create_settings_obj;
    public GridSettingsVM(IBus bus,
                          OrdersModel orders_model,
                          Func<TPredicateData> predicate_data_factory,
                          Func<TPredicateData, INotificationPredicate<TRowData>> notification_predicate_factory,
                          Func<IPropertyWrapperVM<TPredicateData>> create_predicate_vm,
                          Func<string, IPropertyWrapperVM<TPredicateData>> create_column_predicate_vm,
                          Func<GridSettings, IEnumerable<IPredicateAnimationsData<TRowData, TPredicateData>>, TSettingsData> create_settings_obj,
                          IReadOnlyDictionary<string, GridColumnSettingsFeatureFlags> column_flags = null) {
      this.bus = bus;
      _orders_model = orders_model;
      _predicate_data_factory = predicate_data_factory;
      _create_predicate_vm = create_predicate_vm;
      _create_column_predicate_vm = create_column_predicate_vm;
      _create_settings_obj = create_settings_obj;
      // A missing flag map becomes an empty dictionary, so column lookups simply miss and every
      // override stays allowed.
      _column_flags = column_flags ?? new Dictionary<string, GridColumnSettingsFeatureFlags>();

      _font_family = backing(nameof(font_family), TextUtils.StandardFontFamily);
      _font_size = backing(nameof(font_size), 11d);
      _font_weight = backing(nameof(font_weight), FontWeights.Normal);
      // Derived value. The trailing names list its inputs, so it is recomputed from font_family
      // and font_size when either changes.
      _font_display_name = backing(nameof(font_display_name),
                                   () => TextUtils.display_name(font_family, font_size),
                                   nameof(font_family), nameof(font_size));

      // Both animation sections start visible. Later edits to their collections switch them back
      // on.
      _show_predicate_animations = backing(nameof(show_predicate_animations), true);
      _show_cell_predicate_animations = backing(nameof(show_cell_predicate_animations), true);

      // Background color starts off. It has no public setter, so only load changes it.
      _show_background_color = backing(nameof(show_background_color), false);

      _current_column = backing<IColumnVM>(nameof(current_column));
      // The factory gives each new row entry its own predicate editor. Any change to the
      // collection re-enables show_predicate_animations, so an added entry is never hidden.
      predicate_animations = new ObservableEditableCollection<PredicateRowAnimationVM>(
        () => new PredicateRowAnimationVM(_create_predicate_vm.Invoke(), _predicate_data_factory),
        true
      ).With(c => c.CollectionChanged += WPFHelper.create_collection_changed_cb((_, __) => _show_predicate_animations.set(true)));
    }

    public IBus bus { get; }

    public event EventHandler RequestClose;
    public event Action committed;

    public ObservableCollection<IColumnVM> columns { get; } = new ObservableCollection<IColumnVM>();

    public IColumnVM current_column {
      get { return _current_column.Value; }
      set { _current_column.set(value); }
    }
    private readonly ViewModelBase.Property<IColumnVM> _current_column;

    public string font_display_name {
      get { return _font_display_name.Value; }
    }
    private readonly ViewModelBase.Property<string> _font_display_name;

    public FontFamily font_family {
      get { return _font_family.Value; }
      set { _font_family.set(value); }
    }
    private readonly ViewModelBase.Property<FontFamily> _font_family;

    public FontWeight font_weight {
      get { return _font_weight.Value; }
      set { _font_weight.set(value); }
    }
    private readonly ViewModelBase.Property<FontWeight> _font_weight;

    /// <summary>
    /// The three picker view models are created once and reused. load refills them in place rather
    /// than replacing them.
    /// </summary>
    public ColorPickerPopupVM font_color { get; } = new ColorPickerPopupVM();

    public ColorPickerPopupVM selection_highlight { get; } = new ColorPickerPopupVM();

    public ColorPickerPopupVM background_color { get; } = new ColorPickerPopupVM();

    /// <summary>
    /// Read-only to the view. Its value only comes from loaded settings.
    /// </summary>
    public bool show_background_color
    {
      get { return _show_background_color.Value; }
    }
    private readonly ViewModelBase.Property<bool> _show_background_color;

    public double font_size {
      get { return _font_size.Value; }
      set { _font_size.set(value); }
    }
    private readonly ViewModelBase.Property<double> _font_size;

    /// <summary>
    /// Fixed at true. Nothing in this class turns sound triggers off.
    /// </summary>
    public bool enable_sound_triggers => true;

    public bool show_predicate_animations {
      get { return _show_predicate_animations.Value; }
      set { _show_predicate_animations.set(value); }
    }
    private readonly ViewModelBase.Property<bool> _show_predicate_animations;

    public bool show_cell_predicate_animations {
      get { return _show_cell_predicate_animations.Value; }
      set { _show_cell_predicate_animations.set(value); }
    }
    private readonly ViewModelBase.Property<bool> _show_cell_predicate_animations;

    public ObservableEditableCollection<PredicateRowAnimationVM> predicate_animations { get; }

    /// <summary>
    /// Builds a new array and new commands on each read. OK raises committed and then asks the view
    /// to close. Cancel closes without committing. Apply commits and leaves the dialog open.
    /// </summary>
    public IReadOnlyList<DialogSkirtItem> dialog_skirt_items {
      get {
        return new DialogSkirtItem[] {
          new DialogSkirtItem("OK", new DelegateCommand(() => {
            committed?.Invoke();
            RequestClose?.Invoke(this, new EventArgs());
          })) { is_default = true},
          new DialogSkirtItem("Cancel", new DelegateCommand(() => RequestClose?.Invoke(this, new EventArgs()))) { is_cancel = true },
          new DialogSkirtItem("Apply", new DelegateCommand(() => committed?.Invoke()))
        };
      }
    }

    /// <summary>
    /// Constant key, the same for every set of type arguments, used to choose the view template.
    /// </summary>
    public string key {  get { return "SimpleGrid"; } }

    // return the data structure encapsulating the setting this window is managing
    public TSettingsData get_result() {
      // Each row entry yields (predicate data, row animations, one sound). Grouping by predicate
      // data merges entries that have equal predicates. For example, two entries with predicate X
      // holding 2 and 1 row animations become one X entry with 3 row animations and 2 sounds.
      var col_animations = predicate_animations
        .Select(p => p.create())
        .GroupBy(p => p.Item1)
        .ToDictionary(g => g.Key,
                      g => create_animations_vms(
                          rs: g.SelectMany(v => v.Item2).ToList(),
                          ss: g.SelectMany(v=>v.Item3).ToList()));

      // Collects the plain column settings in column order. Each column's cell animations go into
      // col_animations.
      var cs = new List<GridColumnSettings>();
      foreach (var col in columns) {
        var create_res = col.create();
        var col_predicates = create_res.Item1;
        var grouped_col_animations = create_res.Item2;
        cs.Add(col_predicates);

        // Each group in a column's lookup is one predicate with its cell animations. If the
        // predicate already has an entry from the row animations, the cells are appended to that
        // entry's third list. Otherwise a new entry is made that holds only cell animations. Cells
        // from different columns can therefore share one entry and are told apart only by their
        // own column id.
        foreach (var col_predicate in grouped_col_animations) {
          col_animations.AddOrUpdate(col_predicate.Key,
                                     p => create_animations_vms(cks: col_predicate),
                                     (p, t) => t.Item3.AddRange(col_predicate));
        }
      }

      // Background alpha is the opacity clamped to [0,1], times 255, then cast to byte. For
      // example, 0.5 gives 127.5, which becomes 127 and drops the fraction. When the background is
      // off, a transparent color is written instead. Sorting is always sent as null here.
      return _create_settings_obj(new GridSettings(font_family: font_family.name(),
                                                   font_size: font_size,
                                                   font_weight: font_weight,
                                                   font_color: font_color.color.rgb_color(),
                                                   selection_highlight: selection_highlight.to_proto(),
                                                   columns: cs,
                                                   sorting_criterion: null,
                                                   background: show_background_color
                                                             ? background_color.color.@with((byte)(MathUtils.within_range(0d, 1d, background_color.opacity) * Byte.MaxValue)).rgb_color()
                                                             : Colors.Transparent.rgb_color()),
                                    col_animations.Select(kv => PredicateAnimations.create_data<TRowData, TPredicateData>(kv.Key,
                                                                                                                         kv.Value.Item3,
                                                                                                                         kv.Value.Item1,
                                                                                                                         kv.Value.Item2)));
    }

    /// <summary>
    /// Replaces the dialog state from sd. Backing properties are set directly, so change
    /// notifications still fire but public setters are bypassed.
    /// </summary>
    public void load(TSettingsData sd) {
      _font_family.set(new FontFamily(sd.general.font_family));
      _font_weight.set(sd.general.font_weight);
      font_color.load_from(sd.general.font_color.rgb_solid_brush());
      selection_highlight.load_from(sd.general.selection_highlight.to_brush());

      _show_background_color.set(sd.general.enable_background_color);
      // The background picker is only refreshed when the feature is on. When it is off, the picker
      // keeps its earlier color.
      if (sd.general.enable_background_color) {
        background_color.load_from(sd.general.background_color.argb_color().to_solid_brush());
      }

      _font_size.set(sd.general.font_size);

      // Maps column id to predicate data to that column's cell animations for the predicate. This
      // is the reverse of the merge done in get_result.
      var col_animations = new Dictionary<string, Dictionary<TPredicateData, List<CellAnimation>>>();

      // The entries added below go into the collection whose change handler turns
      // show_predicate_animations on.
      predicate_animations.Clear();
      foreach (var pa in sd.predicate_animations) {
        // A predicate with only cell animations gets no row entry. It shows up only under the
        // columns its cell animations name.
        if (pa.row_animations.Count > 0
            || pa.sound_notifications.Count > 0) {
          var pa_vm = new PredicateRowAnimationVM(_create_predicate_vm.Invoke(), _predicate_data_factory);
          pa_vm.load_from((pa.predicate_data, pa.row_animations, pa.sound_notifications));
          predicate_animations.Add(pa_vm);
        }

        // Sorts every cell animation under its own column id, then under the predicate it came
        // with. Repeated pairs append to the same list.
        foreach (var ca in pa.cell_animations) {
          col_animations.AddOrUpdate(
            ca.column_id,
            col => new Dictionary<TPredicateData, List<CellAnimation>>() {{ pa.predicate_data, new List<CellAnimation> { ca} }},
            (col, d) => d.AddOrUpdate(pa.predicate_data, p => new List<CellAnimation> { ca }, (p, l) => l.Add(ca)));
        }
      }

      // The current column id is saved before the columns are replaced, so the same column can be
      // reselected after reload.
      var curr_col_id = current_column?.id;
      columns.SetItems(sd.general.columns.Select<GridColumnSettings, ColumnVM>(col => {
        var col_vm = new ColumnVM(this);
        col_vm.load_from(
          (col, col_animations.GetValueOrDefault(col.id)?.ToFlatLookup(kv => kv.Key, kv => kv.Value)));
        // Flags are applied after loading, so they can clear overrides and replace a header that
        // the loaded settings set.
        if (_column_flags.TryGetValue(col_vm.id, out GridColumnSettingsFeatureFlags flags))
          col_vm.apply_flags(flags);
        return col_vm;
      }));

      // Falls back to the first column when nothing was selected or that id is gone. The result is
      // null when there are no columns.
      if (curr_col_id == null
          || !columns.TryGetFirst(c => c.id == curr_col_id, out var curr_col))
        curr_col = columns.FirstOrDefault();
      _current_column.set(curr_col);
    }

    /// <summary>
    /// Any null argument becomes an empty list. The lists are always new copies, so the AddRange in
    /// get_result changes only the list stored in the dictionary entry.
    /// </summary>
    internal static (List<RowAnimation>, List<SoundNotification>, List<CellAnimation>)
        create_animations_vms(IEnumerable<RowAnimation> rs = null,
                              IEnumerable<SoundNotification> ss = null,
                              IGrouping<TPredicateData, CellAnimation> cks = null) {
      var row_animations = rs?.ToList() ?? new List<RowAnimation>();
      var sound_notifications = ss?.ToList() ?? new List<SoundNotification>();
      var cell_animations = cks?.ToList() ?? new List<CellAnimation>();
      return (row_animations, sound_notifications, cell_animations);
    }

    /// <summary>
    /// Edits one column. It keeps the settings it was loaded from, so fields it does not show pass
    /// through to create unchanged. Because of that, load_from must run before create.
    /// </summary>
    public class ColumnVM : DisposableViewModelBase, IColumnVM {
      public readonly GridSettingsVM<TRowData, TPredicateData, TSettingsData> owner;

      public ColumnVM(GridSettingsVM<TRowData, TPredicateData, TSettingsData> owner) {
        this.owner = owner;
        // The factory reads id when it runs, so entries added after load_from use the loaded
        // column id. Changes to the collection turn the owner's cell animation section on.
        predicate_animations = new ObservableEditableCollection<PredicateCellAnimationVM>(
          () => new PredicateCellAnimationVM(id, owner._create_column_predicate_vm.Invoke(id), owner._predicate_data_factory),
          true
        ).With(c => c.CollectionChanged += WPFHelper.create_collection_changed_cb((_, __) => owner.show_cell_predicate_animations = true));

        // Disposing a column disposes each of its predicate entries that is IDisposable.
        _dispose = Disposable.Create(() => predicate_animations.OfType<IDisposable>().DisposeAll());
      }

      private GridColumnSettings _settings;

      public string id {
        get { return _id; }
        private set { Set(ref _id, value); }
      }
      private string _id = String.Empty;

      public double width {
        get { return _width; }
        set { Set(ref _width, value); }
      }
      private double _width = 70;

      public HorizontalAlignment horizontal_alignment {
        get { return _horizontal_alignment; }
        set { Set(ref _horizontal_alignment, value); }
      }
      private HorizontalAlignment _horizontal_alignment;

      public bool is_visible {
        get {
          return _is_visible;
        }
        set {
          Set(ref _is_visible, value);
        }
      }
      private bool _is_visible;


      public bool can_override_display_name {
        get { return _can_override_display_name; }
        private set { Set(ref _can_override_display_name, value); }
      }
      private bool _can_override_display_name = true;

      public string display_name {
        get {
          return _display_name;
        }
        set {
          Set(ref _display_name, value);
        }
      }
      private string _display_name = String.Empty;


      public bool can_override_font_color {
        get { return _can_override_font_color; }
        private set { Set(ref _can_override_font_color, value); }
      }
      private bool _can_override_font_color = true;

      public bool is_font_color_overridden {
        get { return _is_font_color_overridden; }
        set { Set(ref _is_font_color_overridden, value); }
      }
      private bool _is_font_color_overridden;

      public ColorPickerPopupVM font_color_override { get; } = new ColorPickerPopupVM();


      public bool can_override_font_weight {
        get { return _can_override_font_weight; }
        private set { Set(ref _can_override_font_weight, value); }
      }
      private bool _can_override_font_weight = true;

      public bool is_font_weight_overridden {
        get {
          return _is_font_weight_overridden;
        }
        set {
          Set(ref _is_font_weight_overridden, value);
        }
      }
      private bool _is_font_weight_overridden;


      public FontWeight font_weight_override {
        get { return _font_weight_override; }
        set {
          Set(ref _font_weight_override, value);
        }
      }
      private FontWeight _font_weight_override;

      public bool can_override_background_color {
        get { return _can_override_background_color; }
        private set { Set(ref _can_override_background_color, value); }
      }
      private bool _can_override_background_color = true;

      public bool is_background_color_overridden {
        get { return _is_background_color_overridden; }
        set { Set(ref _is_background_color_overridden, value); }
      }
      private bool _is_background_color_overridden;


      public ColorPickerPopupVM background_color_override { get; } = new ColorPickerPopupVM {
        bind_opacity_to_alpha = true,
      };

      public ObservableEditableCollection<PredicateCellAnimationVM> predicate_animations { get; }
      public (GridColumnSettings, ILookup<TPredicateData, CellAnimation>) create() {
        // The display name is only sent when the column may override it. Otherwise null is sent.
        // An unset font weight or font color is sent as an empty nullable proto. An unset
        // background override is sent as a null proto instead.
        return (_settings.with(can_override_display_name ? display_name : null,
            is_visible,
            null,
            is_font_weight_overridden 
              ? new NullableFontWeightProto(font_weight_override)
              : new NullableFontWeightProto(default(FontWeight?)),
            is_font_color_overridden 
              ? new NullableColorProto(font_color_override.color)
              : new NullableColorProto(default(WpfColor?)),
            width,
            horizontal_alignment,
            null,
            is_background_color_overridden
              ? new NullableColorProto(background_color_override.color)
              : (NullableColorProto?)null),
          predicate_animations.ToFlatLookup(pa => PropertyWrapperVMUtils.create_assigned(pa.predicate, owner._predicate_data_factory),
                                            pa => pa.animations.Select(a => a.create())));
      }

      public void load_from((GridColumnSettings, ILookup<TPredicateData, CellAnimation>) value) {
        // Kept so that create can start from these settings.
        _settings = value.Item1;

        id = _settings.id;
        display_name = _settings.display_name;
        width = _settings.width;
        horizontal_alignment = _settings.horizontal_alignment;
        is_visible = _settings.is_visible;

        // When there is no override, the picker keeps whatever color it had before. Only the flag
        // is cleared.
        is_font_color_overridden = _settings.font_color_override.HasValue;
        if (is_font_color_overridden) {
          font_color_override.load_from(new SolidColorBrush(_settings.font_color_override.Value));
        }

        is_font_weight_overridden = _settings.font_weight_override.HasValue;
        if (is_font_weight_overridden) {
          // Writes the field directly, so no change notification is raised for
          // font_weight_override on load.
          _font_weight_override = _settings.font_weight_override.Value;
        }

        is_background_color_overridden = _settings.background_color_override.HasValue;
        if (is_background_color_overridden) {
          // Unlike the font color, this assigns the color straight to the picker rather than going
          // through load_from with a brush.
          background_color_override.color = _settings.background_color_override.Value;
        }

        // Each predicate group becomes one cell entry tied to this column's id. A null lookup
        // gives an empty list.
        predicate_animations.SetItems(value.Item2.empty_if_null()
                                       .Select(g => {
                                         var col_pred_vm = new PredicateCellAnimationVM(id, owner._create_column_predicate_vm.Invoke(id), owner._predicate_data_factory);
                                         col_pred_vm.load_from((g.Key, g));
                                         return col_pred_vm;
                                       }));
      }

      /// <summary>
      /// Each set flag bit removes one capability. The &amp;= lines can clear an override but never
      /// turn one on. For example, ImmutableFontColor makes can_override_font_color false and
      /// is_font_color_overridden false, so create then sends an empty font color.
      /// </summary>
      public void apply_flags(GridColumnSettingsFeatureFlags flags) {
        can_override_display_name = (flags & GridColumnSettingsFeatureFlags.ImmutableHeader) == 0;
        // A fixed header always shows the column id.
        if (!can_override_display_name)
          display_name = id;

        can_override_font_color = (flags & GridColumnSettingsFeatureFlags.ImmutableFontColor) == 0;
        is_font_color_overridden &= can_override_font_color;

        can_override_font_weight = (flags & GridColumnSettingsFeatureFlags.ImmutableFontWeight) == 0;
        is_font_weight_overridden &= can_override_font_weight;
      
        can_override_background_color = (flags & GridColumnSettingsFeatureFlags.ImmutableBackgroundColor) == 0;
        is_background_color_overridden &= can_override_background_color;
      }

      public override string ToString() {
        return display_name + " (" + id + ")";
      }

      /// <summary>
      /// The single-value form drops the cell animation lookup.
      /// </summary>
      GridColumnSettings IValueFactory<GridColumnSettings>.create() {
        return this.create().Item1;
      }
      /// <summary>
      /// Loads with an empty lookup, which clears this column's cell entries.
      /// </summary>
      void IValueFactory<GridColumnSettings>.load_from(GridColumnSettings value) {
        load_from((value, new Dictionary<TPredicateData, CellAnimation>().ToLookup(kv => kv.Key, kv => kv.Value)));
      }
    }

    /// <summary>
    /// Pairs one predicate with a list of cell animations for a single column. It is edited under
    /// ColumnVM and delivered merged by predicate.
    /// </summary>
    public class PredicateCellAnimationVM : DisposableViewModelBase, IValueFactory<(TPredicateData, IEnumerable<CellAnimation>)> {
      public PredicateCellAnimationVM(string col_id, IPropertyWrapperVM<TPredicateData> predicate, Func<TPredicateData> predicate_data_factory) {
        _col_id = col_id;

        this.predicate = predicate;
        _predicate_data_factory = predicate_data_factory;
        _show_animations = backing(nameof(show_animations), true);
        // A newly added cell animation starts with the first available animation type. Any change
        // to the list shows the animations section.
        animations = new ObservableEditableCollection<CellAnimationVM>(
          () => new CellAnimationVM(col_id).With(a => {
            a.selected_animation_type = a.animation_types.FirstOrDefault();
          }),
          true
        ).With(c => c.CollectionChanged += WPFHelper.create_collection_changed_cb((_,__) => _show_animations.set(true)));

        // Disposing the entry disposes the predicate editor when that editor is disposable.
        _dispose = predicate as IDisposable;
      }

      public IPropertyWrapperVM<TPredicateData> predicate { get; }

      public ObservableEditableCollection<CellAnimationVM> animations { get; }
      /// <summary>
      /// All animation kinds except None.
      /// </summary>
      public IEnumerable<CellAnimation.AnimationTypeOneofCase> animation_types { get; } 
        = EnumHelper.get_values_except<CellAnimation.AnimationTypeOneofCase>(CellAnimation.AnimationTypeOneofCase.None);

      public bool show_animations {
        get { return _show_animations.Value; }
        set { _show_animations.set(value); }
      }
      private readonly ViewModelBase.Property<bool> _show_animations;

      /// <summary>
      /// The animations sequence is deferred. Each CellAnimation is built when the result is
      /// enumerated.
      /// </summary>
      public (TPredicateData, IEnumerable<CellAnimation>) create() {
        return (PropertyWrapperVMUtils.create_assigned(predicate, _predicate_data_factory),
                animations.Select(a => a.create()));
      }

      public void load_from((TPredicateData, IEnumerable<CellAnimation>) args) {
        predicate.load_from(args.Item1);
        // Replaces all animation editors. Each new one is tied to the stored column id.
        animations.SetItems(args.Item2.Select(a => {
          var anim = new CellAnimationVM(_col_id);
          anim.load_from(a);
          return anim;
        }));
      }

      private readonly string _col_id;
      private readonly Func<TPredicateData> _predicate_data_factory;
    }

    /// <summary>
    /// Pairs one predicate with row animations and exactly one sound setting. Entries are merged by
    /// predicate in get_result.
    /// </summary>
    public class PredicateRowAnimationVM : DisposableViewModelBase, IValueFactory<(TPredicateData, IEnumerable<RowAnimation>, IEnumerable<SoundNotification>)> {
      public PredicateRowAnimationVM(IPropertyWrapperVM<TPredicateData> predicate, Func<TPredicateData> predicate_state_factory) {
        this.predicate = predicate;
        _predicate_state_factory = predicate_state_factory;
        _show_animations = backing(nameof(show_animations), true);
        animations = new ObservableEditableCollection<RowAnimationVM>(
          () => new RowAnimationVM().With(a => {
            a.selected_animation_type = a.animation_types.FirstOrDefault();
          }),
          true
        ).With(c => c.CollectionChanged += WPFHelper.create_collection_changed_cb((_, __) => _show_animations.set(true)));

        // Disposing the entry disposes the predicate editor when that editor is disposable.
        _dispose = predicate as IDisposable;
      }
      public IPropertyWrapperVM<TPredicateData> predicate { get; }

      public ObservableEditableCollection<RowAnimationVM> animations { get; }
      public IEnumerable<CellAnimation.AnimationTypeOneofCase> animation_types { get; }
        = EnumHelper.get_values_except<CellAnimation.AnimationTypeOneofCase>(
          CellAnimation.AnimationTypeOneofCase.None);

      public bool show_animations {
        get { return _show_animations.Value; }
        set { _show_animations.set(value); }
      }

      /// <summary>
      /// Every entry carries one sound editor, so create always returns exactly one sound.
      /// </summary>
      public IPropertyWrapperVM<SoundNotification> sound { get; } = SoundAnimationVM.create_system_sound_vm();

      public (TPredicateData, IEnumerable<RowAnimation>, IEnumerable<SoundNotification>) create() {
        return (PropertyWrapperVMUtils.create_assigned(predicate, _predicate_state_factory),
                animations.Select(a => PropertyWrapperVMUtils.create_assigned((IPropertyWrapperVM<RowAnimation>)a)),
                new[] { PropertyWrapperVMUtils.create_assigned(sound) });
      }

      public void load_from((TPredicateData, IEnumerable<RowAnimation>, IEnumerable<SoundNotification>) args) {
        predicate.load_from(args.Item1);
        animations.SetItems(args.Item2.Select(a => {
          var anim = new RowAnimationVM();
          anim.load_from(a);
          return anim;
        }));

        // Only the first sound is loaded. Any others are ignored. With none, the sound editor
        // keeps its current value.
        var it = args.Item3.GetEnumerator();
        if (it.MoveNext())
          sound.load_from(it.Current);
      }

      private readonly ViewModelBase.Property<bool> _show_animations;
      private readonly Func<TPredicateData> _predicate_state_factory;
    }

    /// <summary>
    /// Columns expose both a plain settings factory and one that returns settings with cell
    /// animations. The new create hides the plain one, and ColumnVM implements the plain one
    /// explicitly.
    /// </summary>
    public interface IColumnVM : ISimpleColumnVM, IValueFactory<GridColumnSettings>, IValueFactory<(GridColumnSettings, ILookup<TPredicateData, CellAnimation>)>, IDisposable {
      ObservableEditableCollection<PredicateCellAnimationVM> predicate_animations { get; }
      new (GridColumnSettings, ILookup<TPredicateData, CellAnimation>) create();
      void load_from((GridColumnSettings, ILookup<TPredicateData, CellAnimation>) args);
    }

    private readonly OrdersModel _orders_model;
    /// <summary>
    /// Maps column id to feature flags. It is read only in load, when columns are rebuilt.
    /// </summary>
    private readonly IReadOnlyDictionary<string, GridColumnSettingsFeatureFlags> _column_flags;
  }
}
