/*
 * Holds the saved look of a grid as a protobuf-net contract: font family, size, weight and color,
 * selection highlight, background, per-column settings and sort criteria. After construction, the
 * only change is that a null list is replaced with an empty one. Changes are made through with(),
 * which builds a fresh instance from the current values plus any overrides. sanitize() uses with()
 * to repair an empty font family or an unusable font size. The static converters and
 * FallbackValues supply WPF types for bindings. Equals and GetHashCode cover the same fields, so
 * two settings compare by value.
 */
namespace pelvario.ui.settings
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Linq;
  using System.Windows;
  using System.Windows.Data;
  using System.Windows.Media;

  using briribex;
  using briribex.proto;
  using briribex.utils;
  using pelvario.ui.controls;
  using pelvario.ui.converters;

  using ProtoBuf;

  [ProtoContract]
  class GridSettings : IEquatable<GridSettings>
  {
    #region Default value constant data
    /// <summary>
    /// These constants are shared by the parameterless constructor, the DefaultValue attributes,
    /// the optional constructor parameters and FallbackValues.
    /// </summary>
    const string _default_font_family = "Segoe UI";

    const double _default_font_size = 11;

    const uint _default_font_color = 0x000000;

    const uint _default_background = 0xffffff;

    const ushort _default_font_weight = 400;

    const uint _default_background_color = 0xffffff;

    const bool _default_enable_background_color = false;
    #endregion


    #region Protobuf serialized member data
    /// <summary>
    /// protobuf-net omits a field equal to its DefaultValue when writing. On reading, the
    /// parameterless constructor has already assigned that same value, so an omitted field reads
    /// back unchanged.
    /// </summary>
    [ProtoMember(1)]
    [DefaultValue(_default_font_family)]
    private readonly string _font_family;

    [ProtoMember(2)]
    [DefaultValue(_default_font_size)]
    private readonly double _font_size;

    /// <summary>
    /// Stored as the OpenType number, where 400 is FontWeights.Normal, and turned back into a
    /// FontWeight by the font_weight accessor.
    /// </summary>
    [ProtoMember(3)]
    [DefaultValue(_default_font_weight)]
    private readonly ushort _font_weight;

    [ProtoMember(4)]
    [DefaultValue((long)_default_font_color)]
    private readonly uint _font_color;

    [ProtoMember(5)]
    private readonly ColorOpacityProto _selection_highlight;

    /// <summary>
    /// Not readonly because the columns and sorting_criterion accessors replace a null list, which
    /// the parameterless constructor leaves, with an empty one.
    /// </summary>
    [ProtoMember(6)]
    private List<GridColumnSettings> _columns;

    [ProtoMember(7)]
    private List<SortingCriteria> _sorting_criterion;

    [ProtoMember(8)]
    [DefaultValue((long)_default_background)]
    private uint _background;

    [ProtoMember(9)]
    [DefaultValue(_default_enable_background_color)]
    private readonly bool _enable_background_color;
    #endregion


    /// <summary>
    /// Each read builds a new instance. Its highlight is copied from
    /// DIYGrid.DefaultSelectionHighlight through FallbackValues, unlike get_default, which uses
    /// MediumSlateBlue at 0.4 opacity.
    /// </summary>
    public static GridSettings Default
    {
      get => new GridSettings(
        _default_font_family,
        _default_font_size,
        selection_highlight: new ColorOpacityProto(
          FallbackValues.selection_highlight.Color,
          FallbackValues.selection_highlight.Opacity));
    }


    public static GridSettings get_default()
    {
      return new GridSettings(
        _default_font_family,
        _default_font_size,
        FontWeights.Normal,
        _default_font_color,
        new ColorOpacityProto(Colors.MediumSlateBlue, 0.4));
    }


    /// <summary>
    /// A null argument yields Default. Otherwise an empty font family becomes the default family
    /// and a rejected size, e.g. 0, becomes 11. Each repair goes through with(), so the argument is
    /// never modified, and input that passes both checks is returned as is.
    /// </summary>
    public static GridSettings sanitize(GridSettings grid_settings)
    {
      grid_settings = grid_settings ?? Default;

      if (string.IsNullOrEmpty(grid_settings.font_family))
      {
        grid_settings = grid_settings.with(
          font_family: _default_font_family);
      }

      if (DoubleHelper.IsNaNOrInfinityOr(grid_settings.font_size, 0))
      {
        grid_settings = grid_settings.with(
          font_size: _default_font_size);
      }

      return grid_settings;
    }


    /*
     * Value converters
     */
    public static IValueConverter selection_highlight_converter =>
      ValueConverter.create<GridSettings, SolidColorBrush>(gs =>
      {
        // Turns the stored color and opacity into a brush. Each of these converter properties
        // creates a new converter on every read.
        return gs.selection_highlight.to_brush().frozen();
      });

    public static IValueConverter font_family_converter =>
      ValueConverter.create<GridSettings, FontFamily>(gs =>
      {
        return new FontFamily(gs.font_family);
      });

    public static IValueConverter font_weight_converter =>
      ValueConverter.create<GridSettings, FontWeight>(gs =>
      {
        return gs.font_weight;
      });

    public static IValueConverter font_size_converter =>
      ValueConverter.create<GridSettings, double>(gs =>
      {
        return gs.font_size;
      });

    public static IValueConverter font_color_converter =>
      ValueConverter.create<GridSettings, SolidColorBrush>(gs =>
      {
        // font_color is read through rgb_color(), the same way FallbackValues and
        // GridSettingsHelper read it, whereas the background accessor uses argb_color().
        return new SolidColorBrush(gs.font_color.rgb_color()).frozen();
      });


    /// <summary>
    /// Default values in WPF types, built from the constants above, except selection_highlight,
    /// which returns DIYGrid.DefaultSelectionHighlight.
    /// </summary>
    public static class FallbackValues
    {
      public static FontFamily font_family
      {
        get { return new FontFamily(_default_font_family); }
      }

      public static double font_size
      {
        get { return _default_font_size; }
      }

      public static System.Windows.Media.Color font_color
      {
        get { return _default_font_color.rgb_color(); }
      }

      public static FontWeight font_weight
      {
        get { return FontWeight.FromOpenTypeWeight(_default_font_weight); }
      }

      public static SolidColorBrush selection_highlight
      {
        get { return DIYGrid.DefaultSelectionHighlight; }
      }

      public static uint background_color
      {
        get { return _default_background_color; }
      }
    }


    /// <summary>
    /// Assigns only the scalar defaults: _selection_highlight keeps its default struct value and
    /// both lists stay null until first read through their accessors.
    /// </summary>
    public GridSettings()
    {
      _font_family = _default_font_family;
      _font_size = _default_font_size;
      _font_weight = _default_font_weight;
      _font_color = _default_font_color;
      _background = _default_background;
      _enable_background_color = _default_enable_background_color;
    }
    

    /// <summary>
    /// A null selection_highlight becomes ColorOpacityProto(0u, 1d) and null sequences become empty
    /// lists. The sequences are copied with ToList, so later changes to the caller's collections
    /// don't reach this instance.
    /// </summary>
    public GridSettings(
      string font_family = _default_font_family,
      double font_size = _default_font_size,
      FontWeight font_weight = new FontWeight(),
      uint font_color = _default_font_color,
      ColorOpacityProto? selection_highlight = null,
      IEnumerable<GridColumnSettings> columns = null,
      IEnumerable<SortingCriteria> sorting_criterion = null,
      uint background = _default_background,
      bool enable_background_color = false)
    {
      _font_family = font_family;
      _font_size = font_size;
      _font_color = font_color;
      // The weight is reduced to its OpenType number, e.g. FontWeights.Bold gives 700.
      _font_weight = (ushort) font_weight.ToOpenTypeWeight();
      _selection_highlight = selection_highlight ?? new ColorOpacityProto(0u, 1d);
      _columns = (columns ?? Enumerable.Empty<GridColumnSettings>()).ToList();
      _sorting_criterion = (sorting_criterion ?? Enumerable.Empty<SortingCriteria>()).ToList();
      _background = background;
      _enable_background_color = enable_background_color;
    }


    /// <summary>
    /// Every argument defaults to keeping the current value: null for references and nullables, NaN
    /// for font_size, and a size the helper rejects, such as 0, also keeps the current one. Weight,
    /// font color and selection highlight are always carried over. The constructor copies the
    /// lists, so the result shares no list with this instance.
    /// </summary>
    public GridSettings with(
      IEnumerable<GridColumnSettings> columns = null,
      IEnumerable<SortingCriteria> sorting_criterion = null,
      string font_family = null,
      double font_size = double.NaN,
      uint? background = null,
      bool? enable_background_color = null)
    {
      return new GridSettings(
        font_family: font_family ?? _font_family,
        font_size: DoubleHelper.IsNaNOrInfinityOr(font_size, 0) ? _font_size : font_size,
        font_weight: font_weight,
        font_color: _font_color,
        selection_highlight: _selection_highlight,
        columns: columns ?? _columns,
        sorting_criterion: sorting_criterion ?? _sorting_criterion,
        background: background ?? _background,
        enable_background_color: enable_background_color ?? _enable_background_color);
    }


    /// <summary>
    /// Equal to this instance by Equals, but with its own column and sort lists.
    /// </summary>
    public GridSettings clone() => this.with();


    #region Backing Field Accessors
    public string font_family => _font_family;

    public double font_size => _font_size;

    public uint font_color => _font_color;

    public FontWeight font_weight => FontWeight.FromOpenTypeWeight(_font_weight);

    public Color background => _background.argb_color();

    public ColorOpacityProto selection_highlight => _selection_highlight;

    public uint background_color => _background;

    public bool enable_background_color => _enable_background_color;

    /// <summary>
    /// Stores an empty list when the field is null, e.g. after the parameterless constructor, so
    /// callers never get null.
    /// </summary>
    public IReadOnlyList<GridColumnSettings> columns => _columns ?? (_columns = new List<GridColumnSettings>());
    [Obsolete]
    public IReadOnlyList<SortingCriteria> sorting_criterion => _sorting_criterion ?? (_sorting_criterion = new List<SortingCriteria>());
    #endregion


    #region Equality, GetHashCode
    /// <summary>
    /// Compares all nine serialized fields, the lists element by element. Lists are read through
    /// their accessors, so a null list and an empty one compare equal.
    /// </summary>
    public bool Equals(GridSettings other)
    {
      return other != null
        && this.font_family == other.font_family
        && this.font_size == other.font_size
        && this.font_weight == other.font_weight
        && this.font_color == other.font_color
        && this.selection_highlight == other.selection_highlight
        && this._background == other._background
        && this._enable_background_color == other._enable_background_color
        && EqualityComparer.safe_sequence_equals(this.columns, other.columns)
        && EqualityComparer.safe_sequence_equals(this.sorting_criterion, other.sorting_criterion);
    }

    public override bool Equals(object obj) => this.Equals(obj as GridSettings);

    /// <summary>
    /// Hashes exactly the fields Equals compares, so equal settings hash alike.
    /// </summary>
    public override int GetHashCode()
    {
      return EqualityComparer.aggregate_hash(
        this.font_family.GetHashCode(),
        this.font_size.GetHashCode(),
        this.font_weight.GetHashCode(),
        this.font_color.GetHashCode(),
        this.selection_highlight.GetHashCode(),
        this._background.GetHashCode(),
        this._enable_background_color.GetHashCode(),
        EqualityComparer.safe_aggregate_hash(this.columns),
        EqualityComparer.safe_aggregate_hash(this.sorting_criterion));
    }
    #endregion
  }
}
