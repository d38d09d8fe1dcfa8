/*
 * Read-only struct views over protobuf settings messages for fonts, colours, calculator buttons,
 * application-wide and general settings, ladder settings and ladder columns. Each struct holds one
 * mutable message in _impl and forwards sizing, serialization, equality, hashing, text and field
 * reads to it. The public constructor and CloneToMutable copy the message, while the implicit
 * conversion and with() wrap a message without copying it. Nested message fields are returned as
 * further views and throw when unset, so callers check the matching Has property first. To change
 * a value, with() builds a fresh message from the given arguments and falls back to the current
 * value for each null one.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace pelvario.ui {

  #region Messages

  /// <summary>
  /// View over a SettingsFont. A default-constructed instance has a null _impl, so most members
  /// throw NullReferenceException on it; only the static Descriptor and the Equals overload taking
  /// a null nullable avoid touching _impl.
  /// </summary>
  public readonly struct SettingsFontImmutable : briribex.api.IImmutableMessage {
    private readonly SettingsFont _impl;
    /// <summary>
    /// Returns the wrapped message type's descriptor, so reflection-based code sees the view and
    /// the message as the same schema.
    /// </summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return pelvario.ui.SettingsFont.Descriptor; }
    }
    /// <summary>
    /// The explicit interface copy of Descriptor lets code holding only an IImmutableMessage find
    /// the schema without knowing the concrete struct.
    /// </summary>
    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return pelvario.ui.SettingsFont.Descriptor; }
    }
    /// <summary>
    /// Sizing and writing are delegated, so a view encodes to exactly the same bytes as its wrapped
    /// message.
    /// </summary>
    public int CalculateSize() {
        return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
        _impl.WriteTo(output);
    }
    /// <summary>
    /// Copies src so later edits to the caller's message cannot reach this view. A null src throws
    /// NullReferenceException, not ArgumentNullException.
    /// </summary>
    public SettingsFontImmutable(SettingsFont src) {
      if (src == null) { throw new global::System.NullReferenceException("SettingsFont"); }
      _impl = src.Clone();
    }
    /// <summary>
    /// Lets with() and the implicit conversion wrap a message without copying it, which avoids a
    /// second clone of a message with() has just built.
    /// </summary>
    private SettingsFontImmutable(SettingsFont src, bool clone) {
      if (src == null) { throw new global::System.NullReferenceException("SettingsFont"); }
      _impl = clone ? src.Clone() : src;
    }

    /// <summary>
    /// Hands back a copy, so edits to the result never show through this view.
    /// </summary>
    public SettingsFont CloneToMutable() {
      return _impl.Clone();
    }
    /// <summary>
    /// A null message converts to a null nullable. A non-null one is wrapped as is, without a copy,
    /// so later changes to that message are visible through the returned view.
    /// </summary>
    public static implicit operator SettingsFontImmutable?(SettingsFont other) { return other != null ? new SettingsFontImmutable(other, false) : (SettingsFontImmutable?)null; }
    public override bool Equals(object other) {
      return other is SettingsFontImmutable && Equals((SettingsFontImmutable)other);
    }
    /// <summary>
    /// Compares the wrapped messages by field values, so two views over different instances with
    /// equal contents are equal.
    /// </summary>
    public bool Equals(SettingsFontImmutable other) {
      return _impl.Equals(other._impl);
    }
    /// <summary>
    /// A nullable with no value is never equal, even to a view whose _impl is null.
    /// </summary>
    public bool Equals(SettingsFontImmutable? other) {
      if (other == null) {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }
    /// <summary>
    /// Taken from the message contents, so it agrees with Equals and views can serve as dictionary
    /// keys.
    /// </summary>
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    /// <summary>
    /// Calls the static object.Equals, which boxes both sides and reaches the Equals(object)
    /// override, so == means content equality, not identity.
    /// </summary>
    public static bool operator ==(SettingsFontImmutable left, SettingsFontImmutable right) {
      return Equals(left, right);
    }
    public static bool operator !=(SettingsFontImmutable left, SettingsFontImmutable right) {
      return !(left == right);
    }
    public string Family { get { return _impl.Family; } }
    public float Size { get { return _impl.Size; } }
    public bool Bold { get { return _impl.Bold; } }
    public bool Italic { get { return _impl.Italic; } }
    public bool Oblique { get { return _impl.Oblique; } }
    public bool Underline { get { return _impl.Underline; } }
    public bool Strikeout { get { return _impl.Strikeout; } }
    public string Script { get { return _impl.Script; } }
    /// <summary>
    /// Null always means keep the current value, so a string cannot be set to null here; pass an
    /// empty string to clear it. For example, font.with(size: 12f) copies Family, the style flags
    /// and Script and sets Size to 12.
    /// </summary>
    public SettingsFontImmutable
          with(string family = null, float? size = null, bool? bold = null, bool? italic = null, bool? oblique = null, bool? underline = null, bool? strikeout = null, string script = null) {
      var __dst = new SettingsFont();
      __dst.Family = family ?? _impl.Family;
      __dst.Size = size ?? _impl.Size;
      __dst.Bold = bold ?? _impl.Bold;
      __dst.Italic = italic ?? _impl.Italic;
      __dst.Oblique = oblique ?? _impl.Oblique;
      __dst.Underline = underline ?? _impl.Underline;
      __dst.Strikeout = strikeout ?? _impl.Strikeout;
      __dst.Script = script ?? _impl.Script;
      // The message was just built here and is not shared, so it is wrapped without another clone.
      return new SettingsFontImmutable(__dst, false);
    }
  }
  /// <summary>
  /// View over a SettingsColor with four unsigned channel values, following the same copy and
  /// equality rules as the font view.
  /// </summary>
  public readonly struct SettingsColorImmutable : briribex.api.IImmutableMessage {
    private readonly SettingsColor _impl;
    public static pbr::MessageDescriptor Descriptor {
      get { return pelvario.ui.SettingsColor.Descriptor; }
    }
    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return pelvario.ui.SettingsColor.Descriptor; }
    }
    public int CalculateSize() {
        return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
        _impl.WriteTo(output);
    }
    /// <summary>
    /// Copies src. A null src throws NullReferenceException.
    /// </summary>
    public SettingsColorImmutable(SettingsColor src) {
      if (src == null) { throw new global::System.NullReferenceException("SettingsColor"); }
      _impl = src.Clone();
    }
    private SettingsColorImmutable(SettingsColor src, bool clone) {
      if (src == null) { throw new global::System.NullReferenceException("SettingsColor"); }
      _impl = clone ? src.Clone() : src;
    }

    public SettingsColor CloneToMutable() {
      return _impl.Clone();
    }
    /// <summary>
    /// Wraps without a copy. This conversion is also how a LadderSettings or column view turns a
    /// stored colour sub-message into a view.
    /// </summary>
    public static implicit operator SettingsColorImmutable?(SettingsColor other) { return other != null ? new SettingsColorImmutable(other, false) : (SettingsColorImmutable?)null; }
    public override bool Equals(object other) {
      return other is SettingsColorImmutable && Equals((SettingsColorImmutable)other);
    }
    public bool Equals(SettingsColorImmutable other) {
      return _impl.Equals(other._impl);
    }
    public bool Equals(SettingsColorImmutable? other) {
      if (other == null) {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(SettingsColorImmutable left, SettingsColorImmutable right) {
      return Equals(left, right);
    }
    public static bool operator !=(SettingsColorImmutable left, SettingsColorImmutable right) {
      return !(left == right);
    }
    /// <summary>
    /// Each channel is read straight from the wrapped message, so its value is whatever was stored,
    /// without clamping.
    /// </summary>
    public uint A { get { return _impl.A; } }
    public uint R { get { return _impl.R; } }
    public uint G { get { return _impl.G; } }
    public uint B { get { return _impl.B; } }
    /// <summary>
    /// The parameters reuse the property names A, R, G and B. Because they are nullable, zero can
    /// be set explicitly: c.with(A: 0) sets A to 0 and keeps R, G and B, while c.with() copies all
    /// four.
    /// </summary>
    public SettingsColorImmutable
          with(uint? A = null, uint? R = null, uint? G = null, uint? B = null) {
      var __dst = new SettingsColor();
      __dst.A = A ?? _impl.A;
      __dst.R = R ?? _impl.R;
      __dst.G = G ?? _impl.G;
      __dst.B = B ?? _impl.B;
      return new SettingsColorImmutable(__dst, false);
    }
  }
  /// <summary>
  /// View over a CalculatorButtons message, which holds one string field.
  /// </summary>
  public readonly struct CalculatorButtonsImmutable : briribex.api.IImmutableMessage {
    private readonly CalculatorButtons _impl;
    public static pbr::MessageDescriptor Descriptor {
      get { return pelvario.ui.CalculatorButtons.Descriptor; }
    }
    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return pelvario.ui.CalculatorButtons.Descriptor; }
    }
    public int CalculateSize() {
        return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
        _impl.WriteTo(output);
    }
    public CalculatorButtonsImmutable(CalculatorButtons src) {
      if (src == null) { throw new global::System.NullReferenceException("CalculatorButtons"); }
      _impl = src.Clone();
    }
    private CalculatorButtonsImmutable(CalculatorButtons src, bool clone) {
      if (src == null) { throw new global::System.NullReferenceException("CalculatorButtons"); }
      _impl = clone ? src.Clone() : src;
    }

    public CalculatorButtons CloneToMutable() {
      return _impl.Clone();
    }
    /// <summary>
    /// Also used by LadderSettingsImmutable.CalculatorButtons to view the stored sub-message
    /// without copying it.
    /// </summary>
    public static implicit operator CalculatorButtonsImmutable?(CalculatorButtons other) { return other != null ? new CalculatorButtonsImmutable(other, false) : (CalculatorButtonsImmutable?)null; }
    public override bool Equals(object other) {
      return other is CalculatorButtonsImmutable && Equals((CalculatorButtonsImmutable)other);
    }
    public bool Equals(CalculatorButtonsImmutable other) {
      return _impl.Equals(other._impl);
    }
    public bool Equals(CalculatorButtonsImmutable? other) {
      if (other == null) {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(CalculatorButtonsImmutable left, CalculatorButtonsImmutable right) {
      return Equals(left, right);
    }
    public static bool operator !=(CalculatorButtonsImmutable left, CalculatorButtonsImmutable right) {
      return !(left == right);
    }
    public string Buttons { get { return _impl.Buttons; } }
    /// <summary>
    /// b.with() or b.with(null) yields an equal copy. Any non-null string, including an empty one,
    /// replaces Buttons.
    /// </summary>
    public CalculatorButtonsImmutable
          with(string buttons = null) {
      var __dst = new CalculatorButtons();
      __dst.Buttons = buttons ?? _impl.Buttons;
      return new CalculatorButtonsImmutable(__dst, false);
    }
  }
  /// <summary>
  /// View over ApplicationSettings: an optional General sub-message plus a map of LadderSettings
  /// keyed by string.
  /// </summary>
  public readonly struct ApplicationSettingsImmutable : briribex.api.IImmutableMessage {
    private readonly ApplicationSettings _impl;
    public static pbr::MessageDescriptor Descriptor {
      get { return pelvario.ui.ApplicationSettings.Descriptor; }
    }
    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return pelvario.ui.ApplicationSettings.Descriptor; }
    }
    public int CalculateSize() {
        return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
        _impl.WriteTo(output);
    }
    public ApplicationSettingsImmutable(ApplicationSettings src) {
      // Clones the whole message, including the map and its values, so the view does not share
      // them with src.
      if (src == null) { throw new global::System.NullReferenceException("ApplicationSettings"); }
      _impl = src.Clone();
    }
    private ApplicationSettingsImmutable(ApplicationSettings src, bool clone) {
      if (src == null) { throw new global::System.NullReferenceException("ApplicationSettings"); }
      _impl = clone ? src.Clone() : src;
    }

    public ApplicationSettings CloneToMutable() {
      return _impl.Clone();
    }
    public static implicit operator ApplicationSettingsImmutable?(ApplicationSettings other) { return other != null ? new ApplicationSettingsImmutable(other, false) : (ApplicationSettingsImmutable?)null; }
    public override bool Equals(object other) {
      return other is ApplicationSettingsImmutable && Equals((ApplicationSettingsImmutable)other);
    }
    public bool Equals(ApplicationSettingsImmutable other) {
      return _impl.Equals(other._impl);
    }
    public bool Equals(ApplicationSettingsImmutable? other) {
      if (other == null) {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(ApplicationSettingsImmutable left, ApplicationSettingsImmutable right) {
      return Equals(left, right);
    }
    public static bool operator !=(ApplicationSettingsImmutable left, ApplicationSettingsImmutable right) {
      return !(left == right);
    }
    /// <summary>
    /// Throws NullReferenceException when General is unset, so check HasGeneral first. The returned
    /// view wraps the stored sub-message itself, not a copy.
    /// </summary>
    public GeneralSettingsImmutable General { get { if (_impl.General == null) { throw new global::System.NullReferenceException("General"); } return ((GeneralSettingsImmutable?)_impl.General).Value; } }
    public bool HasGeneral { get { return _impl.General != null; } }
    /// <summary>
    /// Exposes the message's map through the read-only interface. Its values are typed as the
    /// mutable LadderSettings class, not as LadderSettingsImmutable.
    /// </summary>
    public scg::IReadOnlyDictionary<string, LadderSettings> LadderSettings { get { return _impl.LadderSettings; } }
    /// <summary>
    /// Map precedence: ladder_settings wins over ladder_settings_mut when both are given, and
    /// either one replaces the existing entries instead of merging with them. When General is null,
    /// the current sub-message object is placed into the new message rather than a copy of it.
    /// </summary>
    public ApplicationSettingsImmutable
          with(GeneralSettings general = null, scg::IReadOnlyDictionary<string, LadderSettings> ladder_settings = null, scg::IDictionary<string, LadderSettings> ladder_settings_mut = null) {
      var __dst = new ApplicationSettings();
      // Null means keep, so General cannot be cleared through with(); build a mutable copy with
      // CloneToMutable and edit it instead.
      __dst.General = general ?? _impl.General;
      if (ladder_settings != null) {
        // The new map starts empty and the keys come from one dictionary, so adding entries one at
        // a time cannot hit a duplicate key.
        foreach (var i in ladder_settings) {
          __dst.LadderSettings.Add(i.Key, i.Value);
        }
      } else if (ladder_settings_mut != null) {
        // Bulk-adds every entry of the mutable dictionary into the fresh map.
        __dst.LadderSettings.Add(ladder_settings_mut);
      } else {
        // With no replacement given, the existing entries are copied. The values are the same
        // LadderSettings objects, so the old and new messages share them.
        __dst.LadderSettings.Add(_impl.LadderSettings);
      }
      return new ApplicationSettingsImmutable(__dst, false);
    }
  }
  /// <summary>
  /// View over GeneralSettings, which holds two double tab dimensions.
  /// </summary>
  public readonly struct GeneralSettingsImmutable : briribex.api.IImmutableMessage {
    private readonly GeneralSettings _impl;
    public static pbr::MessageDescriptor Descriptor {
      get { return pelvario.ui.GeneralSettings.Descriptor; }
    }
    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return pelvario.ui.GeneralSettings.Descriptor; }
    }
    public int CalculateSize() {
        return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
        _impl.WriteTo(output);
    }
    public GeneralSettingsImmutable(GeneralSettings src) {
      if (src == null) { throw new global::System.NullReferenceException("GeneralSettings"); }
      _impl = src.Clone();
    }
    private GeneralSettingsImmutable(GeneralSettings src, bool clone) {
      if (src == null) { throw new global::System.NullReferenceException("GeneralSettings"); }
      _impl = clone ? src.Clone() : src;
    }

    public GeneralSettings CloneToMutable() {
      return _impl.Clone();
    }
    public static implicit operator GeneralSettingsImmutable?(GeneralSettings other) { return other != null ? new GeneralSettingsImmutable(other, false) : (GeneralSettingsImmutable?)null; }
    public override bool Equals(object other) {
      return other is GeneralSettingsImmutable && Equals((GeneralSettingsImmutable)other);
    }
    public bool Equals(GeneralSettingsImmutable other) {
      return _impl.Equals(other._impl);
    }
    public bool Equals(GeneralSettingsImmutable? other) {
      if (other == null) {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(GeneralSettingsImmutable left, GeneralSettingsImmutable right) {
      return Equals(left, right);
    }
    public static bool operator !=(GeneralSettingsImmutable left, GeneralSettingsImmutable right) {
      return !(left == right);
    }
    /// <summary>
    /// Read directly from the message; unset protobuf doubles read as 0.
    /// </summary>
    public double TabWidth { get { return _impl.TabWidth; } }
    public double TabHeight { get { return _impl.TabHeight; } }
    /// <summary>
    /// Example: g.with(tab_height: 24.0) keeps TabWidth and sets TabHeight to 24. Passing 0.0 sets
    /// zero, because only null falls back.
    /// </summary>
    public GeneralSettingsImmutable
          with(double? tab_width = null, double? tab_height = null) {
      var __dst = new GeneralSettings();
      __dst.TabWidth = tab_width ?? _impl.TabWidth;
      __dst.TabHeight = tab_height ?? _impl.TabHeight;
      return new GeneralSettingsImmutable(__dst, false);
    }
  }
  /// <summary>
  /// View over LadderSettings: scalar options plus optional colour, calculator-button and five
  /// column sub-messages, each with its own Has check.
  /// </summary>
  public readonly struct LadderSettingsImmutable : briribex.api.IImmutableMessage {
    private readonly LadderSettings _impl;
    public static pbr::MessageDescriptor Descriptor {
      get { return pelvario.ui.LadderSettings.Descriptor; }
    }
    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return pelvario.ui.LadderSettings.Descriptor; }
    }
    public int CalculateSize() {
        return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
        _impl.WriteTo(output);
    }
    public LadderSettingsImmutable(LadderSettings src) {
      if (src == null) { throw new global::System.NullReferenceException("LadderSettings"); }
      _impl = src.Clone();
    }
    private LadderSettingsImmutable(LadderSettings src, bool clone) {
      if (src == null) { throw new global::System.NullReferenceException("LadderSettings"); }
      _impl = clone ? src.Clone() : src;
    }

    public LadderSettings CloneToMutable() {
      return _impl.Clone();
    }
    public static implicit operator LadderSettingsImmutable?(LadderSettings other) { return other != null ? new LadderSettingsImmutable(other, false) : (LadderSettingsImmutable?)null; }
    public override bool Equals(object other) {
      return other is LadderSettingsImmutable && Equals((LadderSettingsImmutable)other);
    }
    public bool Equals(LadderSettingsImmutable other) {
      return _impl.Equals(other._impl);
    }
    public bool Equals(LadderSettingsImmutable? other) {
      if (other == null) {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(LadderSettingsImmutable left, LadderSettingsImmutable right) {
      return Equals(left, right);
    }
    public static bool operator !=(LadderSettingsImmutable left, LadderSettingsImmutable right) {
      return !(left == right);
    }
    public double RowHeight { get { return _impl.RowHeight; } }
    /// <summary>
    /// Same pattern for every sub-message property: it throws NullReferenceException when unset and
    /// otherwise returns a view of the stored object without copying it. Check the paired Has
    /// property before reading.
    /// </summary>
    public SettingsColorImmutable GridLineColor { get { if (_impl.GridLineColor == null) { throw new global::System.NullReferenceException("GridLineColor"); } return ((SettingsColorImmutable?)_impl.GridLineColor).Value; } }
    public bool HasGridLineColor { get { return _impl.GridLineColor != null; } }
    public CalculatorButtonsImmutable CalculatorButtons { get { if (_impl.CalculatorButtons == null) { throw new global::System.NullReferenceException("CalculatorButtons"); } return ((CalculatorButtonsImmutable?)_impl.CalculatorButtons).Value; } }
    public bool HasCalculatorButtons { get { return _impl.CalculatorButtons != null; } }
    /// <summary>
    /// The scalar getters below return protobuf defaults (false, 0 or an empty string) when unset;
    /// they never throw.
    /// </summary>
    public bool ShowScrollBar { get { return _impl.ShowScrollBar; } }
    public int TicksUntilRecenter { get { return _impl.TicksUntilRecenter; } }
    public int SecondsUntilRecenter { get { return _impl.SecondsUntilRecenter; } }
    public string InitialAlgo { get { return _impl.InitialAlgo; } }
    public string InitialTimeInForce { get { return _impl.InitialTimeInForce; } }
    public uint DefaultOrderSize { get { return _impl.DefaultOrderSize; } }
    public bool AnimateRecenter { get { return _impl.AnimateRecenter; } }
    public LadderColumnSettingsImmutable OrdersColumn { get { if (_impl.OrdersColumn == null) { throw new global::System.NullReferenceException("OrdersColumn"); } return ((LadderColumnSettingsImmutable?)_impl.OrdersColumn).Value; } }
    public bool HasOrdersColumn { get { return _impl.OrdersColumn != null; } }
    public LadderColumnSettingsImmutable BidColumn { get { if (_impl.BidColumn == null) { throw new global::System.NullReferenceException("BidColumn"); } return ((LadderColumnSettingsImmutable?)_impl.BidColumn).Value; } }
    public bool HasBidColumn { get { return _impl.BidColumn != null; } }
    public LadderColumnSettingsImmutable AskColumn { get { if (_impl.AskColumn == null) { throw new global::System.NullReferenceException("AskColumn"); } return ((LadderColumnSettingsImmutable?)_impl.AskColumn).Value; } }
    public bool HasAskColumn { get { return _impl.AskColumn != null; } }
    public LadderColumnSettingsImmutable PriceColumn { get { if (_impl.PriceColumn == null) { throw new global::System.NullReferenceException("PriceColumn"); } return ((LadderColumnSettingsImmutable?)_impl.PriceColumn).Value; } }
    public bool HasPriceColumn { get { return _impl.PriceColumn != null; } }
    public LadderColumnSettingsImmutable LastColumn { get { if (_impl.LastColumn == null) { throw new global::System.NullReferenceException("LastColumn"); } return ((LadderColumnSettingsImmutable?)_impl.LastColumn).Value; } }
    public bool HasLastColumn { get { return _impl.LastColumn != null; } }
    /// <summary>
    /// Every parameter follows null-means-keep, so a value type can be set to zero or false
    /// explicitly: ls.with(default_order_size: 0) stores 0, while ls.with() copies all fifteen
    /// fields. Sub-messages that are kept are shared by reference between the old and new messages.
    /// </summary>
    public LadderSettingsImmutable
          with(double? row_height = null, SettingsColor grid_line_color = null, CalculatorButtons calculator_buttons = null, bool? show_scroll_bar = null, int? ticks_until_recenter = null, int? seconds_until_recenter = null, string initial_algo = null, string initial_time_in_force = null, uint? default_order_size = null, bool? animate_recenter = null, LadderColumnSettings orders_column = null, LadderColumnSettings bid_column = null, LadderColumnSettings ask_column = null, LadderColumnSettings price_column = null, LadderColumnSettings last_column = null) {
      var __dst = new LadderSettings();
      __dst.RowHeight = row_height ?? _impl.RowHeight;
      // Kept sub-messages such as GridLineColor are the same objects as in _impl, so a view over
      // one and a view over the other read the same instance.
      __dst.GridLineColor = grid_line_color ?? _impl.GridLineColor;
      __dst.CalculatorButtons = calculator_buttons ?? _impl.CalculatorButtons;
      __dst.ShowScrollBar = show_scroll_bar ?? _impl.ShowScrollBar;
      __dst.TicksUntilRecenter = ticks_until_recenter ?? _impl.TicksUntilRecenter;
      __dst.SecondsUntilRecenter = seconds_until_recenter ?? _impl.SecondsUntilRecenter;
      __dst.InitialAlgo = initial_algo ?? _impl.InitialAlgo;
      __dst.InitialTimeInForce = initial_time_in_force ?? _impl.InitialTimeInForce;
      __dst.DefaultOrderSize = default_order_size ?? _impl.DefaultOrderSize;
      __dst.AnimateRecenter = animate_recenter ?? _impl.AnimateRecenter;
      // The five column fields are assigned independently, so replacing one column leaves the
      // other four shared with the source message.
      __dst.OrdersColumn = orders_column ?? _impl.OrdersColumn;
      __dst.BidColumn = bid_column ?? _impl.BidColumn;
      __dst.AskColumn = ask_column ?? _impl.AskColumn;
      __dst.PriceColumn = price_column ?? _impl.PriceColumn;
      __dst.LastColumn = last_column ?? _impl.LastColumn;
      // The freshly built message is wrapped without another clone.
      return new LadderSettingsImmutable(__dst, false);
    }
  }
  /// <summary>
  /// View over LadderColumnSettings: a show flag, an unsigned width and optional background,
  /// foreground and font sub-messages.
  /// </summary>
  public readonly struct LadderColumnSettingsImmutable : briribex.api.IImmutableMessage {
    private readonly LadderColumnSettings _impl;
    public static pbr::MessageDescriptor Descriptor {
      get { return pelvario.ui.LadderColumnSettings.Descriptor; }
    }
    pbr::MessageDescriptor briribex.api.IImmutableMessage.Descriptor {
      get { return pelvario.ui.LadderColumnSettings.Descriptor; }
    }
    public int CalculateSize() {
        return _impl.CalculateSize();
    }

    public void WriteTo(pb::CodedOutputStream output) {
        _impl.WriteTo(output);
    }
    /// <summary>
    /// Copies src so the view stays independent of the caller's message. A null src throws
    /// NullReferenceException.
    /// </summary>
    public LadderColumnSettingsImmutable(LadderColumnSettings src) {
      if (src == null) { throw new global::System.NullReferenceException("LadderColumnSettings"); }
      _impl = src.Clone();
    }
    private LadderColumnSettingsImmutable(LadderColumnSettings src, bool clone) {
      if (src == null) { throw new global::System.NullReferenceException("LadderColumnSettings"); }
      _impl = clone ? src.Clone() : src;
    }

    public LadderColumnSettings CloneToMutable() {
      return _impl.Clone();
    }
    public static implicit operator LadderColumnSettingsImmutable?(LadderColumnSettings other) { return other != null ? new LadderColumnSettingsImmutable(other, false) : (LadderColumnSettingsImmutable?)null; }
    public override bool Equals(object other) {
      return other is LadderColumnSettingsImmutable && Equals((LadderColumnSettingsImmutable)other);
    }
    public bool Equals(LadderColumnSettingsImmutable other) {
      return _impl.Equals(other._impl);
    }
    public bool Equals(LadderColumnSettingsImmutable? other) {
      if (other == null) {
        return false;
      }
      return _impl.Equals(other.Value._impl);
    }
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }

    public override string ToString() {
      return _impl.ToString();
    }

    public static bool operator ==(LadderColumnSettingsImmutable left, LadderColumnSettingsImmutable right) {
      return Equals(left, right);
    }
    public static bool operator !=(LadderColumnSettingsImmutable left, LadderColumnSettingsImmutable right) {
      return !(left == right);
    }
    public bool Show { get { return _impl.Show; } }
    /// <summary>
    /// Width is unsigned, so it can never be negative; an unset width reads as 0.
    /// </summary>
    public uint Width { get { return _impl.Width; } }
    /// <summary>
    /// Background, Foreground and Font each throw when unset; test HasBackground, HasForeground or
    /// HasFont first. The views returned wrap the stored sub-messages without copying them.
    /// </summary>
    public SettingsColorImmutable Background { get { if (_impl.Background == null) { throw new global::System.NullReferenceException("Background"); } return ((SettingsColorImmutable?)_impl.Background).Value; } }
    public bool HasBackground { get { return _impl.Background != null; } }
    public SettingsColorImmutable Foreground { get { if (_impl.Foreground == null) { throw new global::System.NullReferenceException("Foreground"); } return ((SettingsColorImmutable?)_impl.Foreground).Value; } }
    public bool HasForeground { get { return _impl.Foreground != null; } }
    public SettingsFontImmutable Font { get { if (_impl.Font == null) { throw new global::System.NullReferenceException("Font"); } return ((SettingsFontImmutable?)_impl.Font).Value; } }
    public bool HasFont { get { return _impl.Font != null; } }
    /// <summary>
    /// Example: col.with(show: false) keeps Width and the three sub-messages and sets Show to
    /// false. Sub-messages passed in are stored as given, so later edits to them are visible
    /// through the new view.
    /// </summary>
    public LadderColumnSettingsImmutable
          with(bool? show = null, uint? width = null, SettingsColor background = null, SettingsColor foreground = null, SettingsFont font = null) {
      var __dst = new LadderColumnSettings();
      __dst.Show = show ?? _impl.Show;
      __dst.Width = width ?? _impl.Width;
      __dst.Background = background ?? _impl.Background;
      __dst.Foreground = foreground ?? _impl.Foreground;
      __dst.Font = font ?? _impl.Font;
      // Wrapped without another clone because __dst was built here.
      return new LadderColumnSettingsImmutable(__dst, false);
    }
  }
  #endregion
}
#endregion Designer generated code
