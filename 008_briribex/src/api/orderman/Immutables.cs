/*
 * Wraps four generated protobuf message types in read-only value structs, so callers get field
 * reads without setters. Each struct holds one private message instance. Serialization, equality,
 * hashing and field reads are forwarded to that message. Modified copies come from a with method,
 * which builds a fresh message from the supplied arguments plus the current values. The public
 * constructor clones its input, while the implicit conversion and with reuse the given message
 * directly.
 */
#pragma warning disable 1591, 0612, 3021

using System;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using System.Linq;
namespace briribex.api.orderman
{
    /// <summary>Immutable wrapper around RequestForQuote</summary>
    public readonly struct RequestForQuoteImmutable : IImmutableMessage
    {
        /// <summary>
        /// Backs every member of the struct, and nothing here reassigns it after construction. The
        /// wrapper's view therefore changes only if the message is changed through another
        /// reference. In a default-initialized struct this is null, and any member that reads it
        /// throws NullReferenceException.
        /// </summary>
        private readonly RequestForQuote _impl;

        /// <summary>Descriptor for the inner type.</summary>
        public static pbr::MessageDescriptor Descriptor { get { return RequestForQuote.Descriptor; } }
        /// <summary>
        /// Explicit interface implementation, so code holding the struct as IImmutableMessage
        /// reaches the same descriptor that the static property gives callers who name the type.
        /// </summary>
        pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return RequestForQuote.Descriptor; } }

        /// <summary>
        /// Size and serialization come straight from the wrapped message, so the bytes written
        /// match those of the mutable form.
        /// </summary>
        public int CalculateSize() { return _impl.CalculateSize(); }
        
        public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

        /// <summary>Constructs an immutable wrapper around the given implementation type.</summary>
        /// <param name="src">The implementation to cloned.</param>
        public RequestForQuoteImmutable(RequestForQuote src)
        {
            // A null source is rejected with NullReferenceException carrying the type name, not
            // ArgumentNullException, before any clone is attempted.
            if (src == null)
                throw new NullReferenceException("RequestForQuote");
            // The clone detaches the wrapper from the caller's object, so later changes the caller
            // makes to src do not show through this struct.
            _impl = src.Clone();
        }

        /// <summary>Constructs an immutable wrapper around the given implementation type.</summary>
        /// <param name="src">The implementation to cloned.</param>
        /// <param name="clone">Whether or not to clone the implementation.</param>
        private RequestForQuoteImmutable(RequestForQuote src, bool clone)
        {
            if (src == null)
                throw new NullReferenceException("RequestForQuote");
            // Called by the implicit conversion and by with. With clone false the wrapper keeps
            // the passed instance itself, so whoever owns that instance must leave it unchanged if
            // the wrapper is to stay fixed.
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>Clones the implementation to a mutable form.</summary>
        public RequestForQuote CloneToMutable()
        { return _impl.Clone(); }

        /// <summary>
        /// Returns a nullable wrapper, so a null message maps to a null result instead of throwing.
        /// A non-null message is wrapped without cloning and stays shared with the caller.
        /// </summary>
        public static implicit operator RequestForQuoteImmutable? (RequestForQuote other)
        {
            if (other == null)
                return null;
            return new RequestForQuoteImmutable(other, clone: false);
        }

        public override bool Equals(object other) {
            // A boxed wrapper of this type, including a boxed non-empty nullable, passes the type
            // test and is compared by content. Null or any other type yields false.
            return other is RequestForQuoteImmutable && Equals((RequestForQuoteImmutable) other);
        }

        /// <summary>
        /// Equality is the protobuf message's field-by-field comparison, so two wrappers around
        /// distinct but equal messages are equal.
        /// </summary>
        public bool Equals(RequestForQuoteImmutable other) { return _impl.Equals(other._impl); }

        public bool Equals(RequestForQuoteImmutable? other)
        {
            // An empty nullable is never equal to an existing wrapper.
            if (!other.HasValue) return false;
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() {
            // The hash comes from message content, which keeps it consistent with Equals so
            // wrappers work as dictionary keys.
            return _impl.GetHashCode();
        }
        public override string ToString() { return _impl.ToString(); }

        public static bool operator ==(RequestForQuoteImmutable left, RequestForQuoteImmutable right) {
            // object.Equals boxes both operands; since neither box is null, the call ends in the
            // Equals(object) override above. So == compares message content rather than identity.
            return object.Equals(left, right);
        }
        public static bool operator !=(RequestForQuoteImmutable left, RequestForQuoteImmutable right) {
            return !(left == right);
        }

        /// <summary>Value of the "accountId" field.</summary>
        public uint AccountId { get { return _impl.AccountId; } }

        /// <summary>Value of the "securityKey" field.</summary>
        public uint SecurityKey { get { return _impl.SecurityKey; } }

        /// <summary>Value of the "size" field.</summary>
        public long Size { get { return _impl.Size; } }

        /// <summary>Value of the "side" field.</summary>
        public RequestForQuote.Types.Side Side { get { return _impl.Side; } }

        /// <summary>Value of the "manual_order_indicator" field.</summary>
        public ManualOrderIndicator ManualOrderIndicator { get { return _impl.ManualOrderIndicator; } }

        /// <summary>Value of the "memo" field.</summary>
        public string Memo { get { return _impl.Memo; } }

        /// <summary>
        /// Each argument left null keeps the current field value, and any supplied value, including
        /// zero or an empty string, replaces it. For example, on a quote with Size 100, with(size:
        /// 500) builds a new message with Size 500 and every other field copied, leaving this
        /// instance unchanged. Because null means keep, with cannot set memo to null. The new
        /// message has no other reference, so it is wrapped without a second clone.
        /// </summary>
        public RequestForQuoteImmutable with(
            uint? account_id = null,
            uint? security_key = null,
            long? size = null,
            RequestForQuote.Types.Side? side = null,
            ManualOrderIndicator? manual_order_indicator = null,
            string memo = null)
            => new RequestForQuoteImmutable(
                    new RequestForQuote
                    {
                        AccountId = account_id ?? _impl.AccountId,
                        SecurityKey = security_key ?? _impl.SecurityKey,
                        Size = size ?? _impl.Size,
                        Side = side ?? _impl.Side,
                        ManualOrderIndicator = manual_order_indicator ?? _impl.ManualOrderIndicator,
                        Memo = memo ?? _impl.Memo
                    }, clone: false);
    }
    /// <summary>Immutable wrapper around SecurityDefinitionRequest</summary>
    public readonly struct SecurityDefinitionRequestImmutable : IImmutableMessage
    {
        /// <summary>
        /// Behind the Legs getter, which lazily casts each element of the repeated field to
        /// ContractLegImmutable on every enumeration. Also behind the ExternalRoutingRecord getter,
        /// which throws NullReferenceException when the field is unset, so callers test
        /// HasExternalRoutingRecord first.
        /// </summary>
        private readonly SecurityDefinitionRequest _impl;

        /// <summary>Descriptor for the inner type.</summary>
        public static pbr::MessageDescriptor Descriptor { get { return SecurityDefinitionRequest.Descriptor; } }
        pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return SecurityDefinitionRequest.Descriptor; } }

        public int CalculateSize() { return _impl.CalculateSize(); }
        
        public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

        /// <summary>Constructs an immutable wrapper around the given implementation type.</summary>
        /// <param name="src">The implementation to cloned.</param>
        public SecurityDefinitionRequestImmutable(SecurityDefinitionRequest src)
        {
            // Same null rule as the other wrappers, checked before the clone is taken.
            if (src == null)
                throw new NullReferenceException("SecurityDefinitionRequest");
            _impl = src.Clone();
        }

        /// <summary>Constructs an immutable wrapper around the given implementation type.</summary>
        /// <param name="src">The implementation to cloned.</param>
        /// <param name="clone">Whether or not to clone the implementation.</param>
        private SecurityDefinitionRequestImmutable(SecurityDefinitionRequest src, bool clone)
        {
            if (src == null)
                throw new NullReferenceException("SecurityDefinitionRequest");
            // Only the implicit conversion and with reach this constructor, and both pass clone
            // false.
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>Clones the implementation to a mutable form.</summary>
        public SecurityDefinitionRequest CloneToMutable()
        { return _impl.Clone(); }

        /// <summary>
        /// As with the quote wrapper, null converts to an empty nullable and a non-null message is
        /// wrapped without a copy.
        /// </summary>
        public static implicit operator SecurityDefinitionRequestImmutable? (SecurityDefinitionRequest other)
        {
            if (other == null)
                return null;
            return new SecurityDefinitionRequestImmutable(other, clone: false);
        }

        public override bool Equals(object other) {
            // Equality covers every field, including each leg in order and the nested routing
            // record, because it rests on the message's own Equals.
            return other is SecurityDefinitionRequestImmutable && Equals((SecurityDefinitionRequestImmutable) other);
        }

        public bool Equals(SecurityDefinitionRequestImmutable other) { return _impl.Equals(other._impl); }

        public bool Equals(SecurityDefinitionRequestImmutable? other)
        {
            if (!other.HasValue) return false;
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() {
            return _impl.GetHashCode();
        }
        public override string ToString() { return _impl.ToString(); }

        /// <summary>
        /// Compares content, not identity, through object.Equals and the Equals(object) override.
        /// </summary>
        public static bool operator ==(SecurityDefinitionRequestImmutable left, SecurityDefinitionRequestImmutable right) {
            return object.Equals(left, right);
        }
        public static bool operator !=(SecurityDefinitionRequestImmutable left, SecurityDefinitionRequestImmutable right) {
            return !(left == right);
        }

        /// <summary>Value of the "accountId" field.</summary>
        public uint AccountId { get { return _impl.AccountId; } }

        /// <summary>Value of the "subType" field.</summary>
        public SecurityDefinitionRequest.Types.SubType SubType { get { return _impl.SubType; } }

        /// <summary>Value of the "manual_order_indicator" field.</summary>
        public ManualOrderIndicator ManualOrderIndicator { get { return _impl.ManualOrderIndicator; } }

        /// <summary>Value of the "memo" field.</summary>
        public string Memo { get { return _impl.Memo; } }

        /// <summary>Values of the "legs" field.</summary>
        public scg::IEnumerable<ContractLegImmutable> Legs { get { return _impl.Legs.Select(t => (ContractLegImmutable) t); } }

        /// <summary>Value of the "external_routing_record" field.</summary>
        public RoutingRecordImmutable ExternalRoutingRecord { get { if (_impl.ExternalRoutingRecord == null) { throw new System.NullReferenceException("ExternalRoutingRecord"); } return (RoutingRecordImmutable) _impl.ExternalRoutingRecord; } }

        /// <summary>Gets whether the "external_routing_record" field is set</summary>
        public bool HasExternalRoutingRecord { get { return _impl.ExternalRoutingRecord != null; } }

        /// <summary>
        /// Legs uses a collection initializer, which adds the whole sequence to the fresh message's
        /// empty repeated field. Passing legs therefore replaces the list rather than appending, so
        /// with three current legs, with(legs: new[] { leg }) yields one leg. An empty sequence
        /// gives no legs, and null keeps the current ones. external_routing_record also keeps the
        /// current nested message when null, so with cannot clear it.
        /// </summary>
        public SecurityDefinitionRequestImmutable with(
            uint? account_id = null,
            SecurityDefinitionRequest.Types.SubType? sub_type = null,
            ManualOrderIndicator? manual_order_indicator = null,
            string memo = null,
            scg::IEnumerable<ContractLeg> legs = null,
            RoutingRecord external_routing_record = null)
            => new SecurityDefinitionRequestImmutable(
                    new SecurityDefinitionRequest
                    {
                        AccountId = account_id ?? _impl.AccountId,
                        SubType = sub_type ?? _impl.SubType,
                        ManualOrderIndicator = manual_order_indicator ?? _impl.ManualOrderIndicator,
                        Memo = memo ?? _impl.Memo,
                        Legs = { legs ?? _impl.Legs },
                        ExternalRoutingRecord = external_routing_record ?? _impl.ExternalRoutingRecord
                    }, clone: false);
    }
    /// <summary>Immutable wrapper around Response</summary>
    public readonly struct ResponseImmutable : IImmutableMessage
    {
        /// <summary>
        /// Wrapped response carrying an order key, an error code and a text message; the same
        /// cloning and sharing rules as the request wrappers apply.
        /// </summary>
        private readonly Response _impl;

        /// <summary>Descriptor for the inner type.</summary>
        public static pbr::MessageDescriptor Descriptor { get { return Response.Descriptor; } }
        pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return Response.Descriptor; } }

        public int CalculateSize() { return _impl.CalculateSize(); }
        
        public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

        /// <summary>Constructs an immutable wrapper around the given implementation type.</summary>
        /// <param name="src">The implementation to cloned.</param>
        public ResponseImmutable(Response src)
        {
            if (src == null)
                throw new NullReferenceException("Response");
            // Cloning here means a Response the caller goes on reusing or refilling does not alter
            // this wrapper.
            _impl = src.Clone();
        }

        /// <summary>Constructs an immutable wrapper around the given implementation type.</summary>
        /// <param name="src">The implementation to cloned.</param>
        /// <param name="clone">Whether or not to clone the implementation.</param>
        private ResponseImmutable(Response src, bool clone)
        {
            if (src == null)
                throw new NullReferenceException("Response");
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>Clones the implementation to a mutable form.</summary>
        public Response CloneToMutable()
        { return _impl.Clone(); }

        /// <summary>
        /// Lets a Response be assigned directly to a ResponseImmutable? variable; the result shares
        /// the message, so the caller should stop mutating it.
        /// </summary>
        public static implicit operator ResponseImmutable? (Response other)
        {
            if (other == null)
                return null;
            return new ResponseImmutable(other, clone: false);
        }

        public override bool Equals(object other) {
            // Boxed ResponseImmutable values are unboxed and compared by content; every other
            // object gives false.
            return other is ResponseImmutable && Equals((ResponseImmutable) other);
        }

        public bool Equals(ResponseImmutable other) { return _impl.Equals(other._impl); }

        public bool Equals(ResponseImmutable? other)
        {
            // A missing value is unequal rather than an error.
            if (!other.HasValue) return false;
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() {
            return _impl.GetHashCode();
        }
        public override string ToString() { return _impl.ToString(); }

        /// <summary>
        /// Two wrappers around separate Response objects with the same key, code and text compare
        /// equal here.
        /// </summary>
        public static bool operator ==(ResponseImmutable left, ResponseImmutable right) {
            return object.Equals(left, right);
        }
        public static bool operator !=(ResponseImmutable left, ResponseImmutable right) {
            return !(left == right);
        }

        /// <summary>Value of the "orderKey" field.</summary>
        public uint OrderKey { get { return _impl.OrderKey; } }

        /// <summary>Value of the "errorCode" field.</summary>
        public OrderError ErrorCode { get { return _impl.ErrorCode; } }

        /// <summary>Value of the "msg" field.</summary>
        public string Msg { get { return _impl.Msg; } }

        /// <summary>
        /// Supplied values always win, even when they equal the protobuf default. On a response
        /// with OrderKey 7, with(order_key: 0) gives OrderKey 0, because 0 is a supplied value
        /// rather than null. ErrorCode and Msg keep their current values.
        /// </summary>
        public ResponseImmutable with(
            uint? order_key = null,
            OrderError? error_code = null,
            string msg = null)
            => new ResponseImmutable(
                    new Response
                    {
                        OrderKey = order_key ?? _impl.OrderKey,
                        ErrorCode = error_code ?? _impl.ErrorCode,
                        Msg = msg ?? _impl.Msg
                    }, clone: false);
    }
    /// <summary>Immutable wrapper around RFQResponse</summary>
    public readonly struct RFQResponseImmutable : IImmutableMessage
    {
        /// <summary>
        /// Wrapped quote-request result with a success flag, error text, exchange quote id and
        /// exchange reject code.
        /// </summary>
        private readonly RFQResponse _impl;

        /// <summary>Descriptor for the inner type.</summary>
        public static pbr::MessageDescriptor Descriptor { get { return RFQResponse.Descriptor; } }
        pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return RFQResponse.Descriptor; } }

        public int CalculateSize() { return _impl.CalculateSize(); }
        
        public void WriteTo(pb::CodedOutputStream output) { _impl.WriteTo(output); }

        /// <summary>Constructs an immutable wrapper around the given implementation type.</summary>
        /// <param name="src">The implementation to cloned.</param>
        public RFQResponseImmutable(RFQResponse src)
        {
            if (src == null)
                throw new NullReferenceException("RFQResponse");
            // The clone keeps this wrapper fixed even if the caller later edits src.
            _impl = src.Clone();
        }

        /// <summary>Constructs an immutable wrapper around the given implementation type.</summary>
        /// <param name="src">The implementation to cloned.</param>
        /// <param name="clone">Whether or not to clone the implementation.</param>
        private RFQResponseImmutable(RFQResponse src, bool clone)
        {
            if (src == null)
                throw new NullReferenceException("RFQResponse");
            _impl = clone ? src.Clone() : src;
        }

        /// <summary>Clones the implementation to a mutable form.</summary>
        public RFQResponse CloneToMutable()
        { return _impl.Clone(); }

        /// <summary>
        /// A null RFQResponse becomes an empty nullable; a non-null one is wrapped in place without
        /// cloning.
        /// </summary>
        public static implicit operator RFQResponseImmutable? (RFQResponse other)
        {
            if (other == null)
                return null;
            return new RFQResponseImmutable(other, clone: false);
        }

        public override bool Equals(object other) {
            // Only a boxed RFQResponseImmutable can be equal; the cast then compares the two
            // messages' fields.
            return other is RFQResponseImmutable && Equals((RFQResponseImmutable) other);
        }

        public bool Equals(RFQResponseImmutable other) { return _impl.Equals(other._impl); }

        public bool Equals(RFQResponseImmutable? other)
        {
            if (!other.HasValue) return false;
            return _impl.Equals(other.Value._impl);
        }

        public override int GetHashCode() {
            return _impl.GetHashCode();
        }
        public override string ToString() { return _impl.ToString(); }

        public static bool operator ==(RFQResponseImmutable left, RFQResponseImmutable right) {
            // Routed through object.Equals, so the comparison is by field content and never by
            // reference.
            return object.Equals(left, right);
        }
        public static bool operator !=(RFQResponseImmutable left, RFQResponseImmutable right) {
            return !(left == right);
        }

        /// <summary>Value of the "success" field.</summary>
        public bool Success { get { return _impl.Success; } }

        /// <summary>Value of the "errorMsg" field.</summary>
        public string ErrorMsg { get { return _impl.ErrorMsg; } }

        /// <summary>Value of the "exchangeQuoteId" field.</summary>
        public string ExchangeQuoteId { get { return _impl.ExchangeQuoteId; } }

        /// <summary>Value of the "exchangeRejectCode" field.</summary>
        public int ExchangeRejectCode { get { return _impl.ExchangeRejectCode; } }

        /// <summary>
        /// success is a nullable bool, so false can be supplied explicitly: with(success: false) on
        /// a successful response gives Success false, with ErrorMsg, ExchangeQuoteId and
        /// ExchangeRejectCode copied unchanged. String arguments follow the null-keeps rule, so an
        /// empty string clears a text field while null leaves it as it was. exchange_reject_code 0
        /// likewise overwrites any current code.
        /// </summary>
        public RFQResponseImmutable with(
            bool? success = null,
            string error_msg = null,
            string exchange_quote_id = null,
            int? exchange_reject_code = null)
            => new RFQResponseImmutable(
                    new RFQResponse
                    {
                        Success = success ?? _impl.Success,
                        ErrorMsg = error_msg ?? _impl.ErrorMsg,
                        ExchangeQuoteId = exchange_quote_id ?? _impl.ExchangeQuoteId,
                        ExchangeRejectCode = exchange_reject_code ?? _impl.ExchangeRejectCode
                    }, clone: false);
    }
}
#pragma warning restore 1591, 0612, 3021
