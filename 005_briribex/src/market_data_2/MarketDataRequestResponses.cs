/*
 * Defines the protobuf-net message shapes for asking to stream market data on one contract and for
 * the status reply about that subscription. MarketDataSubscription carries a required contract id
 * and level plus optional include_* flags, a contributor id and a DOM type.
 * MarketDataSubscriptionStatus carries the same contract id and level, a required numeric status
 * code, text details and *_included flags that pair with the request's flags by name. Both classes
 * keep each optional scalar in a nullable backing field, so protobuf-net's ShouldSerialize/Reset
 * naming convention can tell an unset field from one set to its default. Fields with unknown tags
 * read from the wire are held in each object's extension store.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;

using ProtoBuf;

using quarevia;
using shared_1;

namespace market_data_2
{
    [global::ProtoBuf.ProtoContract()]
    public class MarketDataSubscription : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Holds fields whose tags this contract does not declare. Extensible.GetExtensionObject
        /// creates it through the ref only when createIfMissing is true, so a message that never
        /// meets unknown tags keeps it null.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Designates the level of market data being subscribed for.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public enum Level
        {

            /// <summary>
            /// Members are declared out of numeric order. Each one has an explicit value, so their
            /// order in the source has no effect on the numbers. The level property stores a raw
            /// uint and does not use this enum, so any conversion between the two is left to
            /// callers.
            /// </summary>
            LEVEL_NONE = 0,
            LEVEL_SETTLEMENTS = 5,
            LEVEL_END_OF_DAY = 6,
            LEVEL_TRADES = 1,
            LEVEL_TRADES_BBA = 2,
            LEVEL_TRADES_BBA_VOLUMES = 3,
            LEVEL_TRADES_BBA_DOM = 4,
            LEVEL_TRADES_BBA_DETAILED_DOM = 7
        }

        /// <summary>
        /// Specifies the type of DOM subscribed for.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public enum DomType
        {

            /// <summary>
            /// dom_subscription_type is likewise a raw uint. An unset field reads 0 through its
            /// getter, which equals DOM_TYPE_COMBINED here.
            /// </summary>
            DOM_TYPE_COMBINED = 0,
            DOM_TYPE_IMPLIED = 1,
            DOM_TYPE_IMPLIED_AND_COMBINED = 2
        }

        /// <summary>
        /// IsRequired makes protobuf-net write tag 1 on every serialize, even when the value is 0.
        /// The optional members are omitted until they are assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public uint contract_id { get; set; }

        /// <summary>
        /// The tag is 14 although the member sits second in the class, because wire identity comes
        /// from the tag number and not the declaration order. The status reply carries its
        /// request_id under tag 15.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14)]
        public uint request_id
        {
            // An unset request_id reads 0, the same as one explicitly set to 0. Use
            // ShouldSerializerequest_id to tell the two apart.
            get { return __pbn__request_id.GetValueOrDefault(); }
            set { __pbn__request_id = value; }
        }
        /// <summary>
        /// protobuf-net finds this method by its name and calls it before writing tag 14. Example:
        /// after request_id = 0 the backing field is 0, not null, so tag 14 is written with 0.
        /// After Resetrequest_id the tag is left out entirely.
        /// </summary>
        public bool ShouldSerializerequest_id() { return __pbn__request_id != null; }
        public void Resetrequest_id() { __pbn__request_id = null; }


        private uint? __pbn__request_id;

        /// <summary>
        /// A plain uint, so a value missing from the Level enum round-trips unchanged instead of
        /// being rejected.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public uint level { get; set; }

        /// <summary>
        /// Every include_* flag below has three states: null (not sent), false or true. For
        /// example, include_past_market_values = false makes ShouldSerialize return true and writes
        /// tag 3 as 0. After Reset the tag is not written at all. A reader sees false through the
        /// getter in both cases.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        public bool include_past_market_values
        {
            get { return __pbn__include_past_market_values.GetValueOrDefault(); }
            set { __pbn__include_past_market_values = value; }
        }
        public bool ShouldSerializeinclude_past_market_values() { return __pbn__include_past_market_values != null; }
        public void Resetinclude_past_market_values() { __pbn__include_past_market_values = null; }


        private bool? __pbn__include_past_market_values;

        [global::ProtoBuf.ProtoMember(5)]
        public bool include_past_quotes
        {
            get { return __pbn__include_past_quotes.GetValueOrDefault(); }
            set { __pbn__include_past_quotes = value; }
        }
        public bool ShouldSerializeinclude_past_quotes() { return __pbn__include_past_quotes != null; }
        public void Resetinclude_past_quotes() { __pbn__include_past_quotes = null; }


        private bool? __pbn__include_past_quotes;

        [global::ProtoBuf.ProtoMember(9)]
        public bool include_session_market_values
        {
            get { return __pbn__include_session_market_values.GetValueOrDefault(); }
            set { __pbn__include_session_market_values = value; }
        }
        public bool ShouldSerializeinclude_session_market_values() { return __pbn__include_session_market_values != null; }
        public void Resetinclude_session_market_values() { __pbn__include_session_market_values = null; }


        private bool? __pbn__include_session_market_values;

        /// <summary>
        /// Tag 8 sits after tag 9 in the class. protobuf-net orders by tag number, not by member
        /// position.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8)]
        public bool include_yields
        {
            get { return __pbn__include_yields.GetValueOrDefault(); }
            set { __pbn__include_yields = value; }
        }
        public bool ShouldSerializeinclude_yields() { return __pbn__include_yields != null; }
        public void Resetinclude_yields() { __pbn__include_yields = null; }


        private bool? __pbn__include_yields;

        [global::ProtoBuf.ProtoMember(10)]
        public bool include_source_prices
        {
            get { return __pbn__include_source_prices.GetValueOrDefault(); }
            set { __pbn__include_source_prices = value; }
        }
        public bool ShouldSerializeinclude_source_prices() { return __pbn__include_source_prices != null; }
        public void Resetinclude_source_prices() { __pbn__include_source_prices = null; }

        private bool? __pbn__include_source_prices;

        [global::ProtoBuf.ProtoMember(11)]
        public bool include_requests_for_quotation
        {
            get { return __pbn__include_requests_for_quotation.GetValueOrDefault(); }
            set { __pbn__include_requests_for_quotation = value; }
        }
        public bool ShouldSerializeinclude_requests_for_quotation() { return __pbn__include_requests_for_quotation != null; }
        public void Resetinclude_requests_for_quotation() { __pbn__include_requests_for_quotation = null; }


        private bool? __pbn__include_requests_for_quotation;

        [global::ProtoBuf.ProtoMember(12)]
        public bool include_trade_attributes
        {
            get { return __pbn__include_trade_attributes.GetValueOrDefault(); }
            set { __pbn__include_trade_attributes = value; }
        }
        public bool ShouldSerializeinclude_trade_attributes() { return __pbn__include_trade_attributes != null; }
        public void Resetinclude_trade_attributes() { __pbn__include_trade_attributes = null; }


        private bool? __pbn__include_trade_attributes;

        [global::ProtoBuf.ProtoMember(13)]
        public bool include_market_state
        {
            get { return __pbn__include_market_state.GetValueOrDefault(); }
            set { __pbn__include_market_state = value; }
        }
        public bool ShouldSerializeinclude_market_state() { return __pbn__include_market_state != null; }
        public void Resetinclude_market_state() { __pbn__include_market_state = null; }


        private bool? __pbn__include_market_state;

        [global::ProtoBuf.ProtoMember(15)]
        public bool include_off_market_trades
        {
            get { return __pbn__include_off_market_trades.GetValueOrDefault(); }
            set { __pbn__include_off_market_trades = value; }
        }
        public bool ShouldSerializeinclude_off_market_trades() { return __pbn__include_off_market_trades != null; }
        public void Resetinclude_off_market_trades() { __pbn__include_off_market_trades = null; }


        private bool? __pbn__include_off_market_trades;

        /// <summary>
        /// The getter turns a null backing field into "", so callers never read null.
        /// ShouldSerialize tests the backing field, though. Assigning "" still writes tag 7 with an
        /// empty string, while Resetcontributor_id, or assigning null, leaves the tag out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7)]
        [global::System.ComponentModel.DefaultValue("")]
        public string contributor_id
        {
            get { return __pbn__contributor_id ?? ""; }
            set { __pbn__contributor_id = value; }
        }
        public bool ShouldSerializecontributor_id() { return __pbn__contributor_id != null; }
        public void Resetcontributor_id() { __pbn__contributor_id = null; }

        private string __pbn__contributor_id;

        [global::ProtoBuf.ProtoMember(16)]
        public bool include_currency_rate
        {
            get { return __pbn__include_currency_rate.GetValueOrDefault(); }
            set { __pbn__include_currency_rate = value; }
        }
        public bool ShouldSerializeinclude_currency_rate() { return __pbn__include_currency_rate != null; }
        public void Resetinclude_currency_rate() { __pbn__include_currency_rate = null; }


        private bool? __pbn__include_currency_rate;

        /// <summary>
        /// A raw uint with no range check in this class. An unset field and an explicit 0 both read
        /// 0 through the getter, but only the explicit 0 is written as tag 17.
        /// </summary>
        [global::ProtoBuf.ProtoMember(17)]
        public uint dom_subscription_type
        {
            get { return __pbn__dom_subscription_type.GetValueOrDefault(); }
            set { __pbn__dom_subscription_type = value; }
        }
        public bool ShouldSerializedom_subscription_type() { return __pbn__dom_subscription_type != null; }
        public void Resetdom_subscription_type() { __pbn__dom_subscription_type = null; }


        private uint? __pbn__dom_subscription_type;

        [global::ProtoBuf.ProtoMember(18)]
        public bool include_premium
        {
            get { return __pbn__include_premium.GetValueOrDefault(); }
            set { __pbn__include_premium = value; }
        }
        public bool ShouldSerializeinclude_premium() { return __pbn__include_premium != null; }
        public void Resetinclude_premium() { __pbn__include_premium = null; }


        private bool? __pbn__include_premium;
    }

    /// <summary>
    /// Reply to a MarketDataSubscription. Its contract_id, status_code and level are all required,
    /// and every other member follows the same nullable pattern as the request.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class MarketDataSubscriptionStatus : global::ProtoBuf.IExtensible
    {

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Status of the request.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public enum StatusCode
        {
            /// <summary>
            /// Values are explicit and not contiguous. status_code is a raw uint, so a number not
            /// listed here is kept as received rather than rejected.
            /// </summary>
            STATUS_CODE_SUCCESS = 0,
            STATUS_CODE_DISCONNECTED = 1,
            STATUS_CODE_FAILURE = 101,
            STATUS_CODE_INVALID_PARAMS = 102,
            STATUS_CODE_ACCESS_DENIED = 103,
            STATUS_CODE_DELETED = 104,
            STATUS_CODE_SUBSCRIPTION_LIMIT_VIOLATION = 105,
            STATUS_CODE_CONTRIBUTOR_REQUIRED = 106,
            STATUS_CODE_SUBSCRIPTION_RATE_LIMIT_VIOLATION = 107,
            STATUS_CODE_NOT_SUPPORTED = 110
        }

        /// <summary>
        /// Required, like status_code and level below, so all three are written on every serialize
        /// even when they are 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public uint contract_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public uint status_code { get; set; }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true)]
        public uint level { get; set; }

        /// <summary>
        /// This field is now deprecated; use field 'details' instead.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        [global::System.ComponentModel.DefaultValue("")]
        [global::System.ObsoleteAttribute]
        public string text_message
        {
            get { return __pbn__text_message ?? ""; }
            set { __pbn__text_message = value; }
        }
        /// <summary>
        /// ObsoleteAttribute only makes the compiler warn at use sites. protobuf-net still reads
        /// and writes tag 4 whenever the backing field is non-null.
        /// </summary>
        public bool ShouldSerializetext_message() { return __pbn__text_message != null; }
        public void Resettext_message() { __pbn__text_message = null; }


        private string __pbn__text_message;

        /// <summary>
        /// Status description.
        /// </summary>
        [global::ProtoBuf.ProtoMember(18)]
        public shared_1.Text details { get; set; }

        /// <summary>
        /// Every *_included flag has the same three states as the request's include_* flags. An
        /// absent flag and an explicit false both read false, and only ShouldSerialize tells them
        /// apart.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6)]
        public bool past_quotes_included
        {
            get { return __pbn__past_quotes_included.GetValueOrDefault(); }
            set { __pbn__past_quotes_included = value; }
        }
        public bool ShouldSerializepast_quotes_included() { return __pbn__past_quotes_included != null; }
        public void Resetpast_quotes_included() { __pbn__past_quotes_included = null; }


        private bool? __pbn__past_quotes_included;

        [global::ProtoBuf.ProtoMember(10)]
        public bool session_market_values_included
        {
            get { return __pbn__session_market_values_included.GetValueOrDefault(); }
            set { __pbn__session_market_values_included = value; }
        }
        public bool ShouldSerializesession_market_values_included() { return __pbn__session_market_values_included != null; }
        public void Resetsession_market_values_included() { __pbn__session_market_values_included = null; }


        private bool? __pbn__session_market_values_included;

        [global::ProtoBuf.ProtoMember(9)]
        public bool yields_included
        {
            get { return __pbn__yields_included.GetValueOrDefault(); }
            set { __pbn__yields_included = value; }
        }
        public bool ShouldSerializeyields_included() { return __pbn__yields_included != null; }
        public void Resetyields_included() { __pbn__yields_included = null; }


        private bool? __pbn__yields_included;

        [global::ProtoBuf.ProtoMember(11)]
        public bool source_price_included
        {
            get { return __pbn__source_price_included.GetValueOrDefault(); }
            set { __pbn__source_price_included = value; }
        }
        public bool ShouldSerializesource_price_included() { return __pbn__source_price_included != null; }
        public void Resetsource_price_included() { __pbn__source_price_included = null; }


        private bool? __pbn__source_price_included;

        [global::ProtoBuf.ProtoMember(12)]
        public bool requests_for_quotation_included
        {
            get { return __pbn__requests_for_quotation_included.GetValueOrDefault(); }
            set { __pbn__requests_for_quotation_included = value; }
        }
        public bool ShouldSerializerequests_for_quotation_included() { return __pbn__requests_for_quotation_included != null; }
        public void Resetrequests_for_quotation_included() { __pbn__requests_for_quotation_included = null; }


        private bool? __pbn__requests_for_quotation_included;

        [global::ProtoBuf.ProtoMember(13)]
        public bool trade_attributes_included
        {
            get { return __pbn__trade_attributes_included.GetValueOrDefault(); }
            set { __pbn__trade_attributes_included = value; }
        }
        public bool ShouldSerializetrade_attributes_included() { return __pbn__trade_attributes_included != null; }
        public void Resettrade_attributes_included() { __pbn__trade_attributes_included = null; }


        private bool? __pbn__trade_attributes_included;

        [global::ProtoBuf.ProtoMember(14)]
        public bool market_state_included
        {
            get { return __pbn__market_state_included.GetValueOrDefault(); }
            set { __pbn__market_state_included = value; }
        }
        public bool ShouldSerializemarket_state_included() { return __pbn__market_state_included != null; }
        public void Resetmarket_state_included() { __pbn__market_state_included = null; }


        private bool? __pbn__market_state_included;

        [global::ProtoBuf.ProtoMember(16)]
        public bool off_market_trades_included
        {
            get { return __pbn__off_market_trades_included.GetValueOrDefault(); }
            set { __pbn__off_market_trades_included = value; }
        }
        public bool ShouldSerializeoff_market_trades_included() { return __pbn__off_market_trades_included != null; }
        public void Resetoff_market_trades_included() { __pbn__off_market_trades_included = null; }


        private bool? __pbn__off_market_trades_included;

        [global::ProtoBuf.ProtoMember(17)]
        public bool currency_rate_included
        {
            get { return __pbn__currency_rate_included.GetValueOrDefault(); }
            set { __pbn__currency_rate_included = value; }
        }
        public bool ShouldSerializecurrency_rate_included() { return __pbn__currency_rate_included != null; }
        public void Resetcurrency_rate_included() { __pbn__currency_rate_included = null; }


        private bool? __pbn__currency_rate_included;

        /// <summary>
        /// This is tag 15 here but tag 14 in MarketDataSubscription, so code that copies the id
        /// between the two must go through the properties, not raw tag numbers.
        /// </summary>
        [global::ProtoBuf.ProtoMember(15)]
        public uint request_id
        {
            get { return __pbn__request_id.GetValueOrDefault(); }
            set { __pbn__request_id = value; }
        }
        public bool ShouldSerializerequest_id() { return __pbn__request_id != null; }
        public void Resetrequest_id() { __pbn__request_id = null; }


        private uint? __pbn__request_id;

        /// <summary>
        /// Tag 8 here against tag 7 in the request. The getter maps null to "", and an assigned ""
        /// is still written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8)]
        [global::System.ComponentModel.DefaultValue("")]
        public string contributor_id
        {
            get { return __pbn__contributor_id ?? ""; }
            set { __pbn__contributor_id = value; }
        }
        public bool ShouldSerializecontributor_id() { return __pbn__contributor_id != null; }
        public void Resetcontributor_id() { __pbn__contributor_id = null; }

        private string __pbn__contributor_id;

        /// <summary>
        /// Unset reads 0. The name pairs it with the request's dom_subscription_type, and both are
        /// raw uints.
        /// </summary>
        [global::ProtoBuf.ProtoMember(19)]
        public uint actual_dom_subscription_type
        {
            get { return __pbn__actual_dom_subscription_type.GetValueOrDefault(); }
            set { __pbn__actual_dom_subscription_type = value; }
        }
        public bool ShouldSerializeactual_dom_subscription_type() { return __pbn__actual_dom_subscription_type != null; }
        public void Resetactual_dom_subscription_type() { __pbn__actual_dom_subscription_type = null; }


        private uint? __pbn__actual_dom_subscription_type;

        /// <summary>
        /// Carries tag 20, the highest in this class. An absent value and false read the same
        /// through the getter.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20)]
        public bool premium_included
        {
            get { return __pbn__premium_included.GetValueOrDefault(); }
            set { __pbn__premium_included = value; }
        }
        public bool ShouldSerializepremium_included() { return __pbn__premium_included != null; }
        public void Resetpremium_included() { __pbn__premium_included = null; }


        private bool? __pbn__premium_included;
    }

}
