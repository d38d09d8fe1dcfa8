/*
 * Defines a protobuf-net message that carries one contract's descriptive and trading attributes,
 * plus a nested MarginStyle enum. Required members are plain auto-properties that are written even
 * when they hold their type's default. Optional scalars and strings live in nullable private
 * fields. Their properties substitute a default when the field is null and are paired with
 * ShouldSerialize/Reset methods, which protobuf-net finds by name to decide whether to emit a
 * field and to clear it. Fields the class does not declare are kept in the extension object it
 * exposes through IExtensible, so they survive a read followed by a write.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace metadata_2
{
    /// <summary>
    /// Each member's wire tag is the number in its ProtoMember attribute, not its place in the
    /// class. So members sit out of tag order (70 right after 2, 82 before 49) without changing the
    /// encoding, but renumbering a member changes how data that is already encoded is read.
    /// </summary>
    [ProtoContract]
    public class ContractMetadata : IExtensible
    {
        /// <summary>
        /// Holds unknown fields read from the wire; it starts null and is allocated only when the
        /// extension call below is asked to create it.
        /// </summary>
        private IExtension __pbn__extensionData;
        /// <summary>
        /// A null backing field means the value was never set or was absent on the wire, which
        /// differs from holding the type's default; an explicit 0 or false stored here still counts
        /// as present.
        /// </summary>
        private string __pbn__quarevia_contract_symbol;
        private string __pbn__extended_description;
        private bool? __pbn__is_most_active;
        private long? __pbn__last_trading_date;
        private long? __pbn__first_notice_date;
        private string __pbn__underlying_contract_symbol;
        private uint? __pbn__margin_style;
        private string __pbn__mic;
        private string __pbn__mic_description;
        private long? __pbn__market_data_delay;
        private long? __pbn__end_of_day_delay;
        private int? __pbn__strike;
        private double? __pbn__strike_price;
        private string __pbn__dialect_id;
        private string __pbn__contract_size;
        private uint? __pbn__position_tracking;
        private bool? __pbn__speculation_type_required;
        private string __pbn__maturity_month_year;
        private long? __pbn__maturity_date;
        private PriceDisplayMode? __pbn__price_display_mode;
        private string __pbn__foreign_currency;
        private int? __pbn__volume_display_exponent;
        private bool? __pbn__has_inverted_price_ladder;
        private uint? __pbn__dom_ladder_compression_ratio;
        private bool? __pbn__expect_off_tick_prices;
        private bool? __pbn__has_exchange_volume;
        private bool? __pbn__has_yields;
        private string __pbn__isin;
        private double? __pbn__initial_margin;
        private double? __pbn__maintenance_margin;
        private long? __pbn__last_delivery_date;
        private uint? __pbn__listing_period_type;
        private uint? __pbn__listing_period_value;
        private string __pbn__symbol_id;
        private bool? __pbn__deleted;
        private int? __pbn__contributor_group_id;
        private uint? __pbn__source_contract_id;
        private string __pbn__issuer;
        private string __pbn__option_maturity_id;
        private int? __pbn__market_state_group_id;
        private uint? __pbn__settlement_method;
        private uint? __pbn__exercise_style;
        private uint? __pbn__pricing_convention;
        private bool? __pbn__is_user_defined_instrument;
        private string __pbn__quoted_in;
        private string __pbn__product_symbol_id;
        private uint? __pbn__hedge_with_contract_id;
        private uint? __pbn__actual_future_contract_id;
        private int? __pbn__exchange_id;
        private bool? __pbn__supports_continuation;
        private uint? __pbn__instrument_business_type_id;
        private uint? __pbn__open_close_type;

        /// <summary>
        /// protobuf-net uses this to store and read unknown fields. With createIfMissing false it
        /// can return null when none were seen; with true it allocates one into the backing field
        /// by reference, so later calls share the same object.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        /// <summary>
        /// Required members have no presence tracking: protobuf-net writes them even at 0 or false,
        /// so a new instance emits contract_id 0 unless it is set.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public uint contract_id { get; set; }

        /// <summary>
        /// A required string with no fallback getter: unlike the optional strings below, it reads
        /// as null on a fresh instance rather than as an empty string.
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        public string contract_symbol { get; set; }

        /// <summary>
        /// The getter turns a null backing field into an empty string, so callers never get null.
        /// For example, after reading a message without tag 70 the property returns an empty string
        /// while the backing field stays null.
        /// </summary>
        [ProtoMember(70)]
        [DefaultValue("")]
        public string quarevia_contract_symbol
        {
            get { return __pbn__quarevia_contract_symbol ?? ""; }
            set { __pbn__quarevia_contract_symbol = value; }
        }
        public bool ShouldSerializecqg_contract_symbol() { return __pbn__quarevia_contract_symbol != null; }
        public void Resetcqg_contract_symbol() { __pbn__quarevia_contract_symbol = null; }

        /// <summary>
        /// A double with no nullable backing field, so it reads as 0.0 when never set and is still
        /// written.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public double correct_price_scale { get; set; }

        [ProtoMember(4, IsRequired = true)]
        public uint display_price_scale { get; set; }

        [ProtoMember(5, IsRequired = true)]
        public string description { get; set; }

        /// <summary>
        /// Marked Obsolete, so code that touches the property compiles with a warning, but it is
        /// still read and written under tag 43 like the other optional strings.
        /// </summary>
        [ProtoMember(43)]
        [DefaultValue("")]
        [System.Obsolete]
        public string extended_description
        {
            get { return __pbn__extended_description ?? ""; }
            set { __pbn__extended_description = value; }
        }
        /// <summary>
        /// protobuf-net consults ShouldSerialize{Name} before writing the member; here it returns
        /// false only while the backing field is null, so an explicitly set empty string still
        /// counts as present.
        /// </summary>
        public bool ShouldSerializeextended_description() { return __pbn__extended_description != null; }
        /// <summary>
        /// Reset{Name} returns the field to absent: the property then reads as an empty string
        /// again and ShouldSerializeextended_description returns false.
        /// </summary>
        public void Resetextended_description() { __pbn__extended_description = null; }

        [ProtoMember(6, IsRequired = true)]
        public string title { get; set; }

        /// <summary>
        /// A required double that is always written; tick_sizes_by_price further down is a separate
        /// repeated field on tag 23.
        /// </summary>
        [ProtoMember(7, IsRequired = true)]
        public double tick_size { get; set; }

        [ProtoMember(8, IsRequired = true)]
        public string currency { get; set; }

        [ProtoMember(9, IsRequired = true)]
        public double tick_value { get; set; }

        [ProtoMember(10, IsRequired = true)]
        public string cfi_code { get; set; }

        /// <summary>
        /// Unset reads as false, the same as an explicit false; only ShouldSerializeis_most_active
        /// tells them apart, because only the nullable field records whether a value arrived.
        /// </summary>
        [ProtoMember(11)]
        public bool is_most_active
        {
            get { return __pbn__is_most_active.GetValueOrDefault(); }
            set { __pbn__is_most_active = value; }
        }
        public bool ShouldSerializeis_most_active() { return __pbn__is_most_active.HasValue; }
        public void Resetis_most_active() { __pbn__is_most_active = null; }

        /// <summary>
        /// ZigZag maps signed values to unsigned varints so that small negatives stay short: 0
        /// becomes 0, -1 becomes 1, 1 becomes 2, -2 becomes 3. Without it a negative long takes ten
        /// bytes. Changing the DataFormat changes the bytes, so data encoded the other way would no
        /// longer read correctly.
        /// </summary>
        [ProtoMember(12, DataFormat = DataFormat.ZigZag)]
        public long last_trading_date
        {
            get { return __pbn__last_trading_date.GetValueOrDefault(); }
            set { __pbn__last_trading_date = value; }
        }
        public bool ShouldSerializelast_trading_date() { return __pbn__last_trading_date.HasValue; }
        public void Resetlast_trading_date() { __pbn__last_trading_date = null; }

        [ProtoMember(13, DataFormat = DataFormat.ZigZag)]
        public long first_notice_date
        {
            get { return __pbn__first_notice_date.GetValueOrDefault(); }
            set { __pbn__first_notice_date = value; }
        }
        public bool ShouldSerializefirst_notice_date() { return __pbn__first_notice_date.HasValue; }
        public void Resetfirst_notice_date() { __pbn__first_notice_date = null; }

        [ProtoMember(14)]
        [DefaultValue("")]
        public string underlying_contract_symbol
        {
            get { return __pbn__underlying_contract_symbol ?? ""; }
            set { __pbn__underlying_contract_symbol = value; }
        }
        public bool ShouldSerializeunderlying_contract_symbol() { return __pbn__underlying_contract_symbol != null; }
        public void Resetunderlying_contract_symbol() { __pbn__underlying_contract_symbol = null; }

        /// <summary>
        /// Unsigned fields use the plain varint encoding without ZigZag; an unset value reads as 0.
        /// </summary>
        [ProtoMember(15)]
        public uint margin_style
        {
            get { return __pbn__margin_style.GetValueOrDefault(); }
            set { __pbn__margin_style = value; }
        }
        public bool ShouldSerializemargin_style() { return __pbn__margin_style.HasValue; }
        public void Resetmargin_style() { __pbn__margin_style = null; }

        [ProtoMember(16, IsRequired = true)]
        public string instrument_group_name { get; set; }

        /// <summary>
        /// Required and ZigZag-encoded, so it is written even at 0, and a value of -1 costs a
        /// single byte.
        /// </summary>
        [ProtoMember(17, DataFormat = DataFormat.ZigZag, IsRequired = true)]
        public int session_info_id { get; set; }

        [ProtoMember(18)]
        [DefaultValue("")]
        public string mic
        {
            get { return __pbn__mic ?? ""; }
            set { __pbn__mic = value; }
        }
        public bool ShouldSerializemic() { return __pbn__mic != null; }
        public void Resetmic() { __pbn__mic = null; }

        [ProtoMember(44)]
        [DefaultValue("")]
        public string mic_description
        {
            get { return __pbn__mic_description ?? ""; }
            set { __pbn__mic_description = value; }
        }
        public bool ShouldSerializemic_description() { return __pbn__mic_description != null; }
        public void Resetmic_description() { __pbn__mic_description = null; }

        [ProtoMember(20, DataFormat = DataFormat.ZigZag)]
        public long market_data_delay
        {
            get { return __pbn__market_data_delay.GetValueOrDefault(); }
            set { __pbn__market_data_delay = value; }
        }
        public bool ShouldSerializemarket_data_delay() { return __pbn__market_data_delay.HasValue; }
        public void Resetmarket_data_delay() { __pbn__market_data_delay = null; }

        /// <summary>
        /// Declared next to market_data_delay but carried on tag 59; the two delays are separate
        /// nullable fields, and each can be absent on its own.
        /// </summary>
        [ProtoMember(59, DataFormat = DataFormat.ZigZag)]
        public long end_of_day_delay
        {
            get { return __pbn__end_of_day_delay.GetValueOrDefault(); }
            set { __pbn__end_of_day_delay = value; }
        }
        public bool ShouldSerializeend_of_day_delay() { return __pbn__end_of_day_delay.HasValue; }
        public void Resetend_of_day_delay() { __pbn__end_of_day_delay = null; }

        [ProtoMember(21, IsRequired = true)]
        public string short_instrument_group_name { get; set; }

        [ProtoMember(22, IsRequired = true)]
        public string instrument_group_description { get; set; }

        /// <summary>
        /// strike (ZigZag int, tag 26) and strike_price (double, tag 27) are stored separately;
        /// setting one leaves the other absent, and that one then reads as 0.
        /// </summary>
        [ProtoMember(26, DataFormat = DataFormat.ZigZag)]
        public int strike
        {
            get { return __pbn__strike.GetValueOrDefault(); }
            set { __pbn__strike = value; }
        }
        public bool ShouldSerializestrike() { return __pbn__strike.HasValue; }
        public void Resetstrike() { __pbn__strike = null; }

        [ProtoMember(27)]
        public double strike_price
        {
            get { return __pbn__strike_price.GetValueOrDefault(); }
            set { __pbn__strike_price = value; }
        }
        public bool ShouldSerializestrike_price() { return __pbn__strike_price.HasValue; }
        public void Resetstrike_price() { __pbn__strike_price = null; }

        [ProtoMember(28)]
        [DefaultValue("")]
        public string dialect_id
        {
            get { return __pbn__dialect_id ?? ""; }
            set { __pbn__dialect_id = value; }
        }
        public bool ShouldSerializedialect_id() { return __pbn__dialect_id != null; }
        public void Resetdialect_id() { __pbn__dialect_id = null; }

        [ProtoMember(29, IsRequired = true)]
        public string country_code { get; set; }

        /// <summary>
        /// A nested message with no backing field: null means no strategy definition, and
        /// protobuf-net writes nothing for tag 30 while it is null.
        /// </summary>
        [ProtoMember(30)]
        public strategy_definition_2.StrategyDefinition strategy_definition { get; set; }

        [ProtoMember(31)]
        [DefaultValue("")]
        public string contract_size
        {
            get { return __pbn__contract_size ?? ""; }
            set { __pbn__contract_size = value; }
        }
        public bool ShouldSerializecontract_size() { return __pbn__contract_size != null; }
        public void Resetcontract_size() { __pbn__contract_size = null; }

        [ProtoMember(32)]
        public uint position_tracking
        {
            get { return __pbn__position_tracking.GetValueOrDefault(); }
            set { __pbn__position_tracking = value; }
        }
        public bool ShouldSerializeposition_tracking() { return __pbn__position_tracking.HasValue; }
        public void Resetposition_tracking() { __pbn__position_tracking = null; }

        /// <summary>
        /// DefaultValue(false) matches what the getter returns when the backing field is null.
        /// </summary>
        [ProtoMember(33)]
        [DefaultValue(false)]
        public bool speculation_type_required
        {
            get { return __pbn__speculation_type_required.GetValueOrDefault(); }
            set { __pbn__speculation_type_required = value; }
        }
        public bool ShouldSerializespeculation_type_required() { return __pbn__speculation_type_required.HasValue; }
        public void Resetspeculation_type_required() { __pbn__speculation_type_required = null; }

        /// <summary>
        /// maturity_month_year (string, tag 34) and maturity_date (ZigZag long, tag 53) are
        /// independent optional fields, so either can be present without the other.
        /// </summary>
        [ProtoMember(34)]
        [DefaultValue("")]
        public string maturity_month_year
        {
            get { return __pbn__maturity_month_year ?? ""; }
            set { __pbn__maturity_month_year = value; }
        }
        public bool ShouldSerializematurity_month_year() { return __pbn__maturity_month_year != null; }
        public void Resetmaturity_month_year() { __pbn__maturity_month_year = null; }

        [ProtoMember(53, DataFormat = DataFormat.ZigZag)]
        public long maturity_date
        {
            get { return __pbn__maturity_date.GetValueOrDefault(); }
            set { __pbn__maturity_date = value; }
        }
        public bool ShouldSerializematurity_date() { return __pbn__maturity_date.HasValue; }
        public void Resetmaturity_date() { __pbn__maturity_date = null; }

        /// <summary>
        /// When unset, the getter returns default(PriceDisplayMode), the enum's zero value; the
        /// nullable backing field is what records whether a mode was actually given.
        /// </summary>
        [ProtoMember(35)]
        [DefaultValue(PriceDisplayMode.PRICE_DISPLAY_MODE_NUMERATOR)]
        public PriceDisplayMode price_display_mode
        {
            get { return __pbn__price_display_mode.GetValueOrDefault(); }
            set { __pbn__price_display_mode = value; }
        }
        public bool ShouldSerializeprice_display_mode() { return __pbn__price_display_mode.HasValue; }
        public void Resetprice_display_mode() { __pbn__price_display_mode = null; }

        [ProtoMember(39)]
        [DefaultValue("")]
        public string foreign_currency
        {
            get { return __pbn__foreign_currency ?? ""; }
            set { __pbn__foreign_currency = value; }
        }
        public bool ShouldSerializeforeign_currency() { return __pbn__foreign_currency != null; }
        public void Resetforeign_currency() { __pbn__foreign_currency = null; }

        /// <summary>
        /// An obsolete nested Decimal message: it is null when absent, and any use compiles with a
        /// warning.
        /// </summary>
        [ProtoMember(40)]
        [System.Obsolete]
        public quarevia.Decimal volume_scale { get; set; }

        /// <summary>
        /// A signed exponent encoded with ZigZag, so -2 travels as varint 3 in one byte; unset
        /// reads as 0, matching its DefaultValue.
        /// </summary>
        [ProtoMember(41, DataFormat = DataFormat.ZigZag)]
        [DefaultValue(0)]
        public int volume_display_exponent
        {
            get { return __pbn__volume_display_exponent.GetValueOrDefault(); }
            set { __pbn__volume_display_exponent = value; }
        }
        public bool ShouldSerializevolume_display_exponent() { return __pbn__volume_display_exponent.HasValue; }
        public void Resetvolume_display_exponent() { __pbn__volume_display_exponent = null; }

        [ProtoMember(42)]
        public quarevia.Decimal trade_size_increment { get; set; }

        [ProtoMember(60)]
        public bool has_inverted_price_ladder
        {
            get { return __pbn__has_inverted_price_ladder.GetValueOrDefault(); }
            set { __pbn__has_inverted_price_ladder = value; }
        }
        public bool ShouldSerializehas_inverted_price_ladder() { return __pbn__has_inverted_price_ladder.HasValue; }
        public void Resethas_inverted_price_ladder() { __pbn__has_inverted_price_ladder = null; }

        [ProtoMember(45)]
        public uint dom_ladder_compression_ratio
        {
            get { return __pbn__dom_ladder_compression_ratio.GetValueOrDefault(); }
            set { __pbn__dom_ladder_compression_ratio = value; }
        }
        public bool ShouldSerializedom_ladder_compression_ratio() { return __pbn__dom_ladder_compression_ratio.HasValue; }
        public void Resetdom_ladder_compression_ratio() { __pbn__dom_ladder_compression_ratio = null; }

        [ProtoMember(46)]
        [DefaultValue(false)]
        public bool expect_off_tick_prices
        {
            get { return __pbn__expect_off_tick_prices.GetValueOrDefault(); }
            set { __pbn__expect_off_tick_prices = value; }
        }
        public bool ShouldSerializeexpect_off_tick_prices() { return __pbn__expect_off_tick_prices.HasValue; }
        public void Resetexpect_off_tick_prices() { __pbn__expect_off_tick_prices = null; }

        /// <summary>
        /// The only boolean here whose getter falls back to true: while the backing field is null
        /// it reads true, so a caller must set false explicitly to turn it off.
        /// Resethas_exchange_volume brings it back to true, not false.
        /// </summary>
        [ProtoMember(47)]
        [DefaultValue(true)]
        public bool has_exchange_volume
        {
            get { return __pbn__has_exchange_volume.GetValueOrDefault(true); }
            set { __pbn__has_exchange_volume = value; }
        }
        public bool ShouldSerializehas_exchange_volume() { return __pbn__has_exchange_volume.HasValue; }
        public void Resethas_exchange_volume() { __pbn__has_exchange_volume = null; }

        [ProtoMember(61)]
        public bool has_yields
        {
            get { return __pbn__has_yields.GetValueOrDefault(); }
            set { __pbn__has_yields = value; }
        }
        public bool ShouldSerializehas_yields() { return __pbn__has_yields.HasValue; }
        public void Resethas_yields() { __pbn__has_yields = null; }

        [ProtoMember(48)]
        [DefaultValue("")]
        public string isin
        {
            get { return __pbn__isin ?? ""; }
            set { __pbn__isin = value; }
        }
        public bool ShouldSerializeisin() { return __pbn__isin != null; }
        public void Resetisin() { __pbn__isin = null; }

        /// <summary>
        /// Carried on tag 82 though declared before maintenance_margin on tag 49. Both are doubles
        /// that read as 0 when unset, so 0 alone does not show whether a margin was supplied.
        /// </summary>
        [ProtoMember(82)]
        public double initial_margin
        {
            get { return __pbn__initial_margin.GetValueOrDefault(); }
            set { __pbn__initial_margin = value; }
        }
        public bool ShouldSerializeinitial_margin() { return __pbn__initial_margin.HasValue; }
        public void Resetinitial_margin() { __pbn__initial_margin = null; }

        [ProtoMember(49)]
        public double maintenance_margin
        {
            get { return __pbn__maintenance_margin.GetValueOrDefault(); }
            set { __pbn__maintenance_margin = value; }
        }
        public bool ShouldSerializemaintenance_margin() { return __pbn__maintenance_margin.HasValue; }
        public void Resetmaintenance_margin() { __pbn__maintenance_margin = null; }

        /// <summary>
        /// Nested messages without backing fields are null on a fresh instance, and nothing is
        /// written for them while they are null.
        /// </summary>
        [ProtoMember(50)]
        public quarevia.Decimal contract_size_in_units { get; set; }

        [ProtoMember(51)]
        public shared_1.Text contract_size_unit { get; set; }

        [ProtoMember(52, DataFormat = DataFormat.ZigZag)]
        public long last_delivery_date
        {
            get { return __pbn__last_delivery_date.GetValueOrDefault(); }
            set { __pbn__last_delivery_date = value; }
        }
        public bool ShouldSerializelast_delivery_date() { return __pbn__last_delivery_date.HasValue; }
        public void Resetlast_delivery_date() { __pbn__last_delivery_date = null; }

        [ProtoMember(55)]
        public uint listing_period_type
        {
            get { return __pbn__listing_period_type.GetValueOrDefault(); }
            set { __pbn__listing_period_type = value; }
        }
        public bool ShouldSerializelisting_period_type() { return __pbn__listing_period_type.HasValue; }
        public void Resetlisting_period_type() { __pbn__listing_period_type = null; }

        [ProtoMember(56)]
        public uint listing_period_value
        {
            get { return __pbn__listing_period_value.GetValueOrDefault(); }
            set { __pbn__listing_period_value = value; }
        }
        public bool ShouldSerializelisting_period_value() { return __pbn__listing_period_value.HasValue; }
        public void Resetlisting_period_value() { __pbn__listing_period_value = null; }

        [ProtoMember(57)]
        [DefaultValue("")]
        public string symbol_id
        {
            get { return __pbn__symbol_id ?? ""; }
            set { __pbn__symbol_id = value; }
        }
        public bool ShouldSerializesymbol_id() { return __pbn__symbol_id != null; }
        public void Resetsymbol_id() { __pbn__symbol_id = null; }

        [ProtoMember(58)]
        [DefaultValue(false)]
        public bool deleted
        {
            get { return __pbn__deleted.GetValueOrDefault(); }
            set { __pbn__deleted = value; }
        }
        public bool ShouldSerializedeleted() { return __pbn__deleted.HasValue; }
        public void Resetdeleted() { __pbn__deleted = null; }

        /// <summary>
        /// The signed ids here (contributor_group_id, market_state_group_id, exchange_id) use
        /// ZigZag, while unsigned ids such as source_contract_id use plain varints.
        /// </summary>
        [ProtoMember(62, DataFormat = DataFormat.ZigZag)]
        public int contributor_group_id
        {
            get { return __pbn__contributor_group_id.GetValueOrDefault(); }
            set { __pbn__contributor_group_id = value; }
        }
        public bool ShouldSerializecontributor_group_id() { return __pbn__contributor_group_id.HasValue; }
        public void Resetcontributor_group_id() { __pbn__contributor_group_id = null; }

        [ProtoMember(63)]
        public uint source_contract_id
        {
            get { return __pbn__source_contract_id.GetValueOrDefault(); }
            set { __pbn__source_contract_id = value; }
        }
        public bool ShouldSerializesource_contract_id() { return __pbn__source_contract_id.HasValue; }
        public void Resetsource_contract_id() { __pbn__source_contract_id = null; }

        [ProtoMember(66)]
        [DefaultValue("")]
        public string issuer
        {
            get { return __pbn__issuer ?? ""; }
            set { __pbn__issuer = value; }
        }
        public bool ShouldSerializeissuer() { return __pbn__issuer != null; }
        public void Resetissuer() { __pbn__issuer = null; }

        [ProtoMember(67)]
        [DefaultValue("")]
        public string option_maturity_id
        {
            get { return __pbn__option_maturity_id ?? ""; }
            set { __pbn__option_maturity_id = value; }
        }
        public bool ShouldSerializeoption_maturity_id() { return __pbn__option_maturity_id != null; }
        public void Resetoption_maturity_id() { __pbn__option_maturity_id = null; }

        [ProtoMember(68)]
        public ConversionMetadata conversion_metadata { get; set; }

        [ProtoMember(69, DataFormat = DataFormat.ZigZag)]
        public int market_state_group_id
        {
            get { return __pbn__market_state_group_id.GetValueOrDefault(); }
            set { __pbn__market_state_group_id = value; }
        }
        public bool ShouldSerializemarket_state_group_id() { return __pbn__market_state_group_id.HasValue; }
        public void Resetmarket_state_group_id() { __pbn__market_state_group_id = null; }

        [ProtoMember(71)]
        public uint settlement_method
        {
            get { return __pbn__settlement_method.GetValueOrDefault(); }
            set { __pbn__settlement_method = value; }
        }
        public bool ShouldSerializesettlement_method() { return __pbn__settlement_method.HasValue; }
        public void Resetsettlement_method() { __pbn__settlement_method = null; }

        [ProtoMember(72)]
        public uint exercise_style
        {
            get { return __pbn__exercise_style.GetValueOrDefault(); }
            set { __pbn__exercise_style = value; }
        }
        public bool ShouldSerializeexercise_style() { return __pbn__exercise_style.HasValue; }
        public void Resetexercise_style() { __pbn__exercise_style = null; }

        [ProtoMember(73)]
        public uint pricing_convention
        {
            get { return __pbn__pricing_convention.GetValueOrDefault(); }
            set { __pbn__pricing_convention = value; }
        }
        public bool ShouldSerializepricing_convention() { return __pbn__pricing_convention.HasValue; }
        public void Resetpricing_convention() { __pbn__pricing_convention = null; }

        [ProtoMember(74)]
        public bool is_user_defined_instrument
        {
            get { return __pbn__is_user_defined_instrument.GetValueOrDefault(); }
            set { __pbn__is_user_defined_instrument = value; }
        }
        public bool ShouldSerializeis_user_defined_instrument() { return __pbn__is_user_defined_instrument.HasValue; }
        public void Resetis_user_defined_instrument() { __pbn__is_user_defined_instrument = null; }

        /// <summary>
        /// Repeated unsigned values kept in a settable array with no initializer, so it is null on
        /// a new instance and callers must check before enumerating; it has no ShouldSerialize or
        /// Reset pair.
        /// </summary>
        [ProtoMember(75)]
        public uint[] bar_building_tick_types { get; set; }

        [ProtoMember(76)]
        [DefaultValue("")]
        public string quoted_in
        {
            get { return __pbn__quoted_in ?? ""; }
            set { __pbn__quoted_in = value; }
        }
        public bool ShouldSerializequoted_in() { return __pbn__quoted_in != null; }
        public void Resetquoted_in() { __pbn__quoted_in = null; }

        [ProtoMember(77)]
        [DefaultValue("")]
        public string product_symbol_id
        {
            get { return __pbn__product_symbol_id ?? ""; }
            set { __pbn__product_symbol_id = value; }
        }
        public bool ShouldSerializeproduct_symbol_id() { return __pbn__product_symbol_id != null; }
        public void Resetproduct_symbol_id() { __pbn__product_symbol_id = null; }

        /// <summary>
        /// An unset id reads as 0, the same as an explicit 0; use the ShouldSerialize method to
        /// learn whether one was given.
        /// </summary>
        [ProtoMember(78)]
        public uint hedge_with_contract_id
        {
            get { return __pbn__hedge_with_contract_id.GetValueOrDefault(); }
            set { __pbn__hedge_with_contract_id = value; }
        }
        public bool ShouldSerializehedge_with_contract_id() { return __pbn__hedge_with_contract_id.HasValue; }
        public void Resethedge_with_contract_id() { __pbn__hedge_with_contract_id = null; }

        [ProtoMember(79)]
        public uint actual_future_contract_id
        {
            get { return __pbn__actual_future_contract_id.GetValueOrDefault(); }
            set { __pbn__actual_future_contract_id = value; }
        }
        public bool ShouldSerializeactual_future_contract_id() { return __pbn__actual_future_contract_id.HasValue; }
        public void Resetactual_future_contract_id() { __pbn__actual_future_contract_id = null; }

        [ProtoMember(80, DataFormat = DataFormat.ZigZag)]
        public int exchange_id
        {
            get { return __pbn__exchange_id.GetValueOrDefault(); }
            set { __pbn__exchange_id = value; }
        }
        public bool ShouldSerializeexchange_id() { return __pbn__exchange_id.HasValue; }
        public void Resetexchange_id() { __pbn__exchange_id = null; }

        [ProtoMember(81)]
        public bool supports_continuation
        {
            get { return __pbn__supports_continuation.GetValueOrDefault(); }
            set { __pbn__supports_continuation = value; }
        }
        public bool ShouldSerializesupports_continuation() { return __pbn__supports_continuation.HasValue; }
        public void Resetsupports_continuation() { __pbn__supports_continuation = null; }

        [ProtoMember(83)]
        public uint instrument_business_type_id
        {
            get { return __pbn__instrument_business_type_id.GetValueOrDefault(); }
            set { __pbn__instrument_business_type_id = value; }
        }
        public bool ShouldSerializeinstrument_business_type_id() { return __pbn__instrument_business_type_id.HasValue; }
        public void Resetinstrument_business_type_id() { __pbn__instrument_business_type_id = null; }

        /// <summary>
        /// Same shape as bar_building_tick_types: a settable array that starts null.
        /// </summary>
        [ProtoMember(84)]
        public uint[] close_sources { get; set; }

        [ProtoMember(85)]
        public uint open_close_type
        {
            get { return __pbn__open_close_type.GetValueOrDefault(); }
            set { __pbn__open_close_type = value; }
        }
        public bool ShouldSerializeopen_close_type() { return __pbn__open_close_type.HasValue; }
        public void Resetopen_close_type() { __pbn__open_close_type = null; }

        /// <summary>
        /// A get-only list created with the instance, so it is never null and deserialization must
        /// fill this same list. Callers add or clear entries rather than replace the list, and it
        /// stays empty when no tag 23 entries arrive.
        /// </summary>
        [ProtoMember(23)]
        public List<TickSizeByPrice> tick_sizes_by_price { get; } = new List<TickSizeByPrice>();

        /// <summary>
        /// The same get-only pattern for tag 54, holding items of a type from another namespace.
        /// </summary>
        [ProtoMember(54)]
        public List<metadata_admin_2.ContributorParameters> contributor_parameters { get; } = new List<metadata_admin_2.ContributorParameters>();

        /// <summary>
        /// All nullable fields start null (absent), required members hold their type defaults, and
        /// only the two lists are allocated, by their initializers.
        /// </summary>
        public ContractMetadata()
        {
        }

        /// <summary>
        /// Values 1 and 2 with no zero member, so default(MarginStyle) is not a named value; the
        /// margin_style property above is typed uint rather than this enum.
        /// </summary>
        [ProtoContract]
        public enum MarginStyle : int
        {
            MARGIN_STYLE_FUTURE = 1,
            MARGIN_STYLE_PREMIUM = 2,
        }
    }
}
