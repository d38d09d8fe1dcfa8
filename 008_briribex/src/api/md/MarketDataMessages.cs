/*
 * Wraps a mutable QUAREVIAFungibleComodityResponse in a read-only struct that keeps its own copy,
 * and registers the protobuf file descriptor for the market data service messages. The wrapper
 * copies on the way in, through the public constructor and the implicit conversion, and on the way
 * out through CloneToMutable. Later edits to a source message or to a returned copy therefore do
 * not show through. Size, serialization, equality, hashing and text all pass straight to the held
 * message. Changes are made through @with, which builds a new message and wraps it without a
 * second copy. MarketDataServiceReflection decodes an embedded serialized descriptor once and
 * links it to its dependency descriptors and to the message CLR types.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using System.Linq;
namespace briribex.api.md {

  /// <summary>
  /// A default instance of this struct has a null _impl, so any member that reads _impl throws
  /// NullReferenceException on it.
  /// </summary>
  public readonly struct QUAREVIAFungibleComodityResponseImmutable : IImmutableMessage {
  
    /// <summary>
    /// Not handed out as a whole; members either delegate to it or return clones, which keeps the
    /// wrapped message fixed after construction.
    /// </summary>
    private readonly QUAREVIAFungibleComodityResponse _impl;
  
    /// <summary>Gets the descriptor for this message type.</summary>
    public static pbr::MessageDescriptor Descriptor { get { return global::briribex.api.md.QUAREVIAFungibleComodityResponse.Descriptor; } }
  
    /// <summary>Gets the descriptor for this message.</summary>
    pbr::MessageDescriptor IImmutableMessage.Descriptor { get { return global::briribex.api.md.QUAREVIAFungibleComodityResponse.Descriptor; } }
  
    /// <summary>
    /// Calculates the size of this message.
    /// </summary>
    /// <returns>
    /// The number of bytes required to write this message
    /// to a coded output stream.
    /// </returns>
    public int CalculateSize() {
      // Delegates to the held message, so the size matches exactly what WriteTo emits for the same
      // content.
      return _impl.CalculateSize();
    }
  
    /// <summary>
    /// Writes this message to a given coded output stream.
    /// </summary>
    /// <param name="output">
    /// The coded output stream to write to.
    /// </param>
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes only the held message's bytes; the wrapper adds no framing or prefix of its own.
      _impl.WriteTo(output);
    }
  
    /// <summary>
    /// Copies src so the caller may keep changing its own message; a null src throws
    /// NullReferenceException carrying the type name, not ArgumentNullException.
    /// </summary>
    public QUAREVIAFungibleComodityResponseImmutable(QUAREVIAFungibleComodityResponse src) {
      if (src == null) {
        throw new global::System.NullReferenceException("QUAREVIAFungibleComodityResponse");
      } else {
        _impl = src.Clone();
      }
    }
  
    private QUAREVIAFungibleComodityResponseImmutable(QUAREVIAFungibleComodityResponse src, bool clone) {
      if (src == null) {
        throw new global::System.NullReferenceException("QUAREVIAFungibleComodityResponse");
      } else {
        _impl = clone ? src.Clone() : src;
      }
    }
  
    /// <summary>
    /// Returns a new copy on each call, so edits to the result never reach the wrapper and two
    /// calls give independent messages.
    /// </summary>
    public QUAREVIAFungibleComodityResponse CloneToMutable() {
      return _impl.Clone();
    }
  
    /// <summary>
    /// The instance passed in is cloned, so later changes to that mutable message do not show
    /// through the wrapper. A null message converts to a null nullable
    /// rather than throwing.
    /// </summary>
    public static implicit operator QUAREVIAFungibleComodityResponseImmutable?(QUAREVIAFungibleComodityResponse other) {
      return other == null ? (QUAREVIAFungibleComodityResponseImmutable?)null : new QUAREVIAFungibleComodityResponseImmutable(other, clone: true);
    }
  
    public override bool Equals(object other) {
      // Only a boxed wrapper can be equal. A boxed mutable QUAREVIAFungibleComodityResponse with
      // identical content returns false.
      return other is QUAREVIAFungibleComodityResponseImmutable && Equals(other: (QUAREVIAFungibleComodityResponseImmutable)other);
    }
  
    /// <summary>
    /// Compares message content, not references; two wrappers made from the same source compare
    /// equal even though each holds its own clone.
    /// </summary>
    public bool Equals(QUAREVIAFungibleComodityResponseImmutable other) {
      return _impl.Equals(other._impl);
    }
  
    /// <summary>
    /// A null argument gives false; otherwise this compares exactly like the non-nullable overload.
    /// </summary>
    public bool Equals(QUAREVIAFungibleComodityResponseImmutable? other) {
      if (other == null) {
        return false;
      } else {
        return _impl.Equals(other.Value._impl);
      }
    }
  
    /// <summary>
    /// Hashes the held message, so wrappers that are equal under Equals hash alike and can serve as
    /// dictionary or set keys.
    /// </summary>
    public override int GetHashCode() {
      return _impl.GetHashCode();
    }
  
    public override string ToString() {
      // Uses the held message's text form, so a wrapper and the message it was made from print the
      // same.
      return _impl.ToString();
    }
  
    public static bool operator ==(QUAREVIAFungibleComodityResponseImmutable left, QUAREVIAFungibleComodityResponseImmutable right) {
      // object.Equals boxes both structs and ends in Equals(object), and so in a content
      // comparison of the held messages.
      return object.Equals(objA: left, objB: right);
    }
  
    public static bool operator !=(QUAREVIAFungibleComodityResponseImmutable left, QUAREVIAFungibleComodityResponseImmutable right) {
      // Defined as the negation of ==, so the two operators always agree.
      return !(left == right);
    }
  
    /// <summary>
    ///  represents a tradeable product
    /// </summary>
    public scg::IEnumerable<briribex.api.ProductImmutable> Product {
      get {
        // Select is lazy: each enumeration converts every Product to ProductImmutable again, with
        // no cached result between passes.
        return _impl.Product.Select(t => (ProductImmutable)t);
      }
    }
  
    public QUAREVIAFungibleComodityResponseImmutable @with(scg::IEnumerable<briribex.api.Product> product = null) {
      QUAREVIAFungibleComodityResponse impl = new QUAREVIAFungibleComodityResponse();
      // Adds the entries to the new message's repeated field; the receiver's own message is only
      // read here and is left unchanged.
      impl.Product.AddRange(product ?? _impl.Product);
      // Skips the second clone because impl was created in this method and is referenced nowhere
      // else.
      return new QUAREVIAFungibleComodityResponseImmutable(impl, clone: false);
    }
  }
  
  #region Static Init, Matcher
  /// <summary>Holder for reflection information generated from lib/api/services/MarketDataService.proto</summary>
  public static class MarketDataServiceReflection {

    #region Instance

    /// <summary>File descriptor for lib/api/services/MarketDataService.proto</summary>
    public static pbr::FileDescriptor Descriptor => descriptor;
    /// <summary>
    /// Assigned once by the static constructor, which the runtime runs before the Descriptor
    /// getter's first read, so readers never see it unset.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    #endregion Instance

    #region Static Constructor

    /// <summary>
    /// Runs once, on first use of the class; if it throws, the runtime raises
    /// TypeInitializationException and every later access to this class fails as well.
    /// </summary>
    static MarketDataServiceReflection() {
      // The Base64 chunks are joined by string.Concat and decoded into the serialized file
      // descriptor bytes, which are passed on unchanged.
      byte[] descriptorData = global::System.Convert.FromBase64String(string.Concat(
            "CihsaWIvYXBpL3NlcnZpY2VzL01hcmtldERhdGFTZXJ2aWNlLnByb3RvEgpi",
            "dHMuYXBpLm1kGilsaWIvbGlic3BhcmstY29yZS9wcm90b3MvQXBpb3B0aW9u",
            "cy5wcm90bxoVbGliL2FwaS9BcGljb3JlLnByb3RvGidsaWIvbGlic3Bhcmst",
            "Y29yZS9wcm90b3MvU2VjdXJpdHkucHJvdG8aF2xpYi9tZC9wcm90b3MvQ28y",
            "LnByb3RvIksKDFByb2R1Y3RFbnRyeRIYCgpwcm9kdWN0X2lkGAEgASgNQgSw",
            "kwQBEiEKB3Byb2R1Y3QYCiABKAsyEC5idHMuYXBpLlByb2R1Y3QidAoJQm9v",
            "a0VudHJ5EhoKDHNlY3VyaXR5X2tleRgBIAEoDUIEsJMEARIkCgZkaXJlY3QY",
            "CiABKAsyFC5idHMuY28yLkJvb2tNZXNzYWdlEiUKB2ltcGxpZWQYFCABKAsy",
            "FC5idHMuY28yLkJvb2tNZXNzYWdlIksKCU1pc2NFbnRyeRIaCgxzZWN1cml0",
            "eV9rZXkYASABKA1CBLCTBAESIgoEbWlzYxgKIAEoCzIULmJ0cy5jbzIuTWlz",
            "Y01lc3NhZ2UiWgoSRW50aXRsZW1lbnRSZXF1ZXN0EiEKBXRva2VuGAogASgL",
            "MhIuYnRzLmFwaS5BdXRoVG9rZW4SIQoHcHJvZHVjdBgUIAEoCzIQLmJ0cy5h",
            "cGkuUHJvZHVjdCJtChNFbnRpdGxlbWVudFJlc3BvbnNlEiEKBXRva2VuGAog",
            "ASgLMhIuYnRzLmFwaS5BdXRoVG9rZW4SIQoHcHJvZHVjdBgUIAEoCzIQLmJ0",
            "cy5hcGkuUHJvZHVjdBIQCghlbnRpdGxlZBgeIAEoCCJFCg1TZWFyY2hSZXF1",
            "ZXN0Eh0KBXZlbnVlGAEgASgOMg4uYnRzLmFwaS5WZW51ZRIVCg1zZWFyY2hf",
            "c3RyaW5nGAIgASgJIksKE1NlYXJjaFJlc3BvbnNlTWF0Y2gSHQoFdmVudWUY",
            "ASABKA4yDi5idHMuYXBpLlZlbnVlEhUKDXNlY3VyaXR5X2Rlc2MYAiABKAki",
            "VAoOU2VhcmNoUmVzcG9uc2USLgoFbWF0Y2gYASADKAsyHy5idHMuYXBpLm1k",
            "LlNlYXJjaFJlc3BvbnNlTWF0Y2gSEgoKaW5jb21wbGV0ZRgCIAEoCCJIChBT",
            "dWJzY3JpYmVSZXF1ZXN0Eh0KBXZlbnVlGAEgASgOMg4uYnRzLmFwaS5WZW51",
            "ZRIVCg1zZWN1cml0eV9kZXNjGAIgASgJImAKEVN1YnNjcmliZVJlc3BvbnNl",
            "Eg8KB3N1Y2Nlc3MYASABKAgSIwoIc2VjdXJpdHkYAiABKAsyES5idHMuYXBp",
            "LlNlY3VyaXR5EhUKDWVycm9yX21lc3NhZ2UYAyABKAkiEQoPUHJvZHVjdHNS",
            "ZXF1ZXN0IjUKEFByb2R1Y3RzUmVzcG9uc2USIQoHcHJvZHVjdBgBIAMoCzIQ",
            "LmJ0cy5hcGkuUHJvZHVjdCJqChFTZWN1cml0aWVzUmVxdWVzdBIgCghleGNo",
            "YW5nZRgBIAEoDjIOLmJ0cy5hcGkuVmVudWUSIwoEdHlwZRgCIAEoDjIVLmJ0",
            "cy5hcGkuU2VjdXJpdHlUeXBlEg4KBnN5bWJvbBgDIAEoCSI5ChJTZWN1cml0",
            "aWVzUmVzcG9uc2USIwoIc2VjdXJpdHkYASADKAsyES5idHMuYXBpLlNlY3Vy",
            "aXR5IjAKCU1ERW50cnlJRBITCgtzZWN1cml0eV9pZBgBIAEoDRIOCgZjdXJz",
            "b3IYAiABKAQi3AIKB01ERW50cnkSIQoCaWQYASABKAsyFS5idHMuYXBpLm1k",
            "Lk1ERW50cnlJRBIsCgtmZWVkX3N0YXR1cxgCIAEoDjIXLmJ0cy5jbzIuU2Vj",
            "dXJpdHlTdGF0dXMSKAoKZGlyZWN0X21icBgDIAEoCzIULmJ0cy5jbzIuQm9v",
            "a01lc3NhZ2USKQoLaW1wbGllZF9tYnAYBCABKAsyFC5idHMuY28yLkJvb2tN",
            "ZXNzYWdlEikKCmxhc3RfdHJhZGUYBSABKAsyFS5idHMuY28yLlRyYWRlTWVz",
            "c2FnZRItCgliaWRfc3RhdHMYBiABKAsyGi5idHMuY28yLkxldmVsU3RhdHNN",
            "ZXNzYWdlEi0KCWFza19zdGF0cxgHIAEoCzIaLmJ0cy5jbzIuTGV2ZWxTdGF0",
            "c01lc3NhZ2USIgoEbWlzYxgIIAEoCzIULmJ0cy5jbzIuTWlzY01lc3NhZ2Ui",
            "MwoJTURSZXF1ZXN0EiYKB3N1YmplY3QYAiADKAsyFS5idHMuYXBpLm1kLk1E",
            "RW50cnlJRCIwCgpNRFJlc3BvbnNlEiIKBWVudHJ5GAEgAygLMhMuYnRzLmFw",
            "aS5tZC5NREVudHJ5IjQKDVRyYWRlc1JlcXVlc3QSEwoLc2VjdXJpdHlfaWQY",
            "ASABKA0SDgoGY3Vyc29yGAIgASgDIlsKDlRyYWRlc1Jlc3BvbnNlEhMKC3Nl",
            "Y3VyaXR5X2lkGAEgASgNEg4KBmN1cnNvchgCIAEoAxIkCgV0cmFkZRgDIAMo",
            "CzIVLmJ0cy5jbzIuVHJhZGVNZXNzYWdlMtUGChFNYXJrZXREYXRhU2Vydmlj",
            "ZRI8Cghwcm9kdWN0cxIULmJ0cy5hcGkuVm9pZE1lc3NhZ2UaGC5idHMuYXBp",
            "Lm1kLlByb2R1Y3RFbnRyeTABEjcKCnNlY3VyaXRpZXMSFC5idHMuYXBpLlZv",
            "aWRNZXNzYWdlGhEuYnRzLmFwaS5TZWN1cml0eTABEkkKDGdldF9wcm9kdWN0",
            "cxIbLmJ0cy5hcGkubWQuUHJvZHVjdHNSZXF1ZXN0GhwuYnRzLmFwaS5tZC5Q",
            "cm9kdWN0c1Jlc3BvbnNlEk8KDmdldF9zZWN1cml0aWVzEh0uYnRzLmFwaS5t",
            "ZC5TZWN1cml0aWVzUmVxdWVzdBoeLmJ0cy5hcGkubWQuU2VjdXJpdGllc1Jl",
            "c3BvbnNlEjcKBmdldF9tZBIVLmJ0cy5hcGkubWQuTURSZXF1ZXN0GhYuYnRz",
            "LmFwaS5tZC5NRFJlc3BvbnNlEkMKCmdldF90cmFkZXMSGS5idHMuYXBpLm1k",
            "LlRyYWRlc1JlcXVlc3QaGi5idHMuYXBpLm1kLlRyYWRlc1Jlc3BvbnNlEk4K",
            "C2lzX2VudGl0bGVkEh4uYnRzLmFwaS5tZC5FbnRpdGxlbWVudFJlcXVlc3Qa",
            "Hy5idHMuYXBpLm1kLkVudGl0bGVtZW50UmVzcG9uc2USMgoFYm9va3MSEC5i",
            "dHMuYXBpLlByb2R1Y3QaFS5idHMuYXBpLm1kLkJvb2tFbnRyeTABEjMKBnRy",
            "YWRlcxIQLmJ0cy5hcGkuUHJvZHVjdBoVLmJ0cy5jbzIuVHJhZGVNZXNzYWdl",
            "MAESOAoEcmZxcxIQLmJ0cy5hcGkuUHJvZHVjdBocLmJ0cy5jbzIuUXVvdGVS",
            "ZXF1ZXN0TWVzc2FnZTABEjEKBG1pc2MSEC5idHMuYXBpLlByb2R1Y3QaFS5i",
            "dHMuYXBpLm1kLk1pc2NFbnRyeTABEj8KBnNlYXJjaBIZLmJ0cy5hcGkubWQu",
            "U2VhcmNoUmVxdWVzdBoaLmJ0cy5hcGkubWQuU2VhcmNoUmVzcG9uc2USSAoJ",
            "c3Vic2NyaWJlEhwuYnRzLmFwaS5tZC5TdWJzY3JpYmVSZXF1ZXN0Gh0uYnRz",
            "LmFwaS5tZC5TdWJzY3JpYmVSZXNwb25zZUIQ+AEBqgIKYnRzLmFwaS5tZGIG",
            "cHJvdG8z"));
      // Reading each dependency's Descriptor runs that class's own static initialization first, so
      // the four dependencies exist before this descriptor is built. Each GeneratedClrTypeInfo
      // pairs by position with a message in the decoded descriptor, giving its CLR type, parser
      // and property names. ProductsRequest passes null names.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(
          descriptorData, new pbr::FileDescriptor[]{ApioptionsReflection.Descriptor, ApicoreReflection.Descriptor, SecurityReflection.Descriptor, global::briribex.co2.Co2Reflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {new pbr::GeneratedClrTypeInfo(typeof(ProductEntry), ProductEntry.Parser, new[]{ "ProductId", "Product" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(BookEntry), BookEntry.Parser, new[]{ "SecurityKey", "Direct", "Implied" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(MiscEntry), MiscEntry.Parser, new[]{ "SecurityKey", "Misc" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(EntitlementRequest), EntitlementRequest.Parser, new[]{ "Token", "Product" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(EntitlementResponse), EntitlementResponse.Parser, new[]{ "Token", "Product", "Entitled" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(SearchRequest), SearchRequest.Parser, new[]{ "Venue", "SearchString" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(SearchResponseMatch), SearchResponseMatch.Parser, new[]{ "Venue", "SecurityDesc" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(SearchResponse), SearchResponse.Parser, new[]{ "Match", "Incomplete" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(SubscribeRequest), SubscribeRequest.Parser, new[]{ "Venue", "SecurityDesc" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(SubscribeResponse), SubscribeResponse.Parser, new[]{ "Success", "Security", "ErrorMessage" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(ProductsRequest), ProductsRequest.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(ProductsResponse), ProductsResponse.Parser, new[]{ "Product" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(SecuritiesRequest), SecuritiesRequest.Parser, new[]{ "Exchange", "Type", "Symbol" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(SecuritiesResponse), SecuritiesResponse.Parser, new[]{ "Security" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(MDEntryID), MDEntryID.Parser, new[]{ "SecurityId", "Cursor" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(MDEntry), MDEntry.Parser, new[]{ "Id", "FeedStatus", "DirectMbp", "ImpliedMbp", "LastTrade", "BidStats", "AskStats", "Misc" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(MDRequest), MDRequest.Parser, new[]{ "Subject" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(MDResponse), MDResponse.Parser, new[]{ "Entry" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(TradesRequest), TradesRequest.Parser, new[]{ "SecurityId", "Cursor" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(TradesResponse), TradesResponse.Parser, new[]{ "SecurityId", "Cursor", "Trade" }, null, null, null)}));
    }

    #endregion Static Constructor
  }
  #endregion Static Init, Matcher

}

#endregion Designer generated code
