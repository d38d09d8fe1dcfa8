/*
 * Maps a font setting between a protocol-buffers message and the WPF and System.Drawing font
 * types. SettingsFont keeps a family, a size, five style flags and a script name; its generated
 * half writes them by field tag and merges them back, and its hand-written half adds size and
 * style views plus explicit casts to and from FontFamily and Font. BRIRIBEXFontFamily,
 * BRIRIBEXFontStyle and BRIRIBEXFontWeight each wrap one aspect and convert in both directions,
 * and SettingsFont's style and weight properties are built from them. Defaults come from
 * OnConstruction, which every SettingsFont constructor runs before anything else.
 */
#pragma warning disable 1591, 0612, 3021, 8981

using System;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System.Windows.Media;
using briribex.api;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace pelvario.ui {
#region Messages
public sealed partial class SettingsFont : pb::IMessage<SettingsFont>, IImmutableMessage
{
    /// <summary>
    /// Size is taken as units of 1/96 inch and rescaled to 72 points per inch, so the default 10
    /// gives 10 / 96 * 72 = 7.5 points.
    /// </summary>
    public double size_in_points { get { return (this.Size / 96f) * 72f; } }
    /// <summary>
    /// Only two weights come out, 700 for Bold and 400 otherwise, through BRIRIBEXFontWeight's
    /// implicit cast from System.Windows.FontWeight.
    /// </summary>
    public BRIRIBEXFontWeight weight { get { return Bold ? FontWeights.Bold : FontWeights.Regular; } }
    public BRIRIBEXFontStyle style {
        // Each read builds a new BRIRIBEXFontStyle, so setting a flag on the returned object
        // leaves this message unchanged; set Bold, Italic and the other properties instead.
        get { return new BRIRIBEXFontStyle() { italic = Italic, bold = Bold, strikeout = Strikeout, oblique = Oblique, underline = Underline }; }
        // Reachable only inside this class; it copies all five flags back into the message fields.
        private set {
            this.Italic = value.italic;
            this.Bold = value.bold;
            this.Oblique = value.oblique;
            this.Underline = value.underline;
            this.Strikeout = value.strikeout;
        }
    }

  /// <summary>
  /// Only the family name carries over; size and style flags are lost.
  /// </summary>
  public static explicit operator System.Windows.Media.FontFamily(SettingsFont briribex_font) {
    return new System.Windows.Media.FontFamily(briribex_font.Family);
  }
  /// <summary>
  /// System.Drawing.FontFamily's constructor throws ArgumentException when no installed family has
  /// that name.
  /// </summary>
  public static explicit operator System.Drawing.FontFamily(SettingsFont briribex_font) {
    return new System.Drawing.FontFamily(briribex_font.Family);
  }

  /// <summary>
  /// Oblique has no counterpart in System.Drawing.FontStyle and is dropped here. The BRIRIBEXFontStyle
  /// conversion folds it into Italic instead.
  /// </summary>
  public static explicit operator System.Drawing.Font(SettingsFont briribex_font) {
    // Size goes in unchanged as the em size, not size_in_points. Each true flag ORs in its own
    // bit, so Bold and Underline together give Bold | Underline.
    return new System.Drawing.Font(
                 briribex_font.Family,
                 (float)briribex_font.Size, 
                 (System.Drawing.FontStyle)((briribex_font.Bold ? (int)System.Drawing.FontStyle.Bold : 0)
                              | (briribex_font.Italic ? (int)System.Drawing.FontStyle.Italic : 0) 
                              | (briribex_font.Underline ? (int)System.Drawing.FontStyle.Underline : 0)
                              | (briribex_font.Strikeout ? (int)System.Drawing.FontStyle.Strikeout : 0)
                              ));
  }
  public static explicit operator SettingsFont(System.Windows.Media.FontFamily media_font_family) {
    // ElementAt(0) takes the first FamilyNames entry and throws if there is none. Size and Script
    // keep their defaults of 10 and "Western".
    return new SettingsFont() { Family = media_font_family.FamilyNames.Values.ElementAt(0) };
  }
  public static explicit operator SettingsFont(System.Drawing.FontFamily font_family) {
    return new SettingsFont() { Family = font_family.Name };
  }
  public static explicit operator SettingsFont(System.Drawing.Font drawing_font) {
    // System.Drawing.Font has no script or oblique, so Script keeps its OnConstruction default and
    // Oblique stays false.
    return new SettingsFont() { 
        Family = drawing_font.Name,
        Size = drawing_font.Size,
        Bold = drawing_font.Bold,
        Italic = drawing_font.Italic,
        Strikeout = drawing_font.Strikeout,
        Underline = drawing_font.Underline
    };
  }
}
#endregion

#region Designer generated code


public sealed partial class SettingsFont : pb::IMessage<SettingsFont>, IImmutableMessage {
  /// <summary>
  /// The parser starts from the parameterless constructor, so parsing begins at the OnConstruction
  /// defaults, not at empty values.
  /// </summary>
  private static readonly pb::MessageParser<SettingsFont> _parser = new pb::MessageParser<SettingsFont>(() => new SettingsFont());
  /// <summary>
  /// Holds fields from input whose tags are not handled here, so they survive a parse and rewrite;
  /// it stays null until one is seen.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCode]
  public static pb::MessageParser<SettingsFont> Parser { get { return _parser; } }

  /// <summary>
  /// Each tag is the field number times 8 plus the wire type. Family is field 1 with the
  /// length-delimited type 2, so it is written as 10; Script, field 8, is written as 66.
  /// </summary>
  public const int FamilyFieldNumber = 1;
  private string family_ = "";

  /// <summary>
  /// Size uses the fixed 32-bit wire type 5, so its tag is 2 * 8 + 5 = 21 and its value always
  /// takes four bytes.
  /// </summary>
  public const int SizeFieldNumber = 2;
  private float size_;

  public const int BoldFieldNumber = 3;
  private bool bold_;

  public const int ItalicFieldNumber = 4;
  private bool italic_;

  public const int ObliqueFieldNumber = 5;
  private bool oblique_;

  public const int UnderlineFieldNumber = 6;
  private bool underline_;

  public const int StrikeoutFieldNumber = 7;
  private bool strikeout_;

  public const int ScriptFieldNumber = 8;
  private string script_ = "";

  [global::System.Diagnostics.DebuggerNonUserCode]
  public SettingsFont() {
    OnConstruction();
  }

  /// <summary>
  /// WriteTo never writes a field equal to its proto default (empty string, 0, false). A message
  /// whose Family was set to "" or whose Size was set to 0 therefore reads back through Parser as
  /// "Segoe UI" or 10.
  /// </summary>
  private void OnConstruction() {
      Family = "Segoe UI";
      Size = 10f;
     Script = "Western";
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public SettingsFont(SettingsFont other) : this() {
    family_ = other.family_;
    size_ = other.size_;
    bold_ = other.bold_;
    italic_ = other.italic_;
    oblique_ = other.oblique_;
    underline_ = other.underline_;
    strikeout_ = other.strikeout_;
    script_ = other.script_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public SettingsFont Clone() {
    return new SettingsFont(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public string Family {
    get { return family_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, so Family is never null and the Length
      // checks below can rely on that.
      family_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public float Size {
    get { return size_; }
    set {
      size_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public bool Bold {
    get { return bold_; }
    set {
      bold_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public bool Italic {
    get { return italic_; }
    set {
      italic_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public bool Oblique {
    get { return oblique_; }
    set {
      oblique_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public bool Underline {
    get { return underline_; }
    set {
      underline_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public bool Strikeout {
    get { return strikeout_; }
    set {
      strikeout_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public string Script {
    get { return script_; }
    set {
      script_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public override bool Equals(object other) {
    return Equals(other as SettingsFont);
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public bool Equals(SettingsFont other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Family != other.Family) return false;
    // Size is compared bit for bit, so 0 and -0 are unequal, and NaNs with identical bits are
    // equal.
    if (!pb::Collections.ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Size, other.Size)) return false;
    if (Bold != other.Bold) return false;
    if (Italic != other.Italic) return false;
    if (Oblique != other.Oblique) return false;
    if (Underline != other.Underline) return false;
    if (Strikeout != other.Strikeout) return false;
    if (Script != other.Script) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public override int GetHashCode() {
    // Default-valued fields are left out of the XOR. With the constructor defaults, Family and
    // Script still contribute because they are non-empty.
    int hash = 1;
    if (Family.Length != 0) hash ^= Family.GetHashCode();
    if (Size != 0F) hash ^= pb::Collections.ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Size);
    if (Bold != false) hash ^= Bold.GetHashCode();
    if (Italic != false) hash ^= Italic.GetHashCode();
    if (Oblique != false) hash ^= Oblique.GetHashCode();
    if (Underline != false) hash ^= Underline.GetHashCode();
    if (Strikeout != false) hash ^= Strikeout.GetHashCode();
    if (Script.Length != 0) hash ^= Script.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public void WriteTo(pb::CodedOutputStream output) {
    // Only non-default fields are written, in field-number order, with unknown fields appended
    // last.
    if (Family.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(Family);
    }
    // A Size of -0 also equals 0F and is skipped.
    if (Size != 0F) {
      output.WriteRawTag(21);
      output.WriteFloat(Size);
    }
    if (Bold != false) {
      output.WriteRawTag(24);
      output.WriteBool(Bold);
    }
    if (Italic != false) {
      output.WriteRawTag(32);
      output.WriteBool(Italic);
    }
    if (Oblique != false) {
      output.WriteRawTag(40);
      output.WriteBool(Oblique);
    }
    if (Underline != false) {
      output.WriteRawTag(48);
      output.WriteBool(Underline);
    }
    if (Strikeout != false) {
      output.WriteRawTag(56);
      output.WriteBool(Strikeout);
    }
    if (Script.Length != 0) {
      output.WriteRawTag(66);
      output.WriteString(Script);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public int CalculateSize() {
    // The total must match exactly what WriteTo emits: one tag byte per field (every tag here is
    // below 128), plus 4 for the float, 1 per bool, and a length-prefixed size for each string.
    int size = 0;
    if (Family.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Family);
    }
    if (Size != 0F) {
      size += 1 + 4;
    }
    if (Bold != false) {
      size += 1 + 1;
    }
    if (Italic != false) {
      size += 1 + 1;
    }
    if (Oblique != false) {
      size += 1 + 1;
    }
    if (Underline != false) {
      size += 1 + 1;
    }
    if (Strikeout != false) {
      size += 1 + 1;
    }
    if (Script.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Script);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public void MergeFrom(SettingsFont other) {
    // A null other is ignored. Only non-default values of other overwrite this message, so a merge
    // cannot clear anything: a true Bold here stays true when other.Bold is false.
    if (other == null) {
      return;
    }
    if (other.Family.Length != 0) {
      Family = other.Family;
    }
    if (other.Size != 0F) {
      Size = other.Size;
    }
    if (other.Bold != false) {
      Bold = other.Bold;
    }
    if (other.Italic != false) {
      Italic = other.Italic;
    }
    if (other.Oblique != false) {
      Oblique = other.Oblique;
    }
    if (other.Underline != false) {
      Underline = other.Underline;
    }
    if (other.Strikeout != false) {
      Strikeout = other.Strikeout;
    }
    if (other.Script.Length != 0) {
      Script = other.Script;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop. A field seen twice keeps its
    // last value, and any tag not matched below goes into _unknownFields.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          Family = input.ReadString();
          break;
        }
        case 21: {
          Size = input.ReadFloat();
          break;
        }
        case 24: {
          Bold = input.ReadBool();
          break;
        }
        case 32: {
          Italic = input.ReadBool();
          break;
        }
        case 40: {
          Oblique = input.ReadBool();
          break;
        }
        case 48: {
          Underline = input.ReadBool();
          break;
        }
        case 56: {
          Strikeout = input.ReadBool();
          break;
        }
        case 66: {
          Script = input.ReadString();
          break;
        }
      }
    }
  }

  public SettingsFontImmutable immutable() {
      return new SettingsFontImmutable(this);
  }

  Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => Descriptor;
  [global::System.Diagnostics.DebuggerNonUserCode]
  public static pbr::MessageDescriptor Descriptor {
    // Index 1 must match this message's position among UISettingsReflection's message types;
    // ToString's JSON output and reflection both go through this descriptor.
    get { return UISettingsReflection.Descriptor.MessageTypes[1]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCode]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }
}

#endregion

/// <summary>
/// The wrapper is marked for both .NET serialization and protobuf-net, with name as member 1;
/// ToString returns name as is, including null.
/// </summary>
[Serializable]
[ProtoBuf.ProtoContract]
public class BRIRIBEXFontFamily
{
    [ProtoBuf.ProtoMember(1)]
    public string name { get; set; }

    public override string ToString()
    {
        return this.name;
    }

    public static implicit operator System.Windows.Media.FontFamily(BRIRIBEXFontFamily briribex_font_family) 
    {
        // FontFamilyConverter parses the name string; the as-cast yields null if the result is not
        // a FontFamily.
        return new System.Windows.Media.FontFamilyConverter().ConvertFromString(briribex_font_family.name) 
                                  as System.Windows.Media.FontFamily;
    }
    public static implicit operator System.Drawing.FontFamily(BRIRIBEXFontFamily briribex_font_family) 
    {
        // A null wrapper converts to a null FontFamily.
        if (briribex_font_family == null) { return null; }
        return new System.Drawing.FontFamily(briribex_font_family.name);                                  
    }
    public static implicit operator BRIRIBEXFontFamily(System.Windows.Media.FontFamily swm_font_family) 
    {
        // Null maps to null; otherwise only the first FamilyNames entry is kept.
        if(swm_font_family == null) { return null; }
        return new BRIRIBEXFontFamily() {
             name = swm_font_family.FamilyNames.Values.ElementAt(0)
        };
    }
}


/// <summary>
/// Plain flag holder with no serialization attributes; SettingsFont.style converts between it and
/// the message's own flags.
/// </summary>
public class BRIRIBEXFontStyle
{
    public bool bold { get; set; }
    public bool italic { get; set; }
    public bool oblique { get; set; }
    public bool underline { get; set; }
    public bool strikeout { get; set; }


    public static explicit operator System.Drawing.FontStyle(BRIRIBEXFontStyle briribex_font_style) 
    {
        return (briribex_font_style.bold ? System.Drawing.FontStyle.Bold : 0) 
               | (briribex_font_style.italic || briribex_font_style.oblique ? System.Drawing.FontStyle.Italic : 0) 
               | (briribex_font_style.underline ? System.Drawing.FontStyle.Underline : 0) 
               | (briribex_font_style.strikeout ? System.Drawing.FontStyle.Strikeout : 0);
    }

    /// <summary>
    /// A WPF FontStyle carries only the slant, so bold, underline and strikeout are dropped; when
    /// both italic and oblique are set, italic wins.
    /// </summary>
    public static explicit operator System.Windows.FontStyle(BRIRIBEXFontStyle briribex_font_style) 
    {
        if(briribex_font_style.italic) { return System.Windows.FontStyles.Italic; }
        if(briribex_font_style.oblique) { return System.Windows.FontStyles.Oblique; }
        return System.Windows.FontStyles.Normal;

    }

    public static explicit operator BRIRIBEXFontStyle(System.Windows.FontStyle font_style) 
    {
        // Only Italic or Oblique sets a flag; Normal gives all five flags false.
        if(font_style == System.Windows.FontStyles.Italic) { return new BRIRIBEXFontStyle() { italic = true }; }
        if(font_style == System.Windows.FontStyles.Oblique) {return new BRIRIBEXFontStyle() { oblique = true }; }
        return new BRIRIBEXFontStyle();
    }

    public static explicit operator BRIRIBEXFontStyle(System.Drawing.FontStyle font_style) 
    {
        // System.Drawing.FontStyle has no oblique bit, so oblique is never set here; Regular (0)
        // gives all four mapped flags false.
        return new BRIRIBEXFontStyle() {
                       bold = font_style.HasFlag(System.Drawing.FontStyle.Bold),
                       italic = font_style.HasFlag(System.Drawing.FontStyle.Italic),
                       underline = font_style.HasFlag(System.Drawing.FontStyle.Underline),
                       strikeout = font_style.HasFlag(System.Drawing.FontStyle.Strikeout)
               };
    }
}


[Serializable]
[ProtoBuf.ProtoContract]
public class BRIRIBEXFontWeight
{
    /// <summary>
    /// Holds an OpenType weight as produced by ToOpenTypeWeight, for example 400 for Regular and
    /// 700 for Bold.
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int weight { get; set; }

    public static implicit operator System.Windows.FontWeight(BRIRIBEXFontWeight briribex_font_weight)
    {
        // A null weight falls back to Regular.
        if(briribex_font_weight == null) { return System.Windows.FontWeights.Regular; }
        return System.Windows.FontWeight.FromOpenTypeWeight(briribex_font_weight.weight);
    }

    public static implicit operator System.Drawing.FontStyle(BRIRIBEXFontWeight briribex_font_weight)
    {
        // Only an exact 700 maps to Bold: 600 (SemiBold) or 800 (ExtraBold) both give Regular, as
        // does null.
        if(briribex_font_weight == null || briribex_font_weight.weight != System.Windows.FontWeights.Bold.ToOpenTypeWeight()) { 
            return System.Drawing.FontStyle.Regular; 
        }
        return System.Drawing.FontStyle.Bold;
    }

    public static implicit operator BRIRIBEXFontWeight(System.Windows.FontWeight sw_font_weight)
    {
        return new BRIRIBEXFontWeight() { weight = sw_font_weight.ToOpenTypeWeight() };
    }

    public static implicit operator BRIRIBEXFontWeight(System.Drawing.FontStyle sd_font_style)
    {
        // A flag test, so Bold | Italic gives weight 700.
        return new BRIRIBEXFontWeight() { weight = sd_font_style.HasFlag(System.Drawing.FontStyle.Bold) ? System.Windows.FontWeights.Bold.ToOpenTypeWeight() : System.Windows.FontWeights.Regular.ToOpenTypeWeight() };
    }
}

}
