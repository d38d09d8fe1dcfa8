/*
 * Defines two protobuf message types for ladder display settings: LadderColumnSettings for one
 * column (visibility, width, colors, font) and LadderSettings for the whole ladder (row height,
 * grid color, recentering, initial order choices and five named LadderColumnSettings columns).
 * Each type writes itself in WriteTo with one tag check per field, predicts that output's length
 * in CalculateSize, and rebuilds from bytes in MergeFrom(CodedInputStream), which the static
 * Parser runs on a fresh instance. The values set in OnConstruction are where every new instance
 * starts, including parsed and cloned ones, so a field skipped on write reads back as that value
 * rather than as zero. Tags the reader does not recognize are kept and written back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

using briribex.api;
using briribex;
namespace pelvario.ui
{
    #region Messages

    /// <summary>
    ///Settings of a single column in the ladder
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed partial class LadderColumnSettings : pb::IMessage<LadderColumnSettings>, briribex.api.IImmutableMessage {
        /// <summary>
        /// Holds fields whose tags this class does not recognize, gathered while reading, so
        /// WriteTo can emit them again and Equals and GetHashCode take them into account. It stays
        /// null until such a field is read or merged in.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<LadderColumnSettings> Parser { get { return _parser; } }
        /// <summary>
        /// The parser's factory calls the public constructor, so each parsed column starts with
        /// OnConstruction's Show and Width before the bytes are applied.
        /// </summary>
        private static readonly pb::MessageParser<LadderColumnSettings> _parser = new pb::MessageParser<LadderColumnSettings>(() => new LadderColumnSettings());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
            // Index 7 in the UISettingsReflection file descriptor's message list, while
            // LadderSettings uses index 6. The index has to match this message's position in that
            // descriptor, or reflection and ToString would describe the wrong message.
            get { return global::pelvario.ui.UISettingsReflection.Descriptor.MessageTypes[7]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public LadderColumnSettings() {
            // Runs the OnConstruction defaults below for every way an instance is created, because
            // the copy constructor chains to this one.
            OnConstruction();
        }

        partial void OnConstruction();

        /// <summary>
        /// Every new column starts shown and 50 wide. This includes columns made by the parser, by
        /// Clone and by MergeFrom. Show is written only when false and Width only when not 0, so a
        /// column read back from bytes has Show true unless the input carries an explicit false. A
        /// Width of 0 reads back as 50.
        /// </summary>
        partial void OnConstruction() {
            Show = true;
            Width = 50;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public LadderColumnSettings(LadderColumnSettings other) : this() {
            show_ = other.show_;
            width_ = other.width_;
            // Each nested message goes through its own Clone rather than being assigned by
            // reference.
            Background = other.background_ != null ? other.Background.Clone() : null;
            Foreground = other.foreground_ != null ? other.Foreground.Clone() : null;
            Font = other.font_ != null ? other.Font.Clone() : null;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public LadderColumnSettings Clone() {
            // Builds the copy with the copy constructor, so the clone also passes through
            // OnConstruction before other's values are put in.
            return new LadderColumnSettings(this);
        }

        /// <summary>Field number for the "show" field.</summary>
        public const int ShowFieldNumber = 1;
        /// <summary>
        /// Field 1. It starts true and is written only when false, so among the scalars it is the
        /// one whose non-default value is the one that appears in the bytes.
        /// </summary>
        private bool show_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Show {
            get { return show_; }
            set {
                show_ = value;
            }
        }

        /// <summary>Field number for the "width" field.</summary>
        public const int WidthFieldNumber = 2;
        /// <summary>
        /// Field 2, a uint, so negative widths cannot be stored. The default of 50 is written
        /// because only 0 is skipped.
        /// </summary>
        private uint width_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uint Width {
            get { return width_; }
            set {
                width_ = value;
            }
        }

        /// <summary>Field number for the "background" field.</summary>
        public const int BackgroundFieldNumber = 3;
        /// <summary>
        /// Fields 3 and 4 share the SettingsColor type. A null here means the field is absent: it
        /// is neither written nor hashed, and Equals treats two nulls as equal.
        /// </summary>
        private global::pelvario.ui.SettingsColor background_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::pelvario.ui.SettingsColor Background {
            get { return background_; }
            set {
                background_ = value;
            }
        }

        /// <summary>Field number for the "foreground" field.</summary>
        public const int ForegroundFieldNumber = 4;
        private global::pelvario.ui.SettingsColor foreground_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::pelvario.ui.SettingsColor Foreground {
            get { return foreground_; }
            set {
                foreground_ = value;
            }
        }

        /// <summary>Field number for the "font" field.</summary>
        public const int FontFieldNumber = 5;
        private global::pelvario.ui.SettingsFont font_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::pelvario.ui.SettingsFont Font {
            get { return font_; }
            set {
                font_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
            // Casting with 'as' turns a non-LadderColumnSettings argument into null, which the
            // typed overload reports as not equal.
            return Equals(other as LadderColumnSettings);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(LadderColumnSettings other) {
            // Null is never equal to an instance. A reference to itself returns true at once,
            // without comparing any fields.
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Compares every field, defaults included, so two columns that differ only by Show
            // true or false are unequal.
            if (Show != other.Show) return false;
            if (Width != other.Width) return false;
            // Static object.Equals counts two null colors as equal and a null against a set color
            // as unequal. When both are set, it defers to SettingsColor's own Equals.
            if (!object.Equals(Background, other.Background)) return false;
            if (!object.Equals(Foreground, other.Foreground)) return false;
            if (!object.Equals(Font, other.Font)) return false;
            // Unknown fields count too, so a column read from bytes that carry an unrecognized tag
            // is not equal to an otherwise identical column built in code.
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
            // XORs in only the fields that differ from the zero value, starting from 1. Equal
            // messages give equal hashes because Equals compares the same fields. With Show false
            // and Width 0 and no nested messages or unknowns, the result stays 1.
            int hash = 1;
            if (Show != false) hash ^= Show.GetHashCode();
            if (Width != 0) hash ^= Width.GetHashCode();
            if (background_ != null) hash ^= Background.GetHashCode();
            if (foreground_ != null) hash ^= Foreground.GetHashCode();
            if (font_ != null) hash ^= Font.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
            // Produces JSON text of the current field values, meant for logs and debugging rather
            // than for storage.
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
            // Tag 8 is field 1 as a varint (1 * 8 + 0). A true Show (every column's start) and a
            // zero Width are skipped, so they take no bytes.
            if (Show != true) {
                output.WriteRawTag(8);
                output.WriteBool(Show);
            }
            // Tag 16 is field 2 as a varint (2 * 8 + 0). The value itself is a varint, so 50 takes
            // one byte and 200 takes two.
            if (Width != 0) {
                output.WriteRawTag(16);
                output.WriteUInt32(Width);
            }
            // Tags 26, 34 and 42 are fields 3, 4 and 5 as length-delimited (n * 8 + 2).
            // WriteMessage puts the nested message's length first and then its bytes.
            if (background_ != null) {
                output.WriteRawTag(26);
                output.WriteMessage(Background);
            }
            if (foreground_ != null) {
                output.WriteRawTag(34);
                output.WriteMessage(Foreground);
            }
            if (font_ != null) {
                output.WriteRawTag(42);
                output.WriteMessage(Font);
            }
            // Unknown fields go last, after every known field, in the form they were read.
            if (_unknownFields != null) {
                _unknownFields.WriteTo(output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
            // Must add up exactly what WriteTo emits, field by field under the same conditions.
            // Callers use this count to size buffers and length prefixes.
            int size = 0;
            if (Show != true) {
                // One tag byte plus one byte for the bool.
                size += 1 + 1;
            }
            if (Width != 0) {
                // One tag byte plus the varint length. For example, a Width of 50 adds 1 + 1 = 2,
                // and a Width of 300 adds 1 + 2 = 3.
                size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Width);
            }
            if (background_ != null) {
                // One tag byte plus ComputeMessageSize, which counts the nested message's length
                // prefix as well as its body.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Background);
            }
            if (foreground_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Foreground);
            }
            if (font_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Font);
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(LadderColumnSettings other) {
            // Merging null does nothing.
            if (other == null) {
                return;
            }
            // Scalars are copied only when other holds a non-default value. A Width of 0 in other
            // leaves this column's Width as it was.
            if (other.Show != false) {
                Show = other.Show;
            }
            if (other.Width != 0) {
                Width = other.Width;
            }
            // A nested message present in other is merged into this one's, field by field, instead
            // of replacing it. It is created first if absent here, so existing settings not set in
            // other survive.
            if (other.background_ != null) {
                if (background_ == null) {
                    Background = new global::pelvario.ui.SettingsColor();
                }
                Background.MergeFrom(other.Background);
            }
            if (other.foreground_ != null) {
                if (foreground_ == null) {
                    Foreground = new global::pelvario.ui.SettingsColor();
                }
                Foreground.MergeFrom(other.Foreground);
            }
            if (other.font_ != null) {
                if (font_ == null) {
                    Font = new global::pelvario.ui.SettingsFont();
                }
                Font.MergeFrom(other.Font);
            }
            // Combines both sets of unknown fields. Neither side's unrecognized data is lost.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // Reads until ReadTag returns 0, which marks the end of the input, or the end of the
            // current nested message's length when called through ReadMessage.
            while ((tag = input.ReadTag()) != 0) {
                switch (tag) {
                    default:
                        // Any tag not listed below is stored rather than dropped. That includes a
                        // known field number arriving with a different wire type, since the cases
                        // match whole tags.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    // If a scalar tag appears more than once, the last value read wins.
                    case 8: {
                        Show = input.ReadBool();
                        break;
                    }
                    case 16: {
                        Width = input.ReadUInt32();
                        break;
                    }
                    // A repeated nested field merges into the same instance, because the object is
                    // created only on first sight and later ReadMessage calls fill the existing
                    // one.
                    case 26: {
                        if (background_ == null) {
                            Background = new global::pelvario.ui.SettingsColor();
                        }
                        input.ReadMessage(background_);
                        break;
                    }
                    case 34: {
                        if (foreground_ == null) {
                            Foreground = new global::pelvario.ui.SettingsColor();
                        }
                        input.ReadMessage(foreground_);
                        break;
                    }
                    case 42: {
                        if (font_ == null) {
                            Font = new global::pelvario.ui.SettingsFont();
                        }
                        input.ReadMessage(font_);
                        break;
                    }
                }
            }
        }

        pbr::MessageDescriptor IImmutableMessage.Descriptor {
            get { return Descriptor; }
        }

        /// <summary>
        /// Builds a LadderColumnSettingsImmutable from this instance. Later changes to this object
        /// are separate from that call.
        /// </summary>
        public LadderColumnSettingsImmutable immutable() {
            return new LadderColumnSettingsImmutable(this);
        }
    }

    /// <summary>
    ///Settings for the ladder skin
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed partial class LadderSettings : pb::IMessage<LadderSettings>, briribex.api.IImmutableMessage {
        /// <summary>
        /// Same role as in LadderColumnSettings: unrecognized fields collected on read and
        /// re-emitted by WriteTo.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<LadderSettings> Parser { get { return _parser; } }
        private static readonly pb::MessageParser<LadderSettings> _parser = new pb::MessageParser<LadderSettings>(() => new LadderSettings());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
            // Index 6 in the same UISettingsReflection descriptor list, one before
            // LadderColumnSettings.
            get { return global::pelvario.ui.UISettingsReflection.Descriptor.MessageTypes[6]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public LadderSettings() {
            // Every instance, including parsed and cloned ones, first receives the full set of
            // OnConstruction defaults, nested columns and their colors included.
            OnConstruction();
        }

        partial void OnConstruction();

        partial void OnConstruction() {
            // The three core colors are cast to BRIRIBEXColor once into locals that several
            // columns below reuse. Assigning them to SettingsColor-typed properties only compiles
            // through a conversion to SettingsColor.
            BRIRIBEXColor white = (BRIRIBEXColor) BRIRIBEXCoreColors.white;
            BRIRIBEXColor black = (BRIRIBEXColor) BRIRIBEXCoreColors.black;
            BRIRIBEXColor gray = (BRIRIBEXColor) BRIRIBEXCoreColors.gray_lighter;
            // At this point every column field of a new instance is still null, so all five
            // columns are created here, each starting with Show true and Width 50 from its own
            // constructor.
            if (OrdersColumn == null) OrdersColumn = new global::pelvario.ui.LadderColumnSettings();
            if (BidColumn == null) BidColumn = new global::pelvario.ui.LadderColumnSettings();
            if (AskColumn == null) AskColumn = new global::pelvario.ui.LadderColumnSettings();
            if (PriceColumn == null) PriceColumn = new global::pelvario.ui.LadderColumnSettings();
            if (LastColumn == null) LastColumn = new global::pelvario.ui.LadderColumnSettings();
            // The orders column gets only a background, so its Foreground stays null and is not
            // written.
            OrdersColumn.Background = gray;

            BidColumn.Foreground = white;
            // The bid and ask columns take their backgrounds from BRIRIBEXColors.MarketData with
            // white text. The price and last columns use black on the lighter gray.
            BidColumn.Background = BRIRIBEXColors.MarketData.bid;

            AskColumn.Foreground = BRIRIBEXCoreColors.white;
            AskColumn.Background = BRIRIBEXColors.MarketData.ask;

            PriceColumn.Foreground = black;
            PriceColumn.Background = gray;

            LastColumn.Foreground = black;
            LastColumn.Background = gray;

            // InitialAlgo is non-empty by default and so is written. An InitialAlgo set to "" is
            // skipped on write, and after a round trip it reads back as "LimitOrder".
            InitialAlgo = "LimitOrder";
            // Likewise, a SecondsUntilRecenter of 0 is not written and reads back as 30.
            // TicksUntilRecenter has no default here, so 0 survives a round trip.
            SecondsUntilRecenter = 30;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public LadderSettings(LadderSettings other) : this() {
            // this() has already built the default columns and strings, and each line here
            // replaces them. A column that is null in other makes this copy's column null instead
            // of keeping the default.
            rowHeight_ = other.rowHeight_;
            GridLineColor = other.gridLineColor_ != null ? other.GridLineColor.Clone() : null;
            CalculatorButtons = other.calculatorButtons_ != null ? other.CalculatorButtons.Clone() : null;
            showScrollBar_ = other.showScrollBar_;
            ticksUntilRecenter_ = other.ticksUntilRecenter_;
            secondsUntilRecenter_ = other.secondsUntilRecenter_;
            // Strings are immutable, so assigning the reference directly gives the same result as
            // copying, and it skips the null check of the property setter.
            initialAlgo_ = other.initialAlgo_;
            initialTimeInForce_ = other.initialTimeInForce_;
            defaultOrderSize_ = other.defaultOrderSize_;
            animateRecenter_ = other.animateRecenter_;
            OrdersColumn = other.ordersColumn_ != null ? other.OrdersColumn.Clone() : null;
            BidColumn = other.bidColumn_ != null ? other.BidColumn.Clone() : null;
            AskColumn = other.askColumn_ != null ? other.AskColumn.Clone() : null;
            PriceColumn = other.priceColumn_ != null ? other.PriceColumn.Clone() : null;
            LastColumn = other.lastColumn_ != null ? other.LastColumn.Clone() : null;
            // Carries over the unrecognized fields so the copy writes the same bytes as the
            // original.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public LadderSettings Clone() {
            return new LadderSettings(this);
        }

        /// <summary>Field number for the "row_height" field.</summary>
        public const int RowHeightFieldNumber = 1;
        /// <summary>
        /// Field 1, a double. It is written only when it compares unequal to 0, and it costs a
        /// fixed 9 bytes when written.
        /// </summary>
        private double rowHeight_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public double RowHeight {
            get { return rowHeight_; }
            set {
                rowHeight_ = value;
            }
        }

        /// <summary>Field number for the "grid_line_color" field.</summary>
        public const int GridLineColorFieldNumber = 2;
        private global::pelvario.ui.SettingsColor gridLineColor_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::pelvario.ui.SettingsColor GridLineColor {
            get { return gridLineColor_; }
            set {
                gridLineColor_ = value;
            }
        }

        /// <summary>Field number for the "calculator_buttons" field.</summary>
        public const int CalculatorButtonsFieldNumber = 3;
        private global::pelvario.ui.CalculatorButtons calculatorButtons_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::pelvario.ui.CalculatorButtons CalculatorButtons {
            get { return calculatorButtons_; }
            set {
                calculatorButtons_ = value;
            }
        }

        /// <summary>Field number for the "show_scroll_bar" field.</summary>
        public const int ShowScrollBarFieldNumber = 4;
        /// <summary>
        /// Field 4. It starts false and is written only when true.
        /// </summary>
        private bool showScrollBar_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool ShowScrollBar {
            get { return showScrollBar_; }
            set {
                showScrollBar_ = value;
            }
        }

        /// <summary>Field number for the "ticks_until_recenter" field.</summary>
        public const int TicksUntilRecenterFieldNumber = 5;
        /// <summary>
        /// Fields 5 and 6 are signed int32. A negative value is legal but is encoded as a 10-byte
        /// varint, which CalculateSize accounts for through ComputeInt32Size.
        /// </summary>
        private int ticksUntilRecenter_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int TicksUntilRecenter {
            get { return ticksUntilRecenter_; }
            set {
                ticksUntilRecenter_ = value;
            }
        }

        /// <summary>Field number for the "seconds_until_recenter" field.</summary>
        public const int SecondsUntilRecenterFieldNumber = 6;
        private int secondsUntilRecenter_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int SecondsUntilRecenter {
            get { return secondsUntilRecenter_; }
            set {
                secondsUntilRecenter_ = value;
            }
        }

        /// <summary>Field number for the "initial_algo" field.</summary>
        public const int InitialAlgoFieldNumber = 7;
        /// <summary>
        /// Starts as "" from the initializer. OnConstruction then replaces it with "LimitOrder"
        /// before any caller sees the instance.
        /// </summary>
        private string initialAlgo_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string InitialAlgo {
            get { return initialAlgo_; }
            set {
                // Null is rejected with an exception, so the getter never returns null and the
                // Length checks in GetHashCode, WriteTo and MergeFrom never run into a null.
                initialAlgo_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "initial_time_in_force" field.</summary>
        public const int InitialTimeInForceFieldNumber = 8;
        /// <summary>
        /// Has no default in OnConstruction, so it stays "" and is not written until a caller sets
        /// it.
        /// </summary>
        private string initialTimeInForce_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string InitialTimeInForce {
            get { return initialTimeInForce_; }
            set {
                initialTimeInForce_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>Field number for the "default_order_size" field.</summary>
        public const int DefaultOrderSizeFieldNumber = 9;
        /// <summary>
        /// Field 9, unsigned. Zero means absent on the wire.
        /// </summary>
        private uint defaultOrderSize_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uint DefaultOrderSize {
            get { return defaultOrderSize_; }
            set {
                defaultOrderSize_ = value;
            }
        }

        /// <summary>Field number for the "animate_recenter" field.</summary>
        public const int AnimateRecenterFieldNumber = 10;
        private bool animateRecenter_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool AnimateRecenter {
            get { return animateRecenter_; }
            set {
                animateRecenter_ = value;
            }
        }

        /// <summary>Field number for the "orders_column" field.</summary>
        public const int OrdersColumnFieldNumber = 50;
        /// <summary>
        /// Fields 50 to 54 hold the five columns. Their field numbers are above 15, so each needs a
        /// two-byte tag, whereas fields 1 to 15 fit in one byte.
        /// </summary>
        private global::pelvario.ui.LadderColumnSettings ordersColumn_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::pelvario.ui.LadderColumnSettings OrdersColumn {
            get { return ordersColumn_; }
            set {
                ordersColumn_ = value;
            }
        }

        /// <summary>Field number for the "bid_column" field.</summary>
        public const int BidColumnFieldNumber = 51;
        private global::pelvario.ui.LadderColumnSettings bidColumn_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::pelvario.ui.LadderColumnSettings BidColumn {
            get { return bidColumn_; }
            set {
                bidColumn_ = value;
            }
        }

        /// <summary>Field number for the "ask_column" field.</summary>
        public const int AskColumnFieldNumber = 52;
        private global::pelvario.ui.LadderColumnSettings askColumn_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::pelvario.ui.LadderColumnSettings AskColumn {
            get { return askColumn_; }
            set {
                askColumn_ = value;
            }
        }

        /// <summary>Field number for the "price_column" field.</summary>
        public const int PriceColumnFieldNumber = 53;
        private global::pelvario.ui.LadderColumnSettings priceColumn_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::pelvario.ui.LadderColumnSettings PriceColumn {
            get { return priceColumn_; }
            set {
                priceColumn_ = value;
            }
        }

        /// <summary>Field number for the "last_column" field.</summary>
        public const int LastColumnFieldNumber = 54;
        private global::pelvario.ui.LadderColumnSettings lastColumn_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::pelvario.ui.LadderColumnSettings LastColumn {
            get { return lastColumn_; }
            set {
                lastColumn_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
            // Any argument that is not a LadderSettings becomes null and compares unequal.
            return Equals(other as LadderSettings);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(LadderSettings other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Compares the doubles by their bits rather than with ==, so two NaN values with the
            // same bits count as equal, and 0.0 and -0.0 count as different.
            if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(RowHeight, other.RowHeight)) return false;
            if (!object.Equals(GridLineColor, other.GridLineColor)) return false;
            if (!object.Equals(CalculatorButtons, other.CalculatorButtons)) return false;
            if (ShowScrollBar != other.ShowScrollBar) return false;
            if (TicksUntilRecenter != other.TicksUntilRecenter) return false;
            if (SecondsUntilRecenter != other.SecondsUntilRecenter) return false;
            // C# string != compares characters ordinally, so the comparison is case-sensitive.
            if (InitialAlgo != other.InitialAlgo) return false;
            if (InitialTimeInForce != other.InitialTimeInForce) return false;
            if (DefaultOrderSize != other.DefaultOrderSize) return false;
            if (AnimateRecenter != other.AnimateRecenter) return false;
            // Column comparison defers to LadderColumnSettings.Equals, which also compares the
            // nested colors and fonts and the unknown fields.
            if (!object.Equals(OrdersColumn, other.OrdersColumn)) return false;
            if (!object.Equals(BidColumn, other.BidColumn)) return false;
            if (!object.Equals(AskColumn, other.AskColumn)) return false;
            if (!object.Equals(PriceColumn, other.PriceColumn)) return false;
            if (!object.Equals(LastColumn, other.LastColumn)) return false;
            // A settings object parsed with unrecognized tags is not equal to one built in code
            // that has the same known values.
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
            // Same XOR scheme as the column class. Only non-default fields contribute, and
            // RowHeight is hashed by its bits to stay consistent with the bitwise Equals above.
            int hash = 1;
            if (RowHeight != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(RowHeight);
            if (gridLineColor_ != null) hash ^= GridLineColor.GetHashCode();
            if (calculatorButtons_ != null) hash ^= CalculatorButtons.GetHashCode();
            if (ShowScrollBar != false) hash ^= ShowScrollBar.GetHashCode();
            if (TicksUntilRecenter != 0) hash ^= TicksUntilRecenter.GetHashCode();
            if (SecondsUntilRecenter != 0) hash ^= SecondsUntilRecenter.GetHashCode();
            // Only non-empty strings are hashed, which matches the write rule that skips empty
            // strings.
            if (InitialAlgo.Length != 0) hash ^= InitialAlgo.GetHashCode();
            if (InitialTimeInForce.Length != 0) hash ^= InitialTimeInForce.GetHashCode();
            if (DefaultOrderSize != 0) hash ^= DefaultOrderSize.GetHashCode();
            if (AnimateRecenter != false) hash ^= AnimateRecenter.GetHashCode();
            if (ordersColumn_ != null) hash ^= OrdersColumn.GetHashCode();
            if (bidColumn_ != null) hash ^= BidColumn.GetHashCode();
            if (askColumn_ != null) hash ^= AskColumn.GetHashCode();
            if (priceColumn_ != null) hash ^= PriceColumn.GetHashCode();
            if (lastColumn_ != null) hash ^= LastColumn.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
            // Tag 9 is field 1 with wire type 1, fixed 64-bit (1 * 8 + 1), so the double goes out
            // as eight raw bytes.
            if (RowHeight != 0D) {
                output.WriteRawTag(9);
                output.WriteDouble(RowHeight);
            }
            if (gridLineColor_ != null) {
                // Tag 18 is field 2 as length-delimited (2 * 8 + 2), and 26 is field 3 in the same
                // way.
                output.WriteRawTag(18);
                output.WriteMessage(GridLineColor);
            }
            if (calculatorButtons_ != null) {
                output.WriteRawTag(26);
                output.WriteMessage(CalculatorButtons);
            }
            if (ShowScrollBar != false) {
                // Tags 32, 40 and 48 are fields 4, 5 and 6 as varints (n * 8 + 0).
                output.WriteRawTag(32);
                output.WriteBool(ShowScrollBar);
            }
            if (TicksUntilRecenter != 0) {
                output.WriteRawTag(40);
                output.WriteInt32(TicksUntilRecenter);
            }
            if (SecondsUntilRecenter != 0) {
                output.WriteRawTag(48);
                output.WriteInt32(SecondsUntilRecenter);
            }
            if (InitialAlgo.Length != 0) {
                // Tags 58 and 66 are fields 7 and 8 as length-delimited. WriteString puts the
                // UTF-8 byte length first, then the bytes.
                output.WriteRawTag(58);
                output.WriteString(InitialAlgo);
            }
            if (InitialTimeInForce.Length != 0) {
                output.WriteRawTag(66);
                output.WriteString(InitialTimeInForce);
            }
            if (DefaultOrderSize != 0) {
                // Tags 72 and 80 are fields 9 and 10 as varints.
                output.WriteRawTag(72);
                output.WriteUInt32(DefaultOrderSize);
            }
            if (AnimateRecenter != false) {
                output.WriteRawTag(80);
                output.WriteBool(AnimateRecenter);
            }
            if (ordersColumn_ != null) {
                // Field 50 as length-delimited is 50 * 8 + 2 = 402. As a varint that is the low
                // seven bits 18 with the continuation bit set (146), followed by 402 >> 7 = 3. The
                // next four columns follow the same pattern: 410, 418, 426 and 434 give 154, 162,
                // 170 and 178, each followed by 3.
                output.WriteRawTag(146, 3);
                output.WriteMessage(OrdersColumn);
            }
            if (bidColumn_ != null) {
                // Because OnConstruction creates every column, a default LadderSettings writes all
                // five column entries, each carrying its default colors and a Width of 50.
                output.WriteRawTag(154, 3);
                output.WriteMessage(BidColumn);
            }
            if (askColumn_ != null) {
                output.WriteRawTag(162, 3);
                output.WriteMessage(AskColumn);
            }
            if (priceColumn_ != null) {
                output.WriteRawTag(170, 3);
                output.WriteMessage(PriceColumn);
            }
            if (lastColumn_ != null) {
                output.WriteRawTag(178, 3);
                output.WriteMessage(LastColumn);
            }
            if (_unknownFields != null) {
                // Unrecognized fields are appended after all known fields.
                _unknownFields.WriteTo(output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
            // Must match WriteTo exactly. Any field added there needs the same condition and byte
            // count here.
            int size = 0;
            if (RowHeight != 0D) {
                // One tag byte plus the eight fixed bytes of the double.
                size += 1 + 8;
            }
            if (gridLineColor_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(GridLineColor);
            }
            if (calculatorButtons_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(CalculatorButtons);
            }
            if (ShowScrollBar != false) {
                size += 1 + 1;
            }
            if (TicksUntilRecenter != 0) {
                // For example, a TicksUntilRecenter of 5 adds 1 + 1 = 2, a value of 300 adds 1 + 2
                // = 3, and -1 adds 1 + 10 = 11.
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(TicksUntilRecenter);
            }
            if (SecondsUntilRecenter != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(SecondsUntilRecenter);
            }
            if (InitialAlgo.Length != 0) {
                // ComputeStringSize counts the UTF-8 bytes plus their length prefix. "LimitOrder"
                // is 10 bytes, so it adds 1 + 1 + 10 = 12.
                size += 1 + pb::CodedOutputStream.ComputeStringSize(InitialAlgo);
            }
            if (InitialTimeInForce.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(InitialTimeInForce);
            }
            if (DefaultOrderSize != 0) {
                size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DefaultOrderSize);
            }
            if (AnimateRecenter != false) {
                size += 1 + 1;
            }
            if (ordersColumn_ != null) {
                // Two tag bytes (146, 3 and the like) for fields 50 to 54, plus the nested message
                // with its length prefix.
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(OrdersColumn);
            }
            if (bidColumn_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(BidColumn);
            }
            if (askColumn_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(AskColumn);
            }
            if (priceColumn_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(PriceColumn);
            }
            if (lastColumn_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastColumn);
            }
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(LadderSettings other) {
            // Merging null does nothing.
            if (other == null) {
                return;
            }
            // Only non-default scalars in other are copied. RowHeight 0, ShowScrollBar false,
            // empty strings and zero counts in other leave this object's values unchanged.
            if (other.RowHeight != 0D) {
                RowHeight = other.RowHeight;
            }
            // A nested message is merged field by field into the existing one, which is created
            // first if missing, instead of being replaced.
            if (other.gridLineColor_ != null) {
                if (gridLineColor_ == null) {
                    GridLineColor = new global::pelvario.ui.SettingsColor();
                }
                GridLineColor.MergeFrom(other.GridLineColor);
            }
            if (other.calculatorButtons_ != null) {
                if (calculatorButtons_ == null) {
                    CalculatorButtons = new global::pelvario.ui.CalculatorButtons();
                }
                CalculatorButtons.MergeFrom(other.CalculatorButtons);
            }
            if (other.ShowScrollBar != false) {
                ShowScrollBar = other.ShowScrollBar;
            }
            if (other.TicksUntilRecenter != 0) {
                TicksUntilRecenter = other.TicksUntilRecenter;
            }
            if (other.SecondsUntilRecenter != 0) {
                SecondsUntilRecenter = other.SecondsUntilRecenter;
            }
            // Because every instance starts with "LimitOrder", merging from a freshly built other
            // sets InitialAlgo to "LimitOrder" here as well.
            if (other.InitialAlgo.Length != 0) {
                InitialAlgo = other.InitialAlgo;
            }
            if (other.InitialTimeInForce.Length != 0) {
                InitialTimeInForce = other.InitialTimeInForce;
            }
            if (other.DefaultOrderSize != 0) {
                DefaultOrderSize = other.DefaultOrderSize;
            }
            if (other.AnimateRecenter != false) {
                AnimateRecenter = other.AnimateRecenter;
            }
            // The columns of other are always present unless a caller nulled them, so a merge
            // normally reaches each of the five LadderColumnSettings.MergeFrom calls.
            if (other.ordersColumn_ != null) {
                if (ordersColumn_ == null) {
                    OrdersColumn = new global::pelvario.ui.LadderColumnSettings();
                }
                OrdersColumn.MergeFrom(other.OrdersColumn);
            }
            if (other.bidColumn_ != null) {
                if (bidColumn_ == null) {
                    BidColumn = new global::pelvario.ui.LadderColumnSettings();
                }
                BidColumn.MergeFrom(other.BidColumn);
            }
            if (other.askColumn_ != null) {
                if (askColumn_ == null) {
                    AskColumn = new global::pelvario.ui.LadderColumnSettings();
                }
                AskColumn.MergeFrom(other.AskColumn);
            }
            if (other.priceColumn_ != null) {
                if (priceColumn_ == null) {
                    PriceColumn = new global::pelvario.ui.LadderColumnSettings();
                }
                PriceColumn.MergeFrom(other.PriceColumn);
            }
            if (other.lastColumn_ != null) {
                if (lastColumn_ == null) {
                    LastColumn = new global::pelvario.ui.LadderColumnSettings();
                }
                LastColumn.MergeFrom(other.LastColumn);
            }
            // Keeps the unknown fields from both sides.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // Reads tag by tag until ReadTag returns 0 at the end of the input or of the enclosing
            // nested message.
            while ((tag = input.ReadTag()) != 0) {
                switch (tag) {
                    default:
                        // Unlisted tags, or known field numbers arriving with a different wire
                        // type, are kept in _unknownFields rather than dropped.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 9: {
                        // Tag 9 carries eight fixed bytes, read here as a double.
                        RowHeight = input.ReadDouble();
                        break;
                    }
                    case 18: {
                        if (gridLineColor_ == null) {
                            GridLineColor = new global::pelvario.ui.SettingsColor();
                        }
                        input.ReadMessage(gridLineColor_);
                        break;
                    }
                    case 26: {
                        if (calculatorButtons_ == null) {
                            CalculatorButtons = new global::pelvario.ui.CalculatorButtons();
                        }
                        input.ReadMessage(calculatorButtons_);
                        break;
                    }
                    case 32: {
                        ShowScrollBar = input.ReadBool();
                        break;
                    }
                    case 40: {
                        TicksUntilRecenter = input.ReadInt32();
                        break;
                    }
                    case 48: {
                        SecondsUntilRecenter = input.ReadInt32();
                        break;
                    }
                    case 58: {
                        // Any string read from the input replaces the current value, including the
                        // "LimitOrder" default. An input without tag 58 leaves that default in
                        // place.
                        InitialAlgo = input.ReadString();
                        break;
                    }
                    case 66: {
                        InitialTimeInForce = input.ReadString();
                        break;
                    }
                    case 72: {
                        DefaultOrderSize = input.ReadUInt32();
                        break;
                    }
                    case 80: {
                        AnimateRecenter = input.ReadBool();
                        break;
                    }
                    // ReadTag returns the whole decoded tag, so the two bytes 146, 3 arrive as the
                    // single value 402, the tag for field 50.
                    case 402: {
                        if (ordersColumn_ == null) {
                            OrdersColumn = new global::pelvario.ui.LadderColumnSettings();
                        }
                        // Reads into the column that already exists from OnConstruction. Values in
                        // the bytes overwrite that column's defaults, and anything the bytes leave
                        // out keeps its default color or width.
                        input.ReadMessage(ordersColumn_);
                        break;
                    }
                    case 410: {
                        if (bidColumn_ == null) {
                            BidColumn = new global::pelvario.ui.LadderColumnSettings();
                        }
                        input.ReadMessage(bidColumn_);
                        break;
                    }
                    case 418: {
                        if (askColumn_ == null) {
                            AskColumn = new global::pelvario.ui.LadderColumnSettings();
                        }
                        input.ReadMessage(askColumn_);
                        break;
                    }
                    case 426: {
                        if (priceColumn_ == null) {
                            PriceColumn = new global::pelvario.ui.LadderColumnSettings();
                        }
                        input.ReadMessage(priceColumn_);
                        break;
                    }
                    case 434: {
                        if (lastColumn_ == null) {
                            LastColumn = new global::pelvario.ui.LadderColumnSettings();
                        }
                        input.ReadMessage(lastColumn_);
                        break;
                    }
                }
            }
        }

        pbr::MessageDescriptor IImmutableMessage.Descriptor {
            get { return Descriptor; }
        }

        /// <summary>
        /// Builds a LadderSettingsImmutable from this instance. The LadderColumnSettings
        /// counterpart is immutable() on that class.
        /// </summary>
        public LadderSettingsImmutable immutable() {
            return new LadderSettingsImmutable(this);
        }
    }

    #endregion

}

#endregion Designer generated code
