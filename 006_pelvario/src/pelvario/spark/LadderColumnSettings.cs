/*
 * Defines the protobuf-serialized settings for a price ladder: per-column appearance, volume
 * histogram options, the market break line, favourite algos and the mini order book grid. The
 * classes compare field by field but return one constant hash per type. Equal objects therefore
 * always hash alike, but every instance of a type falls into the same hash bucket. The structs
 * hash by content. The favourite-algo settings keep keys in their persisted form and convert them
 * back to AlgoKey when read. build_map turns the favourites into a lookup that records each key's
 * position and its sticky and auto-revert flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using ProtoBuf;
using briribex.collections;
using briribex.persist.algo;
using briribex.proto;
using briribex.utils;
using pelvario.ui;
using pelvario.ui.settings;

namespace pelvario.spark
{
  [ProtoContract]
  class LadderColumnSettings : IEquatable<LadderColumnSettings>
  {
    [ProtoMember(1)] public bool   show         { get; set; }
    [ProtoMember(2)] public uint   width        { get; set; }
    [ProtoMember(3)] public uint   background   { get; set; }
    [ProtoMember(4)] public uint   foreground   { get; set; }
    [ProtoMember(5)] public string font_family  { get; set; }
    [ProtoMember(6)] public double font_size    { get; set; }
    [ProtoMember(7)] public int    font_weight  { get; set; }

    /// <summary>
    /// Each read returns a new instance, so a caller may change the result without affecting other
    /// users. VolumeColumnSettings.Default relies on this.
    /// </summary>
    public static LadderColumnSettings Default =>
      new LadderColumnSettings
      {
        show        = true,
        width       = 50,
        font_family = "Segoe UI",
        font_size   = 10,
        font_weight = System.Windows.FontWeights.SemiBold.ToOpenTypeWeight()
      };

    /// <summary>
    /// Same as Default except width 70.
    /// </summary>
    public static LadderColumnSettings DefaultOrderColumnSettings =>
      new LadderColumnSettings
      {
        show        = true,
        width       = 70,
        font_family = "Segoe UI",
        font_size   = 10,
        font_weight = System.Windows.FontWeights.SemiBold.ToOpenTypeWeight()
      };
    /// <summary>
    /// Same as Default except the column is hidden.
    /// </summary>
    public static LadderColumnSettings DefaultPiqColumnSettings =>
      new LadderColumnSettings
      {
        show        = false,
        width       = 50,
        font_family = "Segoe UI",
        font_size   = 10,
        font_weight = System.Windows.FontWeights.SemiBold.ToOpenTypeWeight()
      };
    /// <summary>
    /// Colours are compared as raw uint values. A null argument gives false.
    /// </summary>
    public bool Equals(LadderColumnSettings other) =>
         other != null
      && other.width       == width
      && other.background  == background
      && other.foreground  == foreground
      && other.font_family == font_family
      && other.font_size   == font_size
      && other.font_weight == font_weight
      && other.show        == show;

    public override bool Equals(object obj)    => Equals(obj as LadderColumnSettings);
    public override int  GetHashCode()         => _type_hash;
    /// <summary>
    /// Equality goes through safe_equals instead of comparing references.
    /// </summary>
    public static   bool operator ==(LadderColumnSettings x, LadderColumnSettings y) => x.safe_equals(y);
    public static   bool operator !=(LadderColumnSettings x, LadderColumnSettings y) => !(x == y);

    static readonly int _type_hash = typeof(LadderColumnSettings).GetHashCode();
  }

  [ProtoContract]
  class HistogramBarAnimation : IEquatable<HistogramBarAnimation>
  {
    [ProtoMember(1)] public ColorShowProto       bars           { get; set; }
    [ProtoMember(2)] public bool                 show_numbers   { get; set; }
    /// <summary>
    /// True when either the bars or the numbers are shown.
    /// </summary>
    public                  bool                 active         => bars.show || show_numbers;

    public bool Equals(HistogramBarAnimation other) => other != null && bars == other.bars && show_numbers == other.show_numbers;
    public override bool Equals(object obj)         => Equals(obj as HistogramBarAnimation);
    public override int  GetHashCode()              => _type_hash;
    static readonly  int _type_hash = typeof(HistogramBarAnimation).GetHashCode();
  }

  [ProtoContract]
  class VolumeColumnSettings : IEquatable<VolumeColumnSettings>
  {
    [ProtoMember(1)] public LadderColumnSettings general      { get; set; }
    [ProtoMember(2)] public HistogramBarAnimation buy         { get; set; }
    [ProtoMember(3)] public HistogramBarAnimation sell        { get; set; }
    [ProtoMember(4)] public HistogramBarAnimation passive     { get; set; }
    [ProtoMember(5)] public HistogramBarAnimation total       { get; set; }
    [ProtoMember(6)] public bool                  show_ltq    { get; set; }

    public static VolumeColumnSettings Default
    {
      get
      {
        LadderColumnSettings l   = LadderColumnSettings.Default;
        // This changes only the local copy from LadderColumnSettings.Default: the volume column
        // starts hidden, with its own background colour.
        l.show                   = false;
        l.background             = (uint) BRIRIBEXColors.LadderSpecial.default_column_background;
        // Only total passes true to its ColorShowProto and sets show_numbers. Buy, sell and
        // passive start with colours only.
        return new VolumeColumnSettings
        {
          general           = l,
          buy               = new HistogramBarAnimation {bars           = new ColorShowProto((uint)BRIRIBEXColors.MarketData.bid,   false)},
          sell              = new HistogramBarAnimation {bars           = new ColorShowProto((uint)BRIRIBEXColors.MarketData.ask,   false)},
          passive           = new HistogramBarAnimation {bars           = new ColorShowProto((uint)BRIRIBEXColors.LadderSpecial.passive_volume_bar, false)},
          total             = new HistogramBarAnimation {bars           = new ColorShowProto((uint)BRIRIBEXColors.LadderSpecial.total_volume_bar,   true), show_numbers = true},
          show_ltq          = false
        };
      }
    }

    /// <summary>
    /// general is called directly, so it must be non-null on this instance. The other sub-settings
    /// go through safe_equals.
    /// </summary>
    public bool Equals(VolumeColumnSettings other) =>
         other != null
      && general.Equals(other.general)
      && buy.safe_equals(other.buy)
      && sell.safe_equals(other.sell)
      && passive.safe_equals(other.passive)
      && total.safe_equals(other.total)
      && show_ltq.Equals(other.show_ltq);
    public override bool Equals(object obj) => Equals(obj as VolumeColumnSettings);
    public override int  GetHashCode()      => _type_hash;
    static readonly  int _type_hash         = typeof(VolumeColumnSettings).GetHashCode();
  }

  [ProtoContract]
  class LadderMarketBreakLine : IEquatable<LadderMarketBreakLine>
  {
    [ProtoMember(1)] public bool show  { get; set; }
    [ProtoMember(2)] public uint color { get; set; }
    /// <summary>
    /// Gives null when the line is hidden, so consumers read "no line" as "no colour" without
    /// checking show.
    /// </summary>
    public           uint? color_nullable { get { return show ? color : (uint?) null; } }

    public bool Equals(LadderMarketBreakLine other) => other != null && other.show == show && other.color == color;
    public override bool Equals(object obj)         => Equals(obj as LadderMarketBreakLine);
    public override int GetHashCode()               => _type_hash;
    static readonly int _type_hash = typeof(LadderMarketBreakLine).GetHashCode();
  }

  /// <summary>
  /// Equality ignores sort_index. Two items with the same key and flags at different positions
  /// compare equal. The hash uses only the key, which stays consistent with that equality.
  /// </summary>
  readonly struct LadderFavoriteAlgoItem : IEquatable<LadderFavoriteAlgoItem>
  {
    public readonly AlgoKey               key;
    public readonly int                   sort_index;
    public readonly LadderFavoriteAlgoFlags flags;

    public LadderFavoriteAlgoItem(AlgoKey key, int sort_index, LadderFavoriteAlgoFlags flags)
    {
      this.key   = key;
      this.sort_index = sort_index;
      this.flags = flags;
    }

    public bool Equals(LadderFavoriteAlgoItem other) => key == other.key && flags == other.flags;

    public override bool Equals(object obj)
    {
      if (obj is LadderFavoriteAlgoItem a)
        return Equals(a);
      return false;
    }

    public override int GetHashCode() => key.GetHashCode();
  }

  /// <summary>
  /// A default value of this struct has all three arrays null and column_count 0. The accessors
  /// below then return empty lists.
  /// </summary>
  [ProtoContract]
  struct LadderFavoriteAlgosSettings : IEquatable<LadderFavoriteAlgosSettings>
  {
    [ProtoMember(1)] readonly AlgoPersistedKey[]? _favorite_algos;
    [ProtoMember(2)] public readonly int          column_count;
    [ProtoMember(3)] readonly AlgoPersistedKey[]? _stickied_algos;
    [ProtoMember(4)] readonly AlgoPersistedKey[]? _auto_revert_algos;

    /// <summary>
    /// Takes already-persisted keys. The public constructors convert AlgoKey arrays and pass them
    /// here.
    /// </summary>
    LadderFavoriteAlgosSettings(AlgoPersistedKey[]? favorite_algos, AlgoPersistedKey[]? stickied_algos, AlgoPersistedKey[]? auto_revert_algos, int column_count)
    {
      _favorite_algos   = favorite_algos;
      _stickied_algos   = stickied_algos;
      _auto_revert_algos = auto_revert_algos;
      this.column_count = column_count;
    }


    /// <summary>
    /// Parameter order differs from the private constructor: here column_count comes second. Keys
    /// are stored in their persisted form.
    /// </summary>
    /// <summary>
    /// Two columns (the settings editor's default), nothing stickied or reverted to.
    /// </summary>
    public LadderFavoriteAlgosSettings(AlgoKey[]? favorite_algos) : this(favorite_algos, 2, null, null) {}

    /// <summary>
    /// Each AlgoKey is stored as a new AlgoPersistedKey built from its persisted value.
    /// </summary>
    public LadderFavoriteAlgosSettings(AlgoKey[]? favorite_algos, int column_count, AlgoKey[]? stickied_algos, AlgoKey[]? auto_revert_algos) : this(
      favorite_algos.safe_convert(k => new AlgoPersistedKey(k.persisted)),
      stickied_algos.safe_convert(k => new AlgoPersistedKey(k.persisted)),
      auto_revert_algos.safe_convert(k => new AlgoPersistedKey(k.persisted)), column_count) {}

    /// <summary>
    /// A null array reads as an empty list. As a result, settings with null arrays and settings
    /// with empty arrays compare equal in Equals.
    /// </summary>
    public System.Collections.Generic.IReadOnlyList<AlgoKey> favorite_algos => _favorite_algos?.WrapSelectorRO(pk => pk.to_algo_key()) ?? Array.Empty<AlgoKey>();
    public System.Collections.Generic.IReadOnlyList<AlgoKey> stickied_algos => _stickied_algos?.WrapSelectorRO(pk => pk.to_algo_key()) ?? Array.Empty<AlgoKey>();
    public System.Collections.Generic.IReadOnlyList<AlgoKey> auto_revert_algos => _auto_revert_algos?.WrapSelectorRO(pk => pk.to_algo_key()) ?? Array.Empty<AlgoKey>();

    public ImmutableDictionary<AlgoKey, LadderFavoriteAlgoItem> build_map()
    {
      ImmutableDictionary<AlgoKey, LadderFavoriteAlgoItem>.Builder b = ImmutableDictionary.CreateBuilder<AlgoKey, LadderFavoriteAlgoItem>();
      // With no favourites the map is empty, even if stickied or auto-revert keys exist. Those
      // keys only become flags when they are also favourites.
      if (_favorite_algos != null)
      {
        System.Collections.Generic.HashSet<AlgoKey> stick_set = new System.Collections.Generic.HashSet<AlgoKey>(stickied_algos);
        System.Collections.Generic.HashSet<AlgoKey> auto_set = new System.Collections.Generic.HashSet<AlgoKey>(auto_revert_algos);
        for (int i = 0; i < _favorite_algos.Length; i++)
        {
          AlgoPersistedKey pk  = _favorite_algos[i];
          AlgoKey          key = pk.to_algo_key();
          LadderFavoriteAlgoFlags  flags = 0;
          if (stick_set.Contains(key))
            flags |= LadderFavoriteAlgoFlags.Sticky;
          if(auto_set.Contains(key))
            flags |= LadderFavoriteAlgoFlags.AutoRevert;

          // The indexer overwrites, so a duplicated favourite keeps its last position. For
          // example, favourites [A, B, A] give A index 2 and B index 1, with two entries in the
          // map.
          b[key] = new LadderFavoriteAlgoItem(key, i, flags);
        }
      }
      return b.ToImmutable();
    }
    /// <summary>
    /// The comparison depends on order: favourites [A, B] and [B, A] are not equal.
    /// </summary>
    public bool Equals(LadderFavoriteAlgosSettings other) =>
         column_count == other.column_count
      && favorite_algos.SequenceEqual(other.favorite_algos) 
      && stickied_algos.SequenceEqual(other.stickied_algos)
      && auto_revert_algos.SequenceEqual(other.auto_revert_algos);

    public override bool Equals(object obj) => EqualityComparer.equals_obj(this, obj);


    /// <summary>
    /// Combines column_count with hashes of the three key lists, all read through the accessors
    /// above.
    /// </summary>
    public override int GetHashCode() =>
      EqualityComparer.aggregate_hash(column_count, EqualityComparer.aggregate_hash_limited(favorite_algos), EqualityComparer.aggregate_hash_limited(stickied_algos), EqualityComparer.aggregate_hash_limited(auto_revert_algos));
    
    public static bool operator == (LadderFavoriteAlgosSettings a, LadderFavoriteAlgosSettings b) => a.Equals(b);
    public static bool operator != (LadderFavoriteAlgosSettings a, LadderFavoriteAlgosSettings b) => !a.Equals(b);
  }

  [ProtoContract]
  readonly struct LadderMiniOrderBookSettings : IEquatable<LadderMiniOrderBookSettings>
  {
    [ProtoMember(1)] public readonly GridSettings value;

    public LadderMiniOrderBookSettings(GridSettings value) => this.value = value;

    /// <summary>
    /// Two null values are equal. Otherwise GridSettings.Equals decides.
    /// </summary>
    public bool Equals(LadderMiniOrderBookSettings other) => value == null ? other.value == null : value.Equals(other.value);

    public override bool Equals(object obj)
    {
      if (obj is LadderMiniOrderBookSettings a)
        return Equals(a);
      else
        return false;
    }

    /// <summary>
    /// A null value hashes to 0.
    /// </summary>
    public override int GetHashCode() => value?.GetHashCode() ?? 0;

    public static bool operator ==(LadderMiniOrderBookSettings a, LadderMiniOrderBookSettings b) => a.Equals(b);
    public static bool operator !=(LadderMiniOrderBookSettings a, LadderMiniOrderBookSettings b) => !a.Equals(b);
  }
}
