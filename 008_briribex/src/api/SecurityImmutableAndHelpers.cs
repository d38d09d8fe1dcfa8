/*
 * Wraps the protobuf Security message in a read-only struct and adds helpers that classify,
 * flatten, name, compare and date securities. SecurityImmutable exposes sub-messages through
 * Has/accessor pairs and builds changed copies through with(). Spreads and synthetics are trees of
 * contract legs. SecurityHelper flattens these trees into FutureLeg values that carry the
 * accumulated signed quantity and price multiplier, and SecurityFormatter joins those legs into
 * display names cached by security Id. SecurityHelper.Comparer orders securities by symbol, type
 * rank, expiry, option strike and call/put, then by formatted name, so sort order depends on the
 * formatter.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace briribex.api
{
    /// <summary>
    /// Equals(SecurityImmutable), == and GetHashCode compare the whole wrapped message, while
    /// Equals(SecurityImmutable?) compares Id only.
    /// </summary>
    public readonly struct SecurityImmutable : IComparable<SecurityImmutable>, IComparable, IImmutableMessage
    {
        /// <summary>
        /// The wrapped message; the constructors decide whether it is a private clone or shared
        /// with the caller.
        /// </summary>
        private readonly Security _impl;

        public int CompareTo(object obj)
        {
            if (!(obj is SecurityImmutable))
            {
                // Any argument that is not a SecurityImmutable, null included, sorts before this
                // instance.
                return -1;
            }
            return CompareTo((SecurityImmutable)obj);
        }

        public int CompareTo(SecurityImmutable other)
        {
            // Delegates to SecurityHelper.Comparer, so CompareTo and sorting with the comparer
            // instances agree.
            return SecurityHelper.Comparer.Compare(this, other);
        }

        public SecurityType security_type()
        {
            // A security with no contract set falls to default and reports Unset.
            switch (ContractCase)
            {
                case Security.ContractOneofCase.Future: 
                    return SecurityType.Future;
                case Security.ContractOneofCase.Option:
                    return SecurityType.Option;
                case Security.ContractOneofCase.Spread:
                    return SecurityType.Spread;
                case Security.ContractOneofCase.Synthetic:
                    return SecurityType.Synthetic;
                case Security.ContractOneofCase.FixedIncome:
                    return SecurityType.FixedIncome;
                case Security.ContractOneofCase.Equity:
                    return SecurityType.Equity;
                default:
                    return SecurityType.Unset;
            }
        }

        /// <summary>
        /// Yields (Id, side, multiplier) triples for the futures under this security, starting from
        /// Buy with multiplier 1; a plain future yields itself once.
        /// </summary>
        internal IEnumerable<(uint, Side, double)> get_base_exchange_securities()
        {
            List<(uint, Side, double)> legs = new List<(uint, Side, double)>();
            get_base_exchange_securities(this, Side.Buy, 1.0, ref legs);
            return legs;
        }

        private static void get_base_exchange_securities(SecurityImmutable sec, Side side, double mult,
                                                         ref List<(uint, Side, double)> legs)
        {
            // Sides combine like signs: Buy with Buy or Sell with Sell gives Buy, and a mixed pair
            // gives Sell.
            Func<Side, Side, Side> mix_sides = (s1, s2) => (s1 == Side.Buy ? 1 : -1) * (s2 == Side.Buy ? 1 : -1) > 0 ? Side.Buy : Side.Sell;

            // Only futures become legs; options, equities, fixed income and unset contracts add
            // nothing, even when nested inside a spread.
            if (sec.ContractCase == Security.ContractOneofCase.Future)
            {
                legs.Add((sec.Id, side, mult));
            }
            else if (sec.ContractCase == Security.ContractOneofCase.Spread)
            {
                foreach (ContractLegImmutable leg in sec.Spread.Legs)
                {
                    // Example: a Sell leg of quantity 3 pointing at a spread with legs Buy 1 C and
                    // Sell 2 D yields (C, Sell, 3) and (D, Buy, 6).
                    get_base_exchange_securities(leg.Security, mix_sides(side, leg.Side), leg.Quantity * mult, ref legs);
                }
            }
            else if (sec.ContractCase == Security.ContractOneofCase.Synthetic)
            {
                foreach (ContractLegImmutable leg in sec.Synthetic.Legs)
                {
                    get_base_exchange_securities(leg.Security, mix_sides(side, leg.Side), leg.Quantity * mult, ref legs);
                }
            }
        }

        /// <summary>
        /// Both descriptors expose Security's own descriptor, because the wrapper serializes
        /// exactly as the wrapped Security.
        /// </summary>
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => Security.Descriptor;
        Google.Protobuf.Reflection.MessageDescriptor IImmutableMessage.Descriptor => Security.Descriptor;
        public int CalculateSize()
        {
            return _impl.CalculateSize();
        }

        public void WriteTo(global::Google.Protobuf.CodedOutputStream output)
        {
            _impl.WriteTo(output);
        }

        /// <summary>
        /// The public constructor always clones, so later changes to src do not reach this
        /// instance.
        /// </summary>
        public SecurityImmutable(Security src)
        {
            if (src == null)
                throw new NullReferenceException(nameof(Security));

            _impl = src.Clone();
        }

        private SecurityImmutable(Security src, Boolean clone)
        {
            if (src == null)
                throw new NullReferenceException(nameof(Security));

            // Callers pass false only for a message nothing else holds, such as the fresh copy
            // built in with().
            _impl = clone ? src.Clone() : src;
        }

        public Security CloneToMutable()
        {
            return _impl.Clone();
        }

        /// <summary>
        /// Unlike the public constructor, this does not clone: the wrapper shares the caller's
        /// Security, so mutating that object afterwards changes what the wrapper reports. Null maps
        /// to a null nullable.
        /// </summary>
        public static implicit operator SecurityImmutable?(Security other)
        {
            if (other == null)
            {
                return null;
            }

            return new SecurityImmutable(other, false);
        }

        public override bool Equals(object other)
        {
            return other is SecurityImmutable && Equals((SecurityImmutable)other);
        }

        public Boolean Equals(SecurityImmutable other)
        {
            // Full protobuf message equality, consistent with GetHashCode.
            return _impl.Equals(other._impl);
        }

        void EqualsOverride(ref bool didrun, ref bool result, SecurityImmutable other)
        {
            didrun = true;

            // didrun is set on every call, so the nullable Equals overload decides by Id alone.
            // Two securities with the same Id but different symbols are equal through it but not
            // through Equals(SecurityImmutable).
            result = this.Id == other.Id;
        }

        public Boolean Equals(SecurityImmutable? other)
        {
            if (other == null)
            {
                return false;
            }

            var resultoverride_didrun = false;
            var resultoverride_result = false;
            EqualsOverride(ref resultoverride_didrun, ref resultoverride_result, other.Value);
            if (resultoverride_didrun)
            {
                return resultoverride_result;
            }

            return _impl.Equals(other.Value._impl);
        }

        public override Int32 GetHashCode()
        {
            return _impl.GetHashCode();
        }

        void ToStringOverride(ref bool didrun, ref String result)
        {
            // The formatter caches by Id, so ToString returns whichever name was first formatted
            // for that Id.
            result = SecurityFormatter.format(this);
            didrun = true;
        }

        public override string ToString()
        {
            var resultoverride_didrun = false;
            var resultoverride_result = "";
            ToStringOverride(ref resultoverride_didrun, ref resultoverride_result);
            if (resultoverride_didrun)
            {
                return resultoverride_result;
            }

            return _impl.ToString();
        }

        public static Boolean operator ==(SecurityImmutable left, SecurityImmutable right)
        {
            // object.Equals boxes both values and lands in Equals(object), so == compares full
            // messages rather than Ids.
            return object.Equals(left, right);
        }

        public static Boolean operator !=(SecurityImmutable left, SecurityImmutable right)
        {
            return !(left == right);
        }

        public Boolean Subscribable => _impl.Subscribable;
        public uint Id => _impl.Id;
        public String Symbol => _impl.Symbol;
        public String Ppid => _impl.Ppid;
        public Venue Exchange => _impl.Exchange;
        public ContractSpecificationImmutable ContractSpec
        {
            // Each sub-message accessor throws NullReferenceException when its field is absent;
            // check the matching Has property first.
            get { if (_impl.ContractSpec == null)
                {
                    throw new NullReferenceException(nameof(ContractSpec));
                }
                return ((ContractSpecificationImmutable?)_impl.ContractSpec).Value; }
        }
        public Boolean HasContractSpec => _impl.ContractSpec != null;
        public Currency Currency => _impl.Currency;
        public FutureContractImmutable Future
        {
            get { if (_impl.Future == null)
                {
                    throw new NullReferenceException(nameof(Future));
                }
                return ((FutureContractImmutable?)_impl.Future).Value; }
        }
        public Boolean HasFuture => _impl.Future != null;
        public OptionContractImmutable Option
        {
            get { if (_impl.Option == null)
                {
                    throw new NullReferenceException(nameof(Option));
                }
                return ((OptionContractImmutable?)_impl.Option).Value; }
        }
        public Boolean HasOption => _impl.Option != null;
        public SpreadContractImmutable Spread
        {
            get { if (_impl.Spread == null)
                {
                    throw new NullReferenceException(nameof(Spread));
                }
                return ((SpreadContractImmutable?)_impl.Spread).Value; }
        }
        public Boolean HasSpread => _impl.Spread != null;
        public SyntheticContractImmutable Synthetic
        {
            get { if (_impl.Synthetic == null)
                {
                    throw new NullReferenceException(nameof(Synthetic));
                }
                return ((SyntheticContractImmutable?)_impl.Synthetic).Value; }
        }
        public Boolean HasSynthetic => _impl.Synthetic != null;
        public FixedIncomeContractImmutable FixedIncome
        {
            get { if (_impl.FixedIncome == null)
                {
                    throw new NullReferenceException(nameof(FixedIncome));
                }
                return ((FixedIncomeContractImmutable?)_impl.FixedIncome).Value; }
        }
        public Boolean HasFixedIncome => _impl.FixedIncome != null;
        public EquityContractImmutable Equity
        {
            get { if (_impl.Equity == null)
                {
                    throw new NullReferenceException(nameof(Equity));
                }
                return ((EquityContractImmutable?)_impl.Equity).Value; }
        }
        public Boolean HasEquity => _impl.Equity != null;
        public GLBXExchangeDataImmutable Glbx
        {
            get { if (_impl.Glbx == null)
                {
                    throw new NullReferenceException(nameof(Glbx));
                }
                return ((GLBXExchangeDataImmutable?)_impl.Glbx).Value; }
        }
        public Boolean HasGlbx => _impl.Glbx != null;
        public CBOEExchangeDataImmutable Cboe
        {
            get { if (_impl.Cboe == null)
                {
                    throw new NullReferenceException(nameof(Cboe));
                }
                return ((CBOEExchangeDataImmutable?)_impl.Cboe).Value; }
        }
        public Boolean HasCboe => _impl.Cboe != null;
        public CBOECFEExchangeDataImmutable Cfe
        {
            get { if (_impl.Cfe == null)
                {
                    throw new NullReferenceException(nameof(Cfe));
                }
                return ((CBOECFEExchangeDataImmutable?)_impl.Cfe).Value; }
        }
        public Boolean HasCfe => _impl.Cfe != null;
        public ICEExchangeDataImmutable Ice
        {
            get { if (_impl.Ice == null)
                {
                    throw new NullReferenceException(nameof(Ice));
                }
                return ((ICEExchangeDataImmutable?)_impl.Ice).Value; }
        }
        public Boolean HasIce => _impl.Ice != null;
        public QUAREVIAExchangeDataImmutable Quarevia
        {
            get { if (_impl.Quarevia == null)
                {
                    throw new NullReferenceException(nameof(Quarevia));
                }
                return ((QUAREVIAExchangeDataImmutable?)_impl.Quarevia).Value; }
        }
        public Boolean HasQuarevia => _impl.Quarevia != null;
        public GeneralExchangeDataImmutable General
        {
            get { if (_impl.General == null)
                {
                    throw new NullReferenceException(nameof(General));
                }
                return ((GeneralExchangeDataImmutable?)_impl.General).Value; }
        }
        public Boolean HasGeneral => _impl.General != null;
        /// <summary>
        /// Tells which contract sub-message is set; the accessors for the other contract kinds
        /// throw.
        /// </summary>
        public Security.ContractOneofCase ContractCase => _impl.ContractCase;
        public Security.ExchangeDataOneofCase ExchangeDataCase => _impl.ExchangeDataCase;
        /// <summary>
        /// Returns a changed copy. A null or omitted argument keeps the current value, so with()
        /// can set fields but cannot clear them.
        /// </summary>
        public SecurityImmutable with(bool? subscribable = null, uint? id = null, String symbol = null, String ppid = null, Venue? exchange = null, ContractSpecification contract_spec = null, Currency? currency = null, FutureContract future = null, OptionContract option = null, SpreadContract spread = null, SyntheticContract synthetic = null, FixedIncomeContract fixed_income = null, EquityContract equity = null, GLBXExchangeData glbx = null, CBOEExchangeData cboe = null, CBOECFEExchangeData cfe = null, ICEExchangeData ice = null, QUAREVIAExchangeData quarevia = null, GeneralExchangeData general = null)
        {
            // Cloning first leaves this instance untouched.
            var msg = this._impl.Clone();
            msg.Subscribable = subscribable ?? this._impl.Subscribable;
            msg.Id = id ?? this._impl.Id;
            msg.Symbol = symbol ?? this._impl.Symbol;
            msg.Ppid = ppid ?? this._impl.Ppid;
            msg.Exchange = exchange ?? this._impl.Exchange;
            msg.ContractSpec = contract_spec ?? this._impl.ContractSpec;
            msg.Currency = currency ?? this._impl.Currency;
            // Future through equity belong to the contract oneof, so assigning one replaces
            // whichever contract was set. If several are passed, the last assignment wins: passing
            // a future and an option together leaves an option.
            if (future != null) msg.Future = future;
            if (option != null) msg.Option = option;
            if (spread != null) msg.Spread = spread;
            if (synthetic != null) msg.Synthetic = synthetic;
            if (fixed_income != null) msg.FixedIncome = fixed_income;
            if (equity != null) msg.Equity = equity;
            if (glbx != null) msg.Glbx = glbx;
            if (cboe != null) msg.Cboe = cboe;
            if (cfe != null) msg.Cfe = cfe;
            if (ice != null) msg.Ice = ice;
            if (quarevia != null) msg.Quarevia = quarevia;
            if (general != null) msg.General = general;
            // msg is a fresh clone held only by the new value, so wrapping it without another
            // clone is enough.
            return new SecurityImmutable(msg, false);
        }
    }

    public static class SecurityExtensions
    {
        public static SecurityType security_type(this Security s)
        {
            // Wraps s through the implicit operator, without cloning, to reuse the oneof mapping.
            return ((SecurityImmutable)s).security_type();
        }
    }

    /// <summary>
    /// One flattened future position inside a spread or synthetic. quantity is the product of
    /// signed leg quantities along the path from the root, and price_multiplier is the product of
    /// the leg price multipliers.
    /// </summary>
    public struct FutureLeg
    {
        public readonly Venue exchange;
        public readonly string symbol;
        public readonly string exchange_desc;
        public readonly FutureContractImmutable future;
        public readonly long quantity;
        public readonly double price_multiplier;

        public FutureLeg(Venue exchange, string symbol, string exchange_desc, FutureContractImmutable future,
                         long quantity, double price_multiplier)
        {
            this.exchange = exchange;
            this.symbol = symbol;
            this.exchange_desc = exchange_desc;
            this.future = future;
            this.quantity = quantity;
            this.price_multiplier = price_multiplier;
        }
    }

    /// <summary>
    /// Builds display names for securities and for leg lists; names of whole securities are cached
    /// by Id.
    /// </summary>
    internal static class SecurityFormatter
    {
        /// <summary>
        /// Shared across the process and never evicted: the first name formatted for an Id is
        /// returned for every later security with that Id.
        /// </summary>
        private static ConcurrentDictionary<uint, string> _formatted_names_cache = new ConcurrentDictionary<uint, string>();

        public static string format(Security security)
        {
            // The Security becomes a SecurityImmutable? through the implicit operator, without
            // cloning, before it is formatted.
            return _formatted_names_cache.GetOrAdd(security.Id, _format(security));
        }

        public static string format(SecurityImmutable security)
        {
            // The factory runs only when the Id is missing, though under a race it can run more
            // than once.
            return _formatted_names_cache.GetOrAdd(security.Id, v => _format(security));
        }

        /// <summary>
        /// Flattens nested legs, then joins their signed names with no separator, e.g. "A-B+2*C".
        /// </summary>
        public static string format_contract_legs(IEnumerable<ContractLegImmutable> legs)
        {
            IEnumerable<FutureLeg> future_legs = SecurityHelper.get_flat_future_legs(legs);
            return String.Join("", _format_future_legs(future_legs));
        }

        public static string format_future(string symbol, string exch_desc, FutureContractImmutable future)
        {
            // A non-empty exchange description wins; otherwise the name is the symbol followed by
            // the expiry that DateFormatter writes.
            if (!string.IsNullOrEmpty(exch_desc))
            {
                return exch_desc;
            }

            return symbol + DateFormatter.Format(future.ExpirationYear, future.ExpirationMonth, future.ExpirationDay, DateFormat.MonthCodeLastDigitYear);
        }

        /// <summary>
        /// Spreads and options take the GLBX description, then the QUAREVIA one. Spreads without either
        /// are built from their flattened future legs. Unmatched cases return "Unknown-security".
        /// </summary>
        private static string _format(SecurityImmutable? security)
        {
            // A null security has a null ContractCase, reaches default and returns
            // "Unknown-security".
            switch (security?.ContractCase)
            {
                case Security.ContractOneofCase.Future:
                    // security_desc asserts and returns null when no GLBX, QUAREVIA, ICE or synthetic
                    // data is present. format_future then falls back to symbol plus expiry.
                    return format_future(security?.Symbol, security?.security_desc(), security.Value.Future);
                case Security.ContractOneofCase.Spread:
                    {
                        if (security?.HasGlbx == true)
                        {
                            return security?.Glbx.SecurityDesc;
                        }

                        if (security?.HasQuarevia == true)
                        {
                            return security?.Quarevia.SecurityDesc;
                        }

                        // The name's signs come from price multipliers, not from sides: legs with
                        // multipliers 1, -1 and 2 format as "A-B+2*C".
                        var future_legs = SecurityHelper.get_flat_future_legs(security?.Spread.Legs);
                        return String.Join("", _format_future_legs(future_legs));
                    }
                case Security.ContractOneofCase.Synthetic:
                    // Synthetics use their own name, with no fallback.
                    return security?.Synthetic.Name;
                case Security.ContractOneofCase.Option:
                    {
                        if (security?.HasGlbx == true)
                        {
                            return security?.Glbx.SecurityDesc;
                        }

                        if (security?.HasQuarevia == true)
                        {
                            return security?.Quarevia.SecurityDesc;
                        }

                        return "Unknown-security";
                    }
                case Security.ContractOneofCase.FixedIncome:
                case Security.ContractOneofCase.Equity:
                    if (security?.HasQuarevia == true)
                    {
                        return security?.Quarevia.SecurityDesc;
                    }

                    return "Unknown-security";
                default:
                    return "Unknown-security";
            }
        }

        /// <summary>
        /// Yields names lazily, and only the first leg is written without an explicit plus sign.
        /// Empty input yields nothing, which joins to "".
        /// </summary>
        private static IEnumerable<string> _format_future_legs(IEnumerable<FutureLeg> future_legs)
        {
            using (var en = future_legs.GetEnumerator())
            {
                if (en.MoveNext())
                {
                    yield return _get_first_leg_name(en.Current);

                    while (en.MoveNext())
                    {
                        yield return _get_subsequent_leg_name(en.Current);
                    }
                }
            }
        }

        private static string _get_first_leg_name(FutureLeg fl)
        {
            var symbol = format_future(fl.symbol, fl.exchange_desc, fl.future);

            var price_mult = fl.price_multiplier;

            // Exact comparison: 1 adds nothing, -1 becomes a bare minus, and any other value is
            // written as a factor, e.g. 0.5 gives "0.5*A" and -2 gives "-2*A".
            if (price_mult == 1.0)
            {
                return symbol;
            }

            if (price_mult == -1.0)
            {
                return "-" + symbol;
            }

            return string.Format("{0}*{1}", price_mult, symbol);
        }

        private static string _get_subsequent_leg_name(FutureLeg fl)
        {
            var symbol = format_future(fl.symbol, fl.exchange_desc, fl.future);

            var price_mult = fl.price_multiplier;

            if (price_mult == 1.0)
            {
                return "+" + symbol;
            }

            if (price_mult == -1.0)
            {
                return "-" + symbol;
            }

            // Positive factors need an explicit plus, while negative ones already carry their
            // minus from number formatting: 2 gives "+2*B" and -0.5 gives "-0.5*B". Zero also
            // lands here and gives "+0*B".
            if (price_mult >= 0)
            {
                return string.Format("+{0}*{1}", price_mult, symbol);
            }

            return string.Format("{0}*{1}", price_mult, symbol);
        }
    }

    public static class SecurityHelper
    {
        /// <summary>
        /// Only spreads and synthetics have legs; any other security, a plain future included,
        /// yields an empty sequence.
        /// </summary>
        public static IEnumerable<FutureLeg> get_flat_future_legs(SecurityImmutable sec)
        {
            switch (sec.ContractCase)
            {
                case Security.ContractOneofCase.Spread:
                    return _get_flat_future_legs(sec.Spread.Legs);
                case Security.ContractOneofCase.Synthetic:
                    return _get_flat_future_legs(sec.Synthetic.Legs);
                default:
                    return Enumerable.Empty<FutureLeg>();
            }
        }

        public static IEnumerable<FutureLeg> get_flat_future_legs(IEnumerable<ContractLegImmutable> legs)
        {
            return _get_flat_future_legs(legs);
        }

        /// <summary>
        /// Walks the leg tree lazily and depth-first, carrying the product of signed quantities and
        /// the product of price multipliers from the root. Both start at 1 for the outermost legs.
        /// </summary>
        private static IEnumerable<FutureLeg> _get_flat_future_legs(IEnumerable<ContractLegImmutable> legs,
                                                                    long qty = 1L, double price_multiplier = 1.0)
        {
            foreach (var leg in legs)
            {
                // Legs on fixed income, equity or unset securities match no case and are dropped.
                switch (leg.Security.ContractCase)
                {
                    case Security.ContractOneofCase.Future:
                    case Security.ContractOneofCase.Option:
                        // An option leg has no future; it carries the option's expiry in its place.
                        yield return new FutureLeg(leg.Security.Exchange, leg.Security.Symbol, leg.Security.security_desc(),
                                                   leg.Security.HasFuture ? leg.Security.Future : new FutureContractImmutable(new FutureContract {
                                                       ExpirationYear = leg.Security.Option.ExpirationYear, ExpirationMonth = leg.Security.Option.ExpirationMonth,
                                                       ExpirationDay = leg.Security.Option.ExpirationDay, ExpirationTime = leg.Security.Option.ExpirationTime }),
                                                   qty * leg.SignedQuantity(),
                                                   price_multiplier * leg.PriceMultiplier);
                        break;
                    case Security.ContractOneofCase.Spread:
                        // Example: an outer leg Sell 2 with multiplier 1 on a spread with legs Buy
                        // 1 A (multiplier 1) and Sell 1 B (multiplier -1) yields A with quantity
                        // -2 and multiplier 1, and B with quantity 2 and multiplier -1.
                        foreach (var fl in _get_flat_future_legs(leg.Security.Spread.Legs, qty * leg.SignedQuantity(),
                                                                 price_multiplier * leg.PriceMultiplier))
                        {
                            yield return fl;
                        }
                        break;
                    case Security.ContractOneofCase.Synthetic:
                        foreach (var fl in _get_flat_future_legs(leg.Security.Synthetic.Legs, qty * leg.SignedQuantity(),
                                                                 price_multiplier * leg.PriceMultiplier))
                        {
                            yield return fl;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// DateTime's constructor throws ArgumentOutOfRangeException for out-of-range components,
        /// such as a zero day or month.
        /// </summary>
        public static DateTime expiration_date(this FutureContract future)
        {
            return new DateTime((int)future.ExpirationYear, (int)future.ExpirationMonth,
                                   (int)future.ExpirationDay);
        }

        public static DateTime expiration_date(this FutureContractImmutable future)
        {
            return new DateTime((int)future.ExpirationYear, (int)future.ExpirationMonth,
                                   (int)future.ExpirationDay);
        }

        public static DateTime expiration_date(this OptionContract option)
        {
            return new DateTime((int)option.ExpirationYear, (int)option.ExpirationMonth,
                                (int)option.ExpirationDay);
        }

        public static DateTime expiration_date(this OptionContractImmutable option)
        {
            return new DateTime((int)option.ExpirationYear, (int)option.ExpirationMonth,
                                (int)option.ExpirationDay);
        }

        /// <summary>
        /// At each level of a spread or synthetic this follows the first leg only. An empty leg
        /// list makes First throw InvalidOperationException, and fixed income, equity or unset
        /// types throw NotImplementedException.
        /// </summary>
        public static DateTime EarliestExpiration(this SecurityImmutable security)
        {
            switch (security.ContractCase)
            {
                case Security.ContractOneofCase.Synthetic:
                    return EarliestExpiration(security.Synthetic.Legs.First().Security);
                case Security.ContractOneofCase.Spread:
                    return EarliestExpiration(security.Spread.Legs.First().Security);
                case Security.ContractOneofCase.Future:
                    return security.Future.expiration_date();
                case Security.ContractOneofCase.Option:
                    return security.Option.expiration_date();
                default:
                    throw new NotImplementedException();
            }
        }

        internal static long SignedQuantity(this ContractLegImmutable leg)
        {
            // Any side other than Buy counts as negative, e.g. Sell 3 gives -3.
            if (leg.Side != Side.Buy)
            {
                return -(long)leg.Quantity;
            }
            return (long)leg.Quantity;
        }

        internal static long SignedQuantity(this ContractLeg leg)
        {
            if (leg.Side != Side.Buy)
            {
                return -(long)leg.Quantity;
            }
            return (long)leg.Quantity;
        }

        /// <summary>
        /// Follows first legs down through nested synthetics; a spread keeps its own symbol.
        /// </summary>
        internal static string ForceSymbol(this SecurityImmutable security)
        {
            if (security.ContractCase == Security.ContractOneofCase.Synthetic)
            {
                return security.Synthetic.Legs.First().Security.ForceSymbol();
            }
            return security.Symbol;
        }

        public static string DisplayExchange(this SecurityImmutable security)
        {
            if (security.ContractCase == Security.ContractOneofCase.Synthetic)
            {
                //
                // Format is: [QUAREVIA,GLBX,ICE]
                // Order of exchanges follows alphabetically
                //
                return "[" + String.Join(",", get_flat_future_legs(security).Select(flt => flt.exchange.ToString()).Distinct().OrderBy(e => e)) + "]";
            }
            // Other kinds show their own Exchange value and their legs are not inspected.
            return $"{security.Exchange}";
        }

        /// <summary>
        /// Lookup order is GLBX, QUAREVIA, ICE, then synthetic name. Anything else asserts and returns
        /// null.
        /// </summary>
        public static string security_desc(this SecurityImmutable security)
        {
            if (security.HasGlbx)
            {
                return security.Glbx.SecurityDesc;
            }

            if (security.HasQuarevia)
            {
                return security.Quarevia.SecurityDesc;
            }

            if (security.HasIce)
            {
                return security.Ice.SecurityDesc;
            }

            if (security.HasSynthetic)
            {
                return security.Synthetic.Name;
            }

            Log.assert(false, "security_desc not implemented for exchange");
            // A null result reaches format_future as an empty description, which then builds the
            // name from symbol and expiry.
            return null;
        }

        /// <summary>
        /// Same ordered lookup as security_desc, but over GLBX, QUAREVIA, ICE, CBOE and CFE; when
        /// none is present it asserts and returns 0.
        /// </summary>
        public static long exchange_id(this SecurityImmutable security)
        {
            if (security.HasGlbx)
            {
                return (long)security.Glbx.ExchangeId;
            }

            if (security.HasQuarevia)
            {
                return security.Quarevia.ExchangeId;
            }

            if (security.HasIce)
            {
                return security.Ice.ExchangeId;
            }

            if (security.HasCboe)
            {
                return security.Cboe.ExchangeId;
            }

            if (security.HasCfe)
            {
                return security.Cfe.ExchangeId;
            }

            Log.assert(false, "exchange_id not implemented for exchange");
            return 0;
        }

        public static class Comparer
        {
            /// <summary>
            /// Ready-made IComparer instances for List.Sort, SortedSet and similar callers.
            /// </summary>
            public static readonly IComparer<Security> Instance = Comparer<Security>.Create(Compare);
            public static readonly IComparer<SecurityImmutable> InstanceImmutable = Comparer<SecurityImmutable>.Create(Compare);

            public static int Compare(Security x, Security y)
            {
                // The same reference, or two nulls, compares equal; otherwise null sorts after
                // every non-null security.
                if (x == y)
                {
                    return 0;
                }

                if (x == null)
                {
                    return 1;
                }

                if (y == null)
                {
                    return -1;
                }

                // The public constructor clones both messages before the comparison.
                return Compare(new SecurityImmutable(x), new SecurityImmutable(y));
            }

            /// <summary>
            /// Ranks group securities of one symbol by kind; Unset and any unlisted type rank -1,
            /// ahead of Spot.
            /// </summary>
            public static int security_type_order(SecurityType st)
            {
                switch (st)
                {
                    case SecurityType.Spot: return 0;
                    case SecurityType.Future: return 1;
                    case SecurityType.Spread: return 2;
                    case SecurityType.Synthetic: return 3;
                    case SecurityType.Option: return 4;
                    case SecurityType.FixedIncome: return 5;
                    case SecurityType.Equity: return 6;
                    default: return -1;
                }
            }

            /// <summary>
            /// Keys are tried in turn: symbol, type rank, packed expiry for futures and options,
            /// strike and call/put for options, then formatted name.
            /// </summary>
            public static int Compare(SecurityImmutable x, SecurityImmutable y)
            {
                int res;

                res = string.Compare(x.Symbol, y.Symbol);
                if (res != 0)
                {
                    return res;
                }

                // Each type has its own rank, so zero here means both sides share a SecurityType,
                // which is what makes reading y.Future or y.Option below valid.
                res = security_type_order(x.security_type()) - security_type_order(y.security_type());
                if (res != 0)
                {
                    return res;
                }

                uint x_expiry = 0;
                uint y_expiry = 0;

                if (x.security_type() == SecurityType.Future)
                {
                    // Dates pack into a yyyymmdd number, e.g. year 2024, month 3, day 15 gives
                    // 20240315.
                    x_expiry = (x.Future.ExpirationYear * 10000) + (x.Future.ExpirationMonth * 100) +
                               x.Future.ExpirationDay;
                    y_expiry = (y.Future.ExpirationYear * 10000) + (y.Future.ExpirationMonth * 100) +
                               y.Future.ExpirationDay;
                }
                else if (x.security_type() == SecurityType.Option)
                {
                    x_expiry = (x.Option.ExpirationYear * 10000) + (x.Option.ExpirationMonth * 100) +
                               x.Option.ExpirationDay;
                    y_expiry = (y.Option.ExpirationYear * 10000) + (y.Option.ExpirationMonth * 100) +
                               y.Option.ExpirationDay;
                }

                // In the default unchecked context the uint difference wraps and the int cast
                // restores the sign: 20240315 minus 20240615 wraps to 4294966996, which casts to
                // -300.
                res = (int)(x_expiry - y_expiry);
                if (res != 0)
                {
                    return res;
                }

                // Options with the same expiry sort by ascending strike, then calls before puts.
                if (x.security_type() == SecurityType.Option)
                {
                    var strike_diff = x.Option.Strike - y.Option.Strike;
                    if (strike_diff != 0)
                    {
                        return strike_diff < 0 ? -1 : 1;
                    }

                    if (x.Option.CallPut != y.Option.CallPut)
                    {
                        return x.Option.CallPut == PutOrCall.Call ? -1 : 1;
                    }
                }

                // The last tie-breaker is the formatted name, which goes through the Id-keyed
                // formatter cache.
                return string.Compare(SecurityFormatter.format(x), SecurityFormatter.format(y));
            }

            public static int Compare(string x_sym, FutureContract x, string y_sym, FutureContract y)
            {
                // String.CompareTo is culture-sensitive and throws NullReferenceException when
                // x_sym is null.
                var res = x_sym.CompareTo(y_sym);
                if (res != 0)
                {
                    return res;
                }

                return x.expiration_date().CompareTo(y.expiration_date());
            }

            public static int Compare(string x_sym, FutureContractImmutable x, string y_sym, FutureContractImmutable y)
            {
                var res = x_sym.CompareTo(y_sym);
                if (res != 0)
                {
                    return res;
                }

                return x.expiration_date().CompareTo(y.expiration_date());
            }
        }
    }
}
