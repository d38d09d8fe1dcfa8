// Stand-in for the back end's VolService, part of the back-end stand-in sparkd: implied normal (Bachelier) vol curves
// of the Store's options, one per symbol and expiration, computed with the project's analytics
// (briribex.analytics.AnalyticsInterop.bach_impvol, interpolate_vol_array) from each option's price (last trade, else
// the book's mid) and its underlying's (the forward), rate 0, time in calendar years, plus the shift set for that
// expiration (shift_vol) and for the whole symbol (global_shift; each sets, a new value replaces the old). ATM vols are
// interpolated at the forward; the arithmetic variance swap is the ATM variance to expiry, its geometric approximation
// that over the forward squared. Curves go out on implied_vol_curve under the symbol's and the option product's
// qualifiers (rows keyed by expiration date), term structures on vol_term_structure under those and "", whenever
// an option's or an underlying's book or trades change, or a shift is set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.analytics;
using briribex.api;
using briribex.api.analytics;
using briribex.api.core;
using Google.Protobuf.WellKnownTypes;

namespace sparkd
{
    class VolService : AuthenticatedVolServiceBase
    {
        readonly Store _store;
        readonly Dictionary<(string, DateTime), double> _shifts = new Dictionary<(string, DateTime), double>();
        readonly Dictionary<string, double> _global_shifts = new Dictionary<string, double>();
        readonly Dictionary<string, Implied_vol_curvePublisher> _curves = new Dictionary<string, Implied_vol_curvePublisher>();
        readonly Dictionary<string, Vol_term_structurePublisher> _terms = new Dictionary<string, Vol_term_structurePublisher>();
        readonly Rows<ulong> _shown_curves = new Rows<ulong>();
        readonly Rows<string> _shown_terms = new Rows<string>();

        public VolService(ServiceContext context, Store store) : base(context)
        {
            _store = store;
            lock (store.sync) store.book_changed += id =>
            {
                foreach (var symbol in options().Where(o => o.Id == id || o.Option.UnderlyingSecurity?.Id == id).Select(o => o.Symbol).Distinct()) publish(symbol);
            };
        }

        public override void dispatch(RequestHeader header, System.IO.Stream request, Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch, 1, 3);

        IEnumerable<Security> options() => _store.securities.Values.Where(s => s.Option != null && Store.expiry(s) != null);

        static ulong date_key(DateTime d) => (ulong)(d.Year * 10000 + d.Month * 100 + d.Day);

        /// <summary>The curves of the symbol's options, nearest expiration first (only options and underlyings with a price).</summary>
        List<StrikeVolCurve> curves(string symbol)
        {
            var now = DateTime.UtcNow;
            var result = new List<StrikeVolCurve>();
            foreach (var g in options().Where(o => o.Symbol == symbol && Store.expiry(o) > now).GroupBy(o => Store.expiry(o).Value).OrderBy(g => g.Key))
            {
                var t = (g.Key - now).TotalDays / 365;
                var shift = _shifts.GetValueOrDefault((symbol, g.Key)) + _global_shifts.GetValueOrDefault(symbol);
                var curve = new StrikeVolCurve { DateKey = date_key(g.Key), Symbol = symbol, Expiration = Timestamp.FromDateTime(g.Key), CalT = t };
                foreach (var o in g.OrderBy(o => o.Option.Strike))
                {
                    var underlying = o.Option.UnderlyingSecurity?.Id ?? 0;
                    var (fwd, price) = (_store.securities.ContainsKey(underlying) ? _store.mark(underlying) : 0, _store.mark(o.Id));
                    if (fwd == 0 || price == 0) continue;
                    var is_call = o.Option.CallPut != PutOrCall.Put;
                    var vol = AnalyticsInterop.bach_impvol(fwd, o.Option.Strike, 0, t, t, is_call, price);
                    if (!double.IsFinite(vol)) continue;
                    curve.Fwd = fwd;
                    (is_call ? curve.Vcalls : curve.Vputs).Add(new StrikeVol
                    {
                        Key = o.Id, Symbol = symbol, Expiration = curve.Expiration, Strike = o.Option.Strike, Cp = o.Option.CallPut,
                        ImpliedNormalVol = vol + shift, MidPrice = price, Fwd = fwd, CalT = t,
                    });
                }
                if (curve.Vcalls.Count + curve.Vputs.Count == 0) continue;
                double atm(IList<StrikeVol> v) => v.Count == 0 ? 0 : AnalyticsInterop.interpolate_vol_array(v.Select(x => x.Strike).ToArray(), v.Select(x => x.ImpliedNormalVol).ToArray(), curve.Fwd, v.Count);
                (curve.AtmNormalVolCall, curve.AtmNormalVolPut) = (atm(curve.Vcalls), atm(curve.Vputs));
                var atm_vol = curve.AtmNormalVolCall != 0 ? curve.AtmNormalVolCall : curve.AtmNormalVolPut;
                foreach (var v in curve.Vcalls.Concat(curve.Vputs)) v.StdStrike = atm_vol == 0 ? 0 : (v.Strike - curve.Fwd) / (atm_vol * Math.Sqrt(t));
                curve.ArithVarSwap = atm_vol * atm_vol * t;
                curve.GeomVarSwapApprox = curve.ArithVarSwap / (curve.Fwd * curve.Fwd);
                result.Add(curve);
            }
            return result;
        }

        void publish(string symbol)
        {
            var list = curves(symbol);
            var qualifiers = options().Where(o => o.Symbol == symbol).Select(o => Store.product_of(o).ToString()).Append(symbol).Distinct().ToList();
            var term = new VolTermStructure { DriverSymbol = symbol, TheoNow = Timestamp.FromDateTime(DateTime.UtcNow) };
            term.Terms.AddRange(list);
            foreach (var q in qualifiers)
            {
                ref var p = ref Store.publisher(_curves, q, make_implied_vol_curve_publisher);
                foreach (var curve in list)
                    if (_shown_curves.add(q, curve.DateKey)) p.append(curve); else p.publish(changed: new List<StrikeVolCurve> { curve });
            }
            foreach (var q in qualifiers.Append(""))
            {
                ref var p = ref Store.publisher(_terms, q, make_vol_term_structure_publisher);
                if (_shown_terms.add(q, symbol)) p.append(term); else p.publish(changed: new List<VolTermStructure> { term });
            }
        }

        Task<ResultMessage> shift(AuthTokenImmutable? token, VolShiftQuery request, bool global)
        {
            if (_store.user(token) == null) return Task.FromResult(new ResultMessage { ErrorMessage = "log in to shift vols" });
            lock (_store.sync)
            {
                var expiration = request.Expiration?.ToDateTime().Date;
                var hit = options().Where(o => o.Symbol == request.Symbol && (global || Store.expiry(o) == expiration)).ToList();
                if (hit.Count == 0) return Task.FromResult(new ResultMessage { ErrorMessage = $"no options of {request.Symbol}" + (global ? "" : $" expiring {expiration:yyyy-MM-dd}") });
                if (global) _global_shifts[request.Symbol] = request.Shift; else _shifts[(request.Symbol, expiration.Value)] = request.Shift;
                publish(request.Symbol);
                return Task.FromResult(new ResultMessage { Success = true, ErrorMessage = $"{hit.Count} options of {request.Symbol} shifted by {request.Shift}" });
            }
        }

        public override Task<ResultMessage> shift_vol(AuthTokenImmutable? token, VolShiftQuery request) => shift(token, request, false);

        public override Task<ResultMessage> global_shift(AuthTokenImmutable? token, VolShiftQuery request) => shift(token, request, true);
    }
}
