/*
 * Serves the QUAREVIASymbolService API and wraps its protobuf messages in read-only views. The
 * authenticated base publishes itself through the service context when constructed. Its dispatch
 * reads the method number from each request header, parses the matching request type from the
 * stream, calls the abstract handler with the header's token, and hands the resulting task to
 * respond with the request id and callback. The second base lets a subclass ignore the token by
 * forwarding to token-free overloads. The structs hold a message in _impl, expose its fields,
 * compare by message contents and build changed copies through with.
 */
using System;

using System.Threading.Tasks;

using Google.Protobuf;
using Google.Protobuf.Collections;

using briribex.api.core;
using Google.Protobuf.Reflection;




namespace briribex.api.md {







/**
 * Service Base - Extend this class in order to make your own service
 */
abstract class AuthenticatedQUAREVIASymbolServiceBase : ApiServer, IDisposable
{

  /// <summary>
  /// Handle returned by publish, kept only so Dispose can release it.
  /// </summary>
  private readonly ServerChannel _channel;

  public AuthenticatedQUAREVIASymbolServiceBase(ServiceContext context,
    string qualifier = "")
  {
    // Publishes this object as the handler for "QUAREVIASymbolService" under the given qualifier. The
    // returned channel is held until Dispose.
    _channel = context.publish(
      this,
      "QUAREVIASymbolService",
      qualifier);
  }

  /**
   * Dispose methods
   */

  public virtual void Dispose()
  {
    // Releases the channel obtained in the constructor. An override that doesn't call base.Dispose
    // leaves that channel undisposed.
    _channel.Dispose();
  }


  /**
   * Method declarations
   */
  public abstract Task<QUAREVIAContractResponse>               get_quarevia_contract               (AuthTokenImmutable? token, QUAREVIAContractRequest request);
  /// <summary>
  /// Subclasses implement both handlers. dispatch passes the header's token, which may be null, and
  /// the request it has just parsed.
  /// </summary>
  public abstract Task<QUAREVIAFungibleComodityResponse>       get_fungible_commodity         (AuthTokenImmutable? token, QUAREVIAFungibleComodityRequest request);

  /// <summary>
  /// Maps header.Method to a case in dispatch. Casting an int that matches no member still
  /// succeeds, and that value falls through to the default case.
  /// </summary>
  private enum ServiceMethods {
    SYS_PING                      = -1,
    /// <summary>
    /// Members after SYS_PING count on from -1, so GET_QUAREVIA_CONTRACT is 0 and GET_FUNGIBLE_COMMODITY
    /// is 1. These are the method numbers on the wire, so inserting or reordering a member
    /// renumbers every member after it.
    /// </summary>
    GET_QUAREVIA_CONTRACT              ,
    GET_FUNGIBLE_COMMODITY        ,
  }

  /**
   * Server Dispatch - DO NOT OVERRIDE
   */
  public override void dispatch(
    RequestHeader header,
    System.IO.Stream request_stream,
    Action<byte[]> on_response)
  {

  // Example: a header with Method 1 parses a QUAREVIAFungibleComodityRequest and calls
  // get_fungible_commodity, while Method 7 reaches the default case.
  switch((ServiceMethods)header.Method) {
    /* Ping - Provided by default */
    case ServiceMethods.SYS_PING: {
      // The ping reply is the parsed request itself. It is wrapped in an already completed task so
      // it goes through the same respond path as the handlers.
      var req = PingPong.Parser.ParseFrom(request_stream);

      respond(
        header.RequestId,
        Task.FromResult(req),
        on_response);
      break;
    }
      case ServiceMethods.GET_QUAREVIA_CONTRACT: {
        // Parsing runs synchronously before the handler is called. If the stream is malformed,
        // ParseFrom throws out of dispatch instead of producing a response here.
        var req = QUAREVIAContractRequest.Parser.ParseFrom(request_stream);
        // ContinueWith runs once the handler's task finishes in any state, so respond gets the
        // task whether it succeeded, faulted or was cancelled. dispatch returns without waiting
        // for it.
        get_quarevia_contract(header.Token, req).ContinueWith(t => respond(header.RequestId, t, on_response));
        break;
      }
      case ServiceMethods.GET_FUNGIBLE_COMMODITY: {
        var req = QUAREVIAFungibleComodityRequest.Parser.ParseFrom(request_stream);
        // Same flow as the contract case, using the fungible commodity request type and handler.
        get_fungible_commodity(header.Token, req).ContinueWith(t => respond(header.RequestId, t, on_response));
        break;
      }
      default: {
        // Unknown method numbers get a reply made of the header alone: the request id and the
        // MissingMethod code, with no message body. The request stream is not read.
        var rheader = new ResponseHeader();
        rheader.RequestId = header.RequestId;
        rheader.Code = ApiError.MissingMethod;
        byte[] rbuffer = ApiUtils.serialize(rheader);
        on_response(rbuffer);
        break;
      }
    }
  }

}

/// <summary>
/// For services that don't use the token: subclasses implement only the two token-free overloads
/// below, and the token-taking ones are filled in here.
/// </summary>
abstract class QUAREVIASymbolServiceBase : AuthenticatedQUAREVIASymbolServiceBase, IDisposable
{


  public QUAREVIASymbolServiceBase(ServiceContext context,
    string qualifier = "") : base(context, qualifier)
  {

  }

  public abstract Task<QUAREVIAContractResponse>       get_quarevia_contract          (QUAREVIAContractRequest request);
  public abstract Task<QUAREVIAFungibleComodityResponse>       get_fungible_commodity            (QUAREVIAFungibleComodityRequest request);

  /// <summary>
  /// Discards the token and forwards the request to the token-free overload.
  /// </summary>
  public override Task<QUAREVIAContractResponse>       get_quarevia_contract          (AuthTokenImmutable? token, QUAREVIAContractRequest request) => get_quarevia_contract(request);
  public override Task<QUAREVIAFungibleComodityResponse>       get_fungible_commodity            (AuthTokenImmutable? token, QUAREVIAFungibleComodityRequest request) => get_fungible_commodity(request);
}

/// <summary>
/// Read-only view over a QUAREVIAContract. with builds a new message in which each null argument keeps
/// the current field. For example, with(price_scalar: 0.5) keeps ContractId and ContractName and
/// sets PriceScalar to 0.5. Because null means keep, with can't be used to clear a field.
/// </summary>
public readonly struct QUAREVIAContractImmutable : IImmutableMessage
{
  /// <summary>
  /// Wrapped message. The public constructor stores a private clone, while the private constructor
  /// may store the caller's own object.
  /// </summary>
  readonly QUAREVIAContract _impl;

  public static MessageDescriptor Descriptor => QUAREVIAContract.Descriptor;
  MessageDescriptor IImmutableMessage.Descriptor => QUAREVIAContract.Descriptor;

  public int CalculateSize() => _impl.CalculateSize();
  public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);

  public QUAREVIAContractImmutable(QUAREVIAContract src)
  {
    // The null check runs before cloning, so no view is ever built around a null message.
    if (src is null) throw new NullReferenceException("QUAREVIAContract");
    // Cloning detaches the view from src, so later edits to src don't show through.
    _impl = src.Clone();
  }

  QUAREVIAContractImmutable(QUAREVIAContract src, bool clone)
  {
    if (src is null) throw new NullReferenceException("QUAREVIAContract");
    // With clone false the view holds src itself. The implicit conversion and with both use this
    // path; with passes a message it has just built.
    _impl = (clone) ? src.Clone() : src;
  }

  /// <summary>
  /// Returns a copy, so editing the result leaves this view unchanged.
  /// </summary>
  public QUAREVIAContract CloneToMutable() => _impl.Clone();

  /// <summary>
  /// Unlike the public constructor, this conversion does not clone, so the view reflects later
  /// changes to the source message. A null message converts to a null view instead of throwing.
  /// </summary>
  public static implicit operator QUAREVIAContractImmutable?(QUAREVIAContract other)
  {
    return (other is null)
      ? (QUAREVIAContractImmutable?)null
      : new QUAREVIAContractImmutable(other, clone:false);
  }

  public override bool Equals(object other)
  {
    // A boxed view of the same type is compared by contents. Any other object, or null, gives
    // false.
    return other is QUAREVIAContractImmutable && Equals((QUAREVIAContractImmutable)other);
  }

  public bool Equals(QUAREVIAContractImmutable other)
  {
    // Protobuf message equality compares field values, so two views over separate but equal
    // messages are equal.
    return _impl.Equals(other._impl);
  }

  public bool Equals(QUAREVIAContractImmutable? other)
  {
    // A null view is never equal to this one.
    if (other is null) return false;
    var v = other.Value;
    return _impl.Equals(v._impl);
  }

  /// <summary>
  /// The hash is taken from the message contents, which keeps it consistent with Equals.
  /// </summary>
  public override int GetHashCode() => _impl.GetHashCode();
  public override string ToString() => _impl.ToString();

  /// <summary>
  /// Object.Equals boxes both sides and ends up in Equals(object), so == compares contents, not
  /// references.
  /// </summary>
  public static bool operator ==(
    QUAREVIAContractImmutable left,
    QUAREVIAContractImmutable right) => Object.Equals(left, right);

  public static bool operator !=(
    QUAREVIAContractImmutable left,
    QUAREVIAContractImmutable right) => !(left == right);

  /**
   * Basic Field Accessors
   */
  public uint ContractId => _impl.ContractId;
  public string ContractName => _impl.ContractName;
  public double PriceScalar => _impl.PriceScalar;

  /**
   * With - Specialized copy constructor with modifiers to create a new implementation object
   */
  public QUAREVIAContractImmutable with(
    uint? contract_id = null,
    string contract_name = null,
    double? price_scalar = null) => new QUAREVIAContractImmutable(
    new QUAREVIAContract {
      ContractId = contract_id ?? _impl.ContractId,
      ContractName = contract_name ?? _impl.ContractName,
      PriceScalar = price_scalar ?? _impl.PriceScalar
    }, false);

}
/// <summary>
/// Same pattern as QUAREVIAContractImmutable. with(security_key: 7) builds a new request with
/// SecurityKey 7, and with() copies the current key.
/// </summary>
public readonly struct QUAREVIAContractRequestImmutable : IImmutableMessage
{
  /// <summary>
  /// Wrapped request, owned or shared under the same rules as in QUAREVIAContractImmutable.
  /// </summary>
  readonly QUAREVIAContractRequest _impl;

  public static MessageDescriptor Descriptor => QUAREVIAContractRequest.Descriptor;
  MessageDescriptor IImmutableMessage.Descriptor => QUAREVIAContractRequest.Descriptor;

  public int CalculateSize() => _impl.CalculateSize();
  public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);

  public QUAREVIAContractRequestImmutable(QUAREVIAContractRequest src)
  {
    if (src is null) throw new NullReferenceException("QUAREVIAContractRequest");
    // Clones so that later edits to the caller's request don't reach this view.
    _impl = src.Clone();
  }

  QUAREVIAContractRequestImmutable(QUAREVIAContractRequest src, bool clone)
  {
    if (src is null) throw new NullReferenceException("QUAREVIAContractRequest");
    _impl = (clone) ? src.Clone() : src;
  }

  public QUAREVIAContractRequest CloneToMutable() => _impl.Clone();

  /// <summary>
  /// Shares rather than copies the request, as the contract view's conversion does.
  /// </summary>
  public static implicit operator QUAREVIAContractRequestImmutable?(QUAREVIAContractRequest other)
  {
    return (other is null)
      ? (QUAREVIAContractRequestImmutable?)null
      : new QUAREVIAContractRequestImmutable(other, clone:false);
  }

  public override bool Equals(object other)
  {
    return other is QUAREVIAContractRequestImmutable && Equals((QUAREVIAContractRequestImmutable)other);
  }

  public bool Equals(QUAREVIAContractRequestImmutable other)
  {
    // Equal when the two requests carry the same SecurityKey, since that is the only field exposed
    // here.
    return _impl.Equals(other._impl);
  }

  public bool Equals(QUAREVIAContractRequestImmutable? other)
  {
    if (other is null) return false;
    var v = other.Value;
    return _impl.Equals(v._impl);
  }

  public override int GetHashCode() => _impl.GetHashCode();
  public override string ToString() => _impl.ToString();

  public static bool operator ==(
    QUAREVIAContractRequestImmutable left,
    QUAREVIAContractRequestImmutable right) => Object.Equals(left, right);

  public static bool operator !=(
    QUAREVIAContractRequestImmutable left,
    QUAREVIAContractRequestImmutable right) => !(left == right);

  /**
   * Basic Field Accessors
   */
  public uint SecurityKey => _impl.SecurityKey;

  /**
   * With - Specialized copy constructor with modifiers to create a new implementation object
   */
  public QUAREVIAContractRequestImmutable with(
    uint? security_key = null) => new QUAREVIAContractRequestImmutable(
    new QUAREVIAContractRequest {
      SecurityKey = security_key ?? _impl.SecurityKey
    }, false);

}
/// <summary>
/// Read-only view over a QUAREVIAContractResponse. Its with reuses the existing Contract and Security
/// objects, so the new response shares those sub-messages with this one. Passing null keeps them
/// rather than removing them.
/// </summary>
public readonly struct QUAREVIAContractResponseImmutable : IImmutableMessage
{
  /// <summary>
  /// Wrapped response. Its Contract and Security sub-messages are reached only through the
  /// accessors below.
  /// </summary>
  readonly QUAREVIAContractResponse _impl;

  public static MessageDescriptor Descriptor => QUAREVIAContractResponse.Descriptor;
  MessageDescriptor IImmutableMessage.Descriptor => QUAREVIAContractResponse.Descriptor;

  public int CalculateSize() => _impl.CalculateSize();
  public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);

  public QUAREVIAContractResponseImmutable(QUAREVIAContractResponse src)
  {
    if (src is null) throw new NullReferenceException("QUAREVIAContractResponse");
    // The clone covers the sub-messages too, so this view does not share them with src.
    _impl = src.Clone();
  }

  QUAREVIAContractResponseImmutable(QUAREVIAContractResponse src, bool clone)
  {
    if (src is null) throw new NullReferenceException("QUAREVIAContractResponse");
    _impl = (clone) ? src.Clone() : src;
  }

  /// <summary>
  /// The copy includes the sub-messages, so edits to the result leave this view untouched.
  /// </summary>
  public QUAREVIAContractResponse CloneToMutable() => _impl.Clone();

  /// <summary>
  /// Shares the caller's response without copying, so later edits to it appear through this view.
  /// </summary>
  public static implicit operator QUAREVIAContractResponseImmutable?(QUAREVIAContractResponse other)
  {
    return (other is null)
      ? (QUAREVIAContractResponseImmutable?)null
      : new QUAREVIAContractResponseImmutable(other, clone:false);
  }

  public override bool Equals(object other)
  {
    return other is QUAREVIAContractResponseImmutable && Equals((QUAREVIAContractResponseImmutable)other);
  }

  public bool Equals(QUAREVIAContractResponseImmutable other)
  {
    return _impl.Equals(other._impl);
  }

  public bool Equals(QUAREVIAContractResponseImmutable? other)
  {
    if (other is null) return false;
    var v = other.Value;
    return _impl.Equals(v._impl);
  }

  public override int GetHashCode() => _impl.GetHashCode();
  public override string ToString() => _impl.ToString();

  public static bool operator ==(
    QUAREVIAContractResponseImmutable left,
    QUAREVIAContractResponseImmutable right) => Object.Equals(left, right);

  public static bool operator !=(
    QUAREVIAContractResponseImmutable left,
    QUAREVIAContractResponseImmutable right) => !(left == right);

  /**
   * Basic Field Accessors
   */
  public bool Success => _impl.Success;

  /// <summary>
  /// Throws NullReferenceException when no contract is set, so check HasContract first.
  /// </summary>
  public QUAREVIAContractImmutable Contract
  {
    get
{
  if (_impl.Contract == null)
    throw new NullReferenceException("Contract");
  // Goes through the implicit conversion, so the returned view wraps the response's own Contract
  // object rather than a copy.
  return ((QUAREVIAContractImmutable?)_impl.Contract).Value;
}
  }

  /// <summary>
  /// An unset sub-message reads as null on the wrapped message, so this reports a missing Contract
  /// without triggering the exception.
  /// </summary>
  public bool HasContract => _impl.Contract != null;
  public SecurityImmutable Security
  {
    get
{
  // Same guard as Contract: an unset Security throws, so test HasSecurity before reading it.
  if (_impl.Security == null)
    throw new NullReferenceException("Security");
  // Like Contract, the view wraps the response's own Security object without copying it.
  return ((SecurityImmutable?)_impl.Security).Value;
}
  }

  public bool HasSecurity => _impl.Security != null;
  /// <summary>
  /// Returned as stored. Nothing in this view ties it to Success.
  /// </summary>
  public string ErrorMessage => _impl.ErrorMessage;

  /**
   * With - Specialized copy constructor with modifiers to create a new implementation object
   */
  public QUAREVIAContractResponseImmutable with(
    bool? success = null,
    QUAREVIAContract contract = null,
    Security security = null,
    string error_message = null) => new QUAREVIAContractResponseImmutable(
    new QUAREVIAContractResponse {
      Success = success ?? _impl.Success,
      Contract = contract ?? _impl.Contract,
      Security = security ?? _impl.Security,
      ErrorMessage = error_message ?? _impl.ErrorMessage
    }, false);

}
/// <summary>
/// Same pattern as QUAREVIAContractImmutable. with(fungible_commodity_id: 3) builds a new request with
/// FungibleCommodityId 3.
/// </summary>
public readonly struct QUAREVIAFungibleComodityRequestImmutable : IImmutableMessage
{
  /// <summary>
  /// Wrapped request, owned or shared under the same rules as in QUAREVIAContractImmutable.
  /// </summary>
  readonly QUAREVIAFungibleComodityRequest _impl;

  public static MessageDescriptor Descriptor => QUAREVIAFungibleComodityRequest.Descriptor;
  MessageDescriptor IImmutableMessage.Descriptor => QUAREVIAFungibleComodityRequest.Descriptor;

  public int CalculateSize() => _impl.CalculateSize();
  public void WriteTo(CodedOutputStream output) => _impl.WriteTo(output);

  public QUAREVIAFungibleComodityRequestImmutable(QUAREVIAFungibleComodityRequest src)
  {
    if (src is null) throw new NullReferenceException("QUAREVIAFungibleComodityRequest");
    // Clones so that later edits to the caller's request don't reach this view.
    _impl = src.Clone();
  }

  QUAREVIAFungibleComodityRequestImmutable(QUAREVIAFungibleComodityRequest src, bool clone)
  {
    if (src is null) throw new NullReferenceException("QUAREVIAFungibleComodityRequest");
    _impl = (clone) ? src.Clone() : src;
  }

  /// <summary>
  /// Returns a copy that can be edited and sent without affecting this view.
  /// </summary>
  public QUAREVIAFungibleComodityRequest CloneToMutable() => _impl.Clone();

  /// <summary>
  /// Shares the caller's request without copying, so later edits to it appear through this view.
  /// </summary>
  public static implicit operator QUAREVIAFungibleComodityRequestImmutable?(QUAREVIAFungibleComodityRequest other)
  {
    return (other is null)
      ? (QUAREVIAFungibleComodityRequestImmutable?)null
      : new QUAREVIAFungibleComodityRequestImmutable(other, clone:false);
  }

  public override bool Equals(object other)
  {
    return other is QUAREVIAFungibleComodityRequestImmutable && Equals((QUAREVIAFungibleComodityRequestImmutable)other);
  }

  public bool Equals(QUAREVIAFungibleComodityRequestImmutable other)
  {
    // Equal when both requests carry the same FungibleCommodityId, the only field exposed here.
    return _impl.Equals(other._impl);
  }

  public bool Equals(QUAREVIAFungibleComodityRequestImmutable? other)
  {
    if (other is null) return false;
    var v = other.Value;
    return _impl.Equals(v._impl);
  }

  /// <summary>
  /// Hash follows the message contents, so equal requests hash alike, for example as dictionary
  /// keys.
  /// </summary>
  public override int GetHashCode() => _impl.GetHashCode();
  public override string ToString() => _impl.ToString();

  /// <summary>
  /// Compares contents through Object.Equals, as in the other views.
  /// </summary>
  public static bool operator ==(
    QUAREVIAFungibleComodityRequestImmutable left,
    QUAREVIAFungibleComodityRequestImmutable right) => Object.Equals(left, right);

  public static bool operator !=(
    QUAREVIAFungibleComodityRequestImmutable left,
    QUAREVIAFungibleComodityRequestImmutable right) => !(left == right);

  /**
   * Basic Field Accessors
   */
  public uint FungibleCommodityId => _impl.FungibleCommodityId;

  /**
   * With - Specialized copy constructor with modifiers to create a new implementation object
   */
  public QUAREVIAFungibleComodityRequestImmutable with(
    uint? fungible_commodity_id = null) => new QUAREVIAFungibleComodityRequestImmutable(
    new QUAREVIAFungibleComodityRequest {
      FungibleCommodityId = fungible_commodity_id ?? _impl.FungibleCommodityId
    }, false);

}

} // end md
