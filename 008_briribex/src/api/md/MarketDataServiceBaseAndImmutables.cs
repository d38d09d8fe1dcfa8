/*
 * Adapts the authenticated market-data service contract to token-free handlers, and wraps the
 * market-data protobuf messages in read-only value types. Each token-taking override in
 * MarketDataServiceBase drops the token and forwards the request to an abstract overload that a
 * subclass implements. Each *Immutable struct holds one protobuf message and reads its fields
 * through getters. It compares and hashes using the message's own equality, and serializes by
 * delegating to that message. Changes go through @with, which builds a fresh message from the
 * given arguments and the current values, then wraps it without a further clone.
 */
using System;
using System.Collections.Immutable;
using System.Linq;

namespace briribex.api.md
{
    /// <summary>
    /// Subclasses implement the seven token-less abstract methods. Every override here discards its
    /// token argument, so a subclass has no way to reach the caller's token through these methods.
    /// </summary>
    internal abstract class MarketDataServiceBase: AuthenticatedMarketDataServiceBase
    {
        /// <summary>
        /// Token-free handlers that a concrete service implements. Each is reached from the
        /// matching override below and receives the same request object.
        /// </summary>
        public abstract System.Threading.Tasks.Task<ProductsResponse> get_products(ProductsRequest request);
        public abstract System.Threading.Tasks.Task<SecuritiesResponse> get_securities(SecuritiesRequest request);
        public abstract System.Threading.Tasks.Task<MDResponse> get_md(MDRequest request);
        public abstract System.Threading.Tasks.Task<TradesResponse> get_trades(TradesRequest request);
        public abstract System.Threading.Tasks.Task<EntitlementResponse> is_entitled(EntitlementRequest request);
        public abstract System.Threading.Tasks.Task<SearchResponse> search(SearchRequest request);
        public abstract System.Threading.Tasks.Task<SubscribeResponse> subscribe(SubscribeRequest request);

        /// <summary>
        /// qualifier defaults to the empty string and, together with the context, goes straight to
        /// the base constructor. Nothing in this class reads either value.
        /// </summary>
        public MarketDataServiceBase(core.ServiceContext context, string qualifier = "") : base(context, qualifier) { }

        /// <summary>
        /// The call passes only the request, so overload resolution picks the single-argument
        /// abstract method. The token, which may be null, is ignored.
        /// </summary>
        public override System.Threading.Tasks.Task<ProductsResponse> get_products(AuthTokenImmutable? token, ProductsRequest request)
        {
            return get_products(request);
        }

        public override System.Threading.Tasks.Task<SecuritiesResponse> get_securities(AuthTokenImmutable? token, SecuritiesRequest request)
        {
            return get_securities(request);
        }

        public override System.Threading.Tasks.Task<MDResponse> get_md(AuthTokenImmutable? token, MDRequest request)
        {
            return get_md(request);
        }

        public override System.Threading.Tasks.Task<TradesResponse> get_trades(AuthTokenImmutable? token, TradesRequest request)
        {
            return get_trades(request);
        }

        /// <summary>
        /// The request type carries its own Token field, separate from the token argument dropped
        /// here, so an implementation can still read that field.
        /// </summary>
        public override System.Threading.Tasks.Task<EntitlementResponse> is_entitled(AuthTokenImmutable? token, EntitlementRequest request)
        {
            return is_entitled(request);
        }

        public override System.Threading.Tasks.Task<SearchResponse> search(AuthTokenImmutable? token, SearchRequest request)
        {
            return search(request);
        }

        public override System.Threading.Tasks.Task<SubscribeResponse> subscribe(AuthTokenImmutable? token, SubscribeRequest request)
        {
            return subscribe(request);
        }
    }

/// <summary>
/// Read-only view of a ProductEntry message. The wrapped instance itself is never returned, and
/// CloneToMutable gives callers a separate copy to edit.
/// </summary>
public readonly struct ProductEntryImmutable : IImmutableMessage
{
    /// <summary>
    /// _impl is the only state. Every member reads or delegates to it, so equality, hashing, size
    /// and serialized bytes all match the wrapped message.
    /// </summary>
    private readonly ProductEntry _impl;

    /// <summary>
    /// The static Descriptor serves callers that hold the concrete type, and the explicit interface
    /// member serves code that holds only IImmutableMessage. Both return the same descriptor.
    /// </summary>
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => ProductEntry.Descriptor;
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => ProductEntry.Descriptor;

    public int CalculateSize() => _impl.CalculateSize();
    public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

    /// <summary>
    /// The public constructor clones src, so later edits to the caller's message do not reach this
    /// wrapper. A null src throws NullReferenceException naming the type.
    /// </summary>
    public ProductEntryImmutable(ProductEntry src)
    {
        if (src == null) throw new NullReferenceException("ProductEntry");
        _impl = src.Clone();
    }

    /// <summary>
    /// Private path for messages built inside this struct or passed through the implicit
    /// conversion. With _clone false the given instance is kept as it is, so its owner must not
    /// change it afterwards.
    /// </summary>
    private ProductEntryImmutable(ProductEntry src, bool _clone)
    {
        if (src == null) throw new NullReferenceException("ProductEntry");
        _impl = _clone ? src.Clone() : src;
    }

    public ProductEntry CloneToMutable() { return _impl.Clone(); }
    /// <summary>
    /// Unlike the public constructor, this conversion turns null into a null wrapper and wraps any
    /// other message without cloning. The getters of the other wrappers use it to view their
    /// sub-messages.
    /// </summary>
    public static implicit operator ProductEntryImmutable?(ProductEntry other) => other == null ? null : new ProductEntryImmutable(other, false);

    /// <summary>
    /// Only a boxed ProductEntryImmutable can match. Any other object, including a bare
    /// ProductEntry, compares unequal.
    /// </summary>
    public override bool Equals(object other) => other is ProductEntryImmutable iother && Equals(iother);
    public bool Equals(ProductEntryImmutable other) { return _impl.Equals(other._impl); }
    /// <summary>
    /// A null nullable compares unequal instead of throwing. Otherwise the inner messages compare
    /// as in the overload above.
    /// </summary>
    public bool Equals(ProductEntryImmutable? other) { if (other == null) return false; { return _impl.Equals(other.Value._impl); } }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { { return _impl.ToString(); } }

    /// <summary>
    /// Goes through the static object.Equals, which boxes both operands and ends in the
    /// Equals(object) override, so == and Equals give the same answer.
    /// </summary>
    public static bool operator ==(ProductEntryImmutable left, ProductEntryImmutable right) => Equals(left, right);
    public static bool operator !=(ProductEntryImmutable left, ProductEntryImmutable right) => !(left == right);

    public uint ProductId { get { return _impl.ProductId; } }
    /// <summary>
    /// Throws NullReferenceException when the entry has no product, so check HasProduct first.
    /// Because of that guard, the nullable conversion cannot yield null here.
    /// </summary>
    public ProductImmutable Product { get { if (_impl.Product == null) throw new NullReferenceException("Product"); return ((ProductImmutable?)_impl.Product).Value; } }
    public bool HasProduct { get { return _impl.Product != null; } }

    public ProductEntryImmutable @with(uint? product_id = null, Product product = null)
    {
        // The freshly built message belongs to the new wrapper alone, so the private constructor
        // skips the extra clone.
        return new ProductEntryImmutable(new ProductEntry() {
            ProductId = product_id ?? _impl.ProductId,
            Product = product ?? _impl.Product,
        }, false);
    }

}

/// <summary>
/// Same wrapper pattern for a BookEntry, which pairs a security key with two optional book
/// messages, Direct and Implied.
/// </summary>
public readonly struct BookEntryImmutable : IImmutableMessage
{
    private readonly BookEntry _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => BookEntry.Descriptor;
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => BookEntry.Descriptor;

    public int CalculateSize() => _impl.CalculateSize();
    public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

    public BookEntryImmutable(BookEntry src)
    {
        if (src == null) throw new NullReferenceException("BookEntry");
        _impl = src.Clone();
    }

    private BookEntryImmutable(BookEntry src, bool _clone)
    {
        if (src == null) throw new NullReferenceException("BookEntry");
        _impl = _clone ? src.Clone() : src;
    }

    public BookEntry CloneToMutable() { return _impl.Clone(); }
    /// <summary>
    /// As with the other wrappers, this conversion keeps the caller's instance, so later edits to
    /// that BookEntry show through the result.
    /// </summary>
    public static implicit operator BookEntryImmutable?(BookEntry other) => other == null ? null : new BookEntryImmutable(other, false);

    public override bool Equals(object other) => other is BookEntryImmutable iother && Equals(iother);
    public bool Equals(BookEntryImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(BookEntryImmutable? other) { if (other == null) return false; { return _impl.Equals(other.Value._impl); } }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { { return _impl.ToString(); } }

    public static bool operator ==(BookEntryImmutable left, BookEntryImmutable right) => Equals(left, right);
    public static bool operator !=(BookEntryImmutable left, BookEntryImmutable right) => !(left == right);

    public uint SecurityKey { get { return _impl.SecurityKey; } }
    /// <summary>
    /// Direct and Implied are independent: either, both or neither may be present. Each getter
    /// throws only when its own field is missing, so test HasDirect and HasImplied separately.
    /// </summary>
    public briribex.co2.BookMessageImmutable Direct { get { if (_impl.Direct == null) throw new NullReferenceException("Direct"); return ((briribex.co2.BookMessageImmutable?)_impl.Direct).Value; } }
    public bool HasDirect { get { return _impl.Direct != null; } }
    public briribex.co2.BookMessageImmutable Implied { get { if (_impl.Implied == null) throw new NullReferenceException("Implied"); return ((briribex.co2.BookMessageImmutable?)_impl.Implied).Value; } }
    public bool HasImplied { get { return _impl.Implied != null; } }

    /// <summary>
    /// To replace one side only, pass just that argument. For example, with(implied: m) keeps the
    /// current SecurityKey and Direct and puts m in as given, since this method makes no copy of m.
    /// </summary>
    public BookEntryImmutable @with(uint? security_key = null, briribex.co2.BookMessage direct = null, briribex.co2.BookMessage implied = null)
    {
        return new BookEntryImmutable(new BookEntry() {
            SecurityKey = security_key ?? _impl.SecurityKey,
            Direct = direct ?? _impl.Direct,
            Implied = implied ?? _impl.Implied,
        }, false);
    }

}

/// <summary>
/// Wraps a MiscEntry, which pairs a security key with an optional misc message.
/// </summary>
public readonly struct MiscEntryImmutable : IImmutableMessage
{
    private readonly MiscEntry _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => MiscEntry.Descriptor;
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => MiscEntry.Descriptor;

    public int CalculateSize() => _impl.CalculateSize();
    public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

    public MiscEntryImmutable(MiscEntry src)
    {
        if (src == null) throw new NullReferenceException("MiscEntry");
        _impl = src.Clone();
    }

    private MiscEntryImmutable(MiscEntry src, bool _clone)
    {
        if (src == null) throw new NullReferenceException("MiscEntry");
        _impl = _clone ? src.Clone() : src;
    }

    public MiscEntry CloneToMutable() { return _impl.Clone(); }
    public static implicit operator MiscEntryImmutable?(MiscEntry other) => other == null ? null : new MiscEntryImmutable(other, false);

    public override bool Equals(object other) => other is MiscEntryImmutable iother && Equals(iother);
    public bool Equals(MiscEntryImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(MiscEntryImmutable? other) { if (other == null) return false; { return _impl.Equals(other.Value._impl); } }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { { return _impl.ToString(); } }

    public static bool operator ==(MiscEntryImmutable left, MiscEntryImmutable right) => Equals(left, right);
    public static bool operator !=(MiscEntryImmutable left, MiscEntryImmutable right) => !(left == right);

    public uint SecurityKey { get { return _impl.SecurityKey; } }
    /// <summary>
    /// Throws when no Misc is set. HasMisc tells the two cases apart without an exception.
    /// </summary>
    public briribex.co2.MiscMessageImmutable Misc { get { if (_impl.Misc == null) throw new NullReferenceException("Misc"); return ((briribex.co2.MiscMessageImmutable?)_impl.Misc).Value; } }
    public bool HasMisc { get { return _impl.Misc != null; } }

    /// <summary>
    /// security_key is a nullable uint so that 0 can be passed as a real value while null keeps the
    /// current key. For example, key 42 with(security_key: 0) gives key 0.
    /// </summary>
    public MiscEntryImmutable @with(uint? security_key = null, briribex.co2.MiscMessage misc = null)
    {
        return new MiscEntryImmutable(new MiscEntry() {
            SecurityKey = security_key ?? _impl.SecurityKey,
            Misc = misc ?? _impl.Misc,
        }, false);
    }

}

/// <summary>
/// Wraps an EntitlementRequest, whose Token and Product are message fields of the request itself.
/// </summary>
public readonly struct EntitlementRequestImmutable : IImmutableMessage
{
    private readonly EntitlementRequest _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => EntitlementRequest.Descriptor;
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => EntitlementRequest.Descriptor;

    public int CalculateSize() => _impl.CalculateSize();
    public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

    public EntitlementRequestImmutable(EntitlementRequest src)
    {
        if (src == null) throw new NullReferenceException("EntitlementRequest");
        _impl = src.Clone();
    }

    private EntitlementRequestImmutable(EntitlementRequest src, bool _clone)
    {
        if (src == null) throw new NullReferenceException("EntitlementRequest");
        _impl = _clone ? src.Clone() : src;
    }

    public EntitlementRequest CloneToMutable() { return _impl.Clone(); }
    public static implicit operator EntitlementRequestImmutable?(EntitlementRequest other) => other == null ? null : new EntitlementRequestImmutable(other, false);

    public override bool Equals(object other) => other is EntitlementRequestImmutable iother && Equals(iother);
    public bool Equals(EntitlementRequestImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(EntitlementRequestImmutable? other) { if (other == null) return false; { return _impl.Equals(other.Value._impl); } }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { { return _impl.ToString(); } }

    public static bool operator ==(EntitlementRequestImmutable left, EntitlementRequestImmutable right) => Equals(left, right);
    public static bool operator !=(EntitlementRequestImmutable left, EntitlementRequestImmutable right) => !(left == right);

    /// <summary>
    /// Token and Product are both optional sub-messages, and each getter throws when its field is
    /// absent. A request built without a token is accepted at construction and fails only when
    /// Token is read.
    /// </summary>
    public AuthTokenImmutable Token { get { if (_impl.Token == null) throw new NullReferenceException("Token"); return ((AuthTokenImmutable?)_impl.Token).Value; } }
    public bool HasToken { get { return _impl.Token != null; } }
    public ProductImmutable Product { get { if (_impl.Product == null) throw new NullReferenceException("Product"); return ((ProductImmutable?)_impl.Product).Value; } }
    public bool HasProduct { get { return _impl.Product != null; } }

    /// <summary>
    /// Takes the mutable AuthToken and Product messages rather than their wrappers. A null argument
    /// keeps the present field.
    /// </summary>
    public EntitlementRequestImmutable @with(AuthToken token = null, Product product = null)
    {
        return new EntitlementRequestImmutable(new EntitlementRequest() {
            Token = token ?? _impl.Token,
            Product = product ?? _impl.Product,
        }, false);
    }

}

/// <summary>
/// Wraps an EntitlementResponse, which holds a Token and a Product next to the Entitled flag.
/// </summary>
public readonly struct EntitlementResponseImmutable : IImmutableMessage
{
    private readonly EntitlementResponse _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => EntitlementResponse.Descriptor;
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => EntitlementResponse.Descriptor;

    public int CalculateSize() => _impl.CalculateSize();
    public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

    public EntitlementResponseImmutable(EntitlementResponse src)
    {
        if (src == null) throw new NullReferenceException("EntitlementResponse");
        _impl = src.Clone();
    }

    private EntitlementResponseImmutable(EntitlementResponse src, bool _clone)
    {
        if (src == null) throw new NullReferenceException("EntitlementResponse");
        _impl = _clone ? src.Clone() : src;
    }

    public EntitlementResponse CloneToMutable() { return _impl.Clone(); }
    public static implicit operator EntitlementResponseImmutable?(EntitlementResponse other) => other == null ? null : new EntitlementResponseImmutable(other, false);

    public override bool Equals(object other) => other is EntitlementResponseImmutable iother && Equals(iother);
    public bool Equals(EntitlementResponseImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(EntitlementResponseImmutable? other) { if (other == null) return false; { return _impl.Equals(other.Value._impl); } }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { { return _impl.ToString(); } }

    public static bool operator ==(EntitlementResponseImmutable left, EntitlementResponseImmutable right) => Equals(left, right);
    public static bool operator !=(EntitlementResponseImmutable left, EntitlementResponseImmutable right) => !(left == right);

    public AuthTokenImmutable Token { get { if (_impl.Token == null) throw new NullReferenceException("Token"); return ((AuthTokenImmutable?)_impl.Token).Value; } }
    public bool HasToken { get { return _impl.Token != null; } }
    public ProductImmutable Product { get { if (_impl.Product == null) throw new NullReferenceException("Product"); return ((ProductImmutable?)_impl.Product).Value; } }
    public bool HasProduct { get { return _impl.Product != null; } }
    /// <summary>
    /// A plain bool field, so an unset flag reads as false instead of throwing like the sub-message
    /// getters.
    /// </summary>
    public bool Entitled { get { return _impl.Entitled; } }

    /// <summary>
    /// entitled is bool? so that false can be written explicitly. A response with Entitled true
    /// given with(entitled: false) becomes false, while with() keeps true.
    /// </summary>
    public EntitlementResponseImmutable @with(AuthToken token = null, Product product = null, bool? entitled = null)
    {
        return new EntitlementResponseImmutable(new EntitlementResponse() {
            Token = token ?? _impl.Token,
            Product = product ?? _impl.Product,
            Entitled = entitled ?? _impl.Entitled,
        }, false);
    }

}

/// <summary>
/// Wraps a SearchRequest, made of a venue and a search string.
/// </summary>
public readonly struct SearchRequestImmutable : IImmutableMessage
{
    private readonly SearchRequest _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => SearchRequest.Descriptor;
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => SearchRequest.Descriptor;

    public int CalculateSize() => _impl.CalculateSize();
    public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

    public SearchRequestImmutable(SearchRequest src)
    {
        if (src == null) throw new NullReferenceException("SearchRequest");
        _impl = src.Clone();
    }

    private SearchRequestImmutable(SearchRequest src, bool _clone)
    {
        if (src == null) throw new NullReferenceException("SearchRequest");
        _impl = _clone ? src.Clone() : src;
    }

    public SearchRequest CloneToMutable() { return _impl.Clone(); }
    public static implicit operator SearchRequestImmutable?(SearchRequest other) => other == null ? null : new SearchRequestImmutable(other, false);

    public override bool Equals(object other) => other is SearchRequestImmutable iother && Equals(iother);
    public bool Equals(SearchRequestImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(SearchRequestImmutable? other) { if (other == null) return false; { return _impl.Equals(other.Value._impl); } }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { { return _impl.ToString(); } }

    public static bool operator ==(SearchRequestImmutable left, SearchRequestImmutable right) => Equals(left, right);
    public static bool operator !=(SearchRequestImmutable left, SearchRequestImmutable right) => !(left == right);

    public Venue Venue { get { return _impl.Venue; } }
    /// <summary>
    /// Read straight from the message with no guard, unlike the sub-message getters.
    /// </summary>
    public string SearchString { get { return _impl.SearchString; } }

    /// <summary>
    /// Venue is an enum, so the parameter is nullable to tell keeping the value apart from passing
    /// one. A null search_string keeps the current text, while an empty string replaces it.
    /// </summary>
    public SearchRequestImmutable @with(Venue? venue = null, string search_string = null)
    {
        return new SearchRequestImmutable(new SearchRequest() {
            Venue = venue ?? _impl.Venue,
            SearchString = search_string ?? _impl.SearchString,
        }, false);
    }

}

/// <summary>
/// Wraps one search hit: a venue and a security description.
/// </summary>
public readonly struct SearchResponseMatchImmutable : IImmutableMessage
{
    private readonly SearchResponseMatch _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => SearchResponseMatch.Descriptor;
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => SearchResponseMatch.Descriptor;

    public int CalculateSize() => _impl.CalculateSize();
    public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

    public SearchResponseMatchImmutable(SearchResponseMatch src)
    {
        if (src == null) throw new NullReferenceException("SearchResponseMatch");
        _impl = src.Clone();
    }

    private SearchResponseMatchImmutable(SearchResponseMatch src, bool _clone)
    {
        if (src == null) throw new NullReferenceException("SearchResponseMatch");
        _impl = _clone ? src.Clone() : src;
    }

    public SearchResponseMatch CloneToMutable() { return _impl.Clone(); }
    public static implicit operator SearchResponseMatchImmutable?(SearchResponseMatch other) => other == null ? null : new SearchResponseMatchImmutable(other, false);

    public override bool Equals(object other) => other is SearchResponseMatchImmutable iother && Equals(iother);
    public bool Equals(SearchResponseMatchImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(SearchResponseMatchImmutable? other) { if (other == null) return false; { return _impl.Equals(other.Value._impl); } }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { { return _impl.ToString(); } }

    public static bool operator ==(SearchResponseMatchImmutable left, SearchResponseMatchImmutable right) => Equals(left, right);
    public static bool operator !=(SearchResponseMatchImmutable left, SearchResponseMatchImmutable right) => !(left == right);

    public Venue Venue { get { return _impl.Venue; } }
    public string SecurityDesc { get { return _impl.SecurityDesc; } }

    /// <summary>
    /// Follows the same keep-on-null rule as SearchRequestImmutable.@with, applied to venue and
    /// security_desc.
    /// </summary>
    public SearchResponseMatchImmutable @with(Venue? venue = null, string security_desc = null)
    {
        return new SearchResponseMatchImmutable(new SearchResponseMatch() {
            Venue = venue ?? _impl.Venue,
            SecurityDesc = security_desc ?? _impl.SecurityDesc,
        }, false);
    }

}

/// <summary>
/// Wraps a SearchResponse, which holds a repeated list of matches and an Incomplete flag.
/// </summary>
public readonly struct SearchResponseImmutable : IImmutableMessage
{
    private readonly SearchResponse _impl;

    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => SearchResponse.Descriptor;
    Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => SearchResponse.Descriptor;

    public int CalculateSize() => _impl.CalculateSize();
    public void WriteTo(Google.Protobuf.CodedOutputStream output) => _impl.WriteTo(output);

    public SearchResponseImmutable(SearchResponse src)
    {
        if (src == null) throw new NullReferenceException("SearchResponse");
        _impl = src.Clone();
    }

    private SearchResponseImmutable(SearchResponse src, bool _clone)
    {
        if (src == null) throw new NullReferenceException("SearchResponse");
        _impl = _clone ? src.Clone() : src;
    }

    public SearchResponse CloneToMutable() { return _impl.Clone(); }
    public static implicit operator SearchResponseImmutable?(SearchResponse other) => other == null ? null : new SearchResponseImmutable(other, false);

    public override bool Equals(object other) => other is SearchResponseImmutable iother && Equals(iother);
    public bool Equals(SearchResponseImmutable other) { return _impl.Equals(other._impl); }
    public bool Equals(SearchResponseImmutable? other) { if (other == null) return false; { return _impl.Equals(other.Value._impl); } }
    public override int GetHashCode() { return _impl.GetHashCode(); }
    public override string ToString() { { return _impl.ToString(); } }

    public static bool operator ==(SearchResponseImmutable left, SearchResponseImmutable right) => Equals(left, right);
    public static bool operator !=(SearchResponseImmutable left, SearchResponseImmutable right) => !(left == right);

    /// <summary>
    /// A lazy projection. Each enumeration walks the current list and wraps every element through
    /// the non-cloning implicit conversion, producing a fresh set of wrappers every time.
    /// </summary>
    public System.Collections.Generic.IEnumerable<SearchResponseMatchImmutable> Match { get { return _impl.Match.Select(t => ((SearchResponseMatchImmutable?)t).Value); } }
    /// <summary>
    /// Plain bool, read as stored with no guard.
    /// </summary>
    public bool Incomplete { get { return _impl.Incomplete; } }

    /// <summary>
    /// match replaces the whole list rather than appending to it: null keeps the existing matches,
    /// and an empty sequence yields none. For example, a response with three matches given
    /// with(match: new[] { m }) ends up with one.
    /// </summary>
    public SearchResponseImmutable @with(System.Collections.Generic.IEnumerable<SearchResponseMatch> match = null, bool? incomplete = null)
    {
        // The repeated Match field is filled after construction, because generated protobuf
        // repeated-field properties have no setter and cannot appear in an object initializer.
        var tmp = new SearchResponse() {
            
            Incomplete = incomplete ?? _impl.Incomplete,
        };
        // AddRange enumerates the chosen sequence once and adds each element as given. This method
        // makes no clones of them.
        tmp.Match.AddRange(match ?? _impl.Match);
        // tmp is new and local to this call, so it is wrapped without the extra clone.
        return new SearchResponseImmutable(tmp, false);
    }

}

}
