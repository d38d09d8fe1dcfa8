/*
 * Provides tick arithmetic and price formatting for contract specifications: picking the tick that
 * applies at a price, rounding, snapping, comparing and stepping prices by ticks, and formatting
 * or parsing prices. A missing spec or security falls back to a shared default specification.
 * Formatting, parsing, stepping and tick differences go through RegionalTickFactors objects. The
 * private TickStore builds each of these once per distinct spec key and caches it in a concurrent
 * dictionary. Building them turns a tick size and a target base into a base/unit pair, which may
 * then be rescaled to the spec's display digits depending on a configuration toggle.
 */
using System;
using briribex.api;
using briribex.utils;
using System.Collections.Generic;
using System.Collections.Concurrent;
using pelvario.user.settings;
using static System.Linq.Enumerable;
using pelvario.co2;
using briribex.config;
using briribex.config.toggles;

namespace pelvario.spark {
	internal static class TickUtils {
		/// <summary>
		/// Each overload returns the shared default specification when the spec, the security or
		/// its contract spec is absent, so callers can format and count ticks without null checks.
		/// </summary>
		internal static ContractSpecificationImmutable spec_or_default(this ContractSpecificationImmutable? spec) => spec ?? SecurityDataHelper.Defaults.ContractSpecificationImmutable;
		internal static ContractSpecificationImmutable spec_or_default(this SecurityImmutable security) => security.HasContractSpec ? security.ContractSpec : SecurityDataHelper.Defaults.ContractSpecificationImmutable;
		internal static ContractSpecificationImmutable spec_or_default(this SecurityImmutable? security) => security != null && security.Value.HasContractSpec ? security.Value.ContractSpec : SecurityDataHelper.Defaults.ContractSpecificationImmutable;
		/// <summary>
		/// The null-conditional lifts the security into a nullable value, so a null market-data
		/// object reuses the nullable-security overload and gets the default spec.
		/// </summary>
		public static ContractSpecificationImmutable spec_or_default(this SecurityMD? security_md) => (security_md?.security).spec_or_default();
		
		/// <summary>
		/// Walks the variable tick table and stops at the first bound above the price, so the tick
		/// of the last entry whose bound is at or below the price wins; this only yields the
		/// intended step when entries are ordered by bound. For entries (0, 0.01) and (10, 0.05),
		/// price 12 gives 0.05, price 5 gives 0.01, and price -1 still gives 0.01 because the first
		/// entry's tick is taken before the loop.
		/// </summary>
		public static double ticksize(this ContractSpecificationImmutable spec, double price) {
			var tick = spec.Tick;
			// spec.Tick is used only when the table is empty.
			if (spec.VariableTickTable.Any()) {
				tick = spec.VariableTickTable.Select(x => x.Tick).First();
				foreach (var vt in spec.VariableTickTable) {
					if (price < vt.Bound) {
						break;
					} else {
						tick = vt.Tick;
					}
				}
			}
			return tick;
		}

		public static string format(this ContractSpecificationImmutable spec, double price, double with_regard_to_price, bool in_tick_terms) {
			var delta = price - with_regard_to_price;
			if (!in_tick_terms) {
				return TickStore.get(spec).format(delta);
			}
			// The tick is taken at the price, not at the reference. For price 100.5, reference 100
			// and tick 0.25, the delta of 0.5 is printed as 2.
			return TickStore.get(spec).format_without_decimal_part(delta / spec.ticksize(price));
        }

		public static string format(this ContractSpecificationImmutable spec, double price) => TickStore.get(spec).format(price);
		/// <summary>
		/// Nullable overloads substitute the default spec and then use the cached factors of that
		/// spec.
		/// </summary>
		public static string format(this ContractSpecificationImmutable? spec, double price) => spec_or_default(spec).format(price);

		public static string format(this ContractSpecificationImmutable spec, double price, double display_multiplier, bool show_commas, string nan_text) =>
			TickStore.get(spec).format(price, display_multiplier, show_commas, nan_text);

		public static string format(this ContractSpecificationImmutable? spec, double price, double display_multiplier, bool show_commas, string nan_text) =>
			spec_or_default(spec).format(price, display_multiplier, show_commas, nan_text);

		public static double parse(this ContractSpecificationImmutable spec, string text, double display_multiplier, string nan_text) =>
			TickStore.get(spec).parse(text, display_multiplier, nan_text);

		public static double parse(this ContractSpecificationImmutable? spec, string text, double display_multiplier, string nan_text) =>
			spec_or_default(spec).parse(text, display_multiplier, nan_text);

		/// <summary>
		/// True only when main fraction and display format are both zero and the tick is a whole
		/// number.
		/// </summary>
		public static bool is_integer_tick(ContractSpecificationImmutable spec) =>
			spec.MainFraction == 0 && spec.PriceDisplayFormat == 0 && spec.Tick.is_int();

		/// <summary>
		/// Starts from the default specification and clears the fractions and display format, so
		/// the result meets the conditions that is_integer_tick checks.
		/// </summary>
		public static ContractSpecification create_integer_tick_spec(int tick) {
			var style = SecurityDataHelper.Defaults.ContractSpecification;
			style.MainFraction = 0;
			style.SubFraction = 0;
			style.PriceDisplayFormat = 0;
			style.Tick = tick;
			return style;
		}

		/// <summary>
		/// Both arrays must be non-empty for the indexing to succeed. The last bid is preferred; if
		/// it is NaN, the other bids are searched for a non-NaN price, and only if none is found is
		/// the first ask used. The result can still be NaN.
		/// </summary>
		public static double low_tick(NativePriceSize[] bids, NativePriceSize[] asks) {
			var low = bids[bids.Length - 1].price;
			if (double.IsNaN(low)) {
				low = bids.LastOrDefault(nps => nps.price, p => !double.IsNaN(p), double.NaN);
            }
			if (double.IsNaN(low))
				low = asks[0].price;

			return low;
		}

		/// <summary>
		/// Mirror of low_tick: the last ask first, then a non-NaN ask, then the first bid.
		/// </summary>
		public static double high_tick(NativePriceSize[] bids, NativePriceSize[] asks) {
			var high = asks[asks.Length - 1].price;
			if (double.IsNaN(high)) {
				high = asks.LastOrDefault(nps => nps.price, p => !double.IsNaN(p), double.NaN);
			}
			if (double.IsNaN(high)) {
				high = bids[0].price;
			}

			return high;
		}

		/// <summary>
		/// The nullable result comes from the regional factors as is. tickdiff_unchecked returns a
		/// plain int.
		/// </summary>
		public static int? tickdiff(this ContractSpecificationImmutable spec, double x, double y) => get_regional_ticks(spec).tickdiff(x, y);

		public static int tickdiff_unchecked(this ContractSpecificationImmutable spec, double x, double y) => get_regional_ticks(spec).tickdiff_unchecked(x, y);

		/// <summary>
		/// With one side missing, the other side is used as the mid; NaN is returned only when both
		/// are missing.
		/// </summary>
		public static double mid_tick(ContractSpecificationImmutable spec, double bid, double ask) {
			double mid;
			if (double.IsNaN(bid)) {
				if (double.IsNaN(ask))
					return double.NaN;
				else
					mid = ask;
			} else if (double.IsNaN(ask)) {
				mid = bid;
			} else {
				mid = (bid + ask) / 2;
			}

			var mid_ticksize = spec.ticksize(mid);
			// The remainder is taken in decimal to avoid binary rounding, and it snaps toward zero
			// on a grid counted from zero. For bid 100.00, ask 100.30 and tick 0.25: mid 100.15,
			// remainder 0.15, result 100.00. A zero tick would make the decimal remainder throw.
			return mid - (double)(new decimal(mid) % new decimal(mid_ticksize));
		}


		/// <summary>
		/// Collects the distinct factors of every spec's base tick and variable ticks. Each spec
		/// contributes at least its base tick, so zero factors occurs only for empty input, which
		/// returns the default tick. Several factors are merged into the LCM of the bases and the
		/// GCD of the units rescaled to it. For (100, 5) and (1000, 1): the LCM is 1000, the units
		/// become 50 and 1, and the result is (1000, 1).
		/// </summary>
		public static TickFactors deduce_ticks(IEnumerable<ContractSpecification> contract_specs) {
			var factors = new HashSet<TickFactors>(contract_specs.Select(TickStore.get).SelectMany(rtf => 
				rtf.variable_ticks.Select(vt => vt.tick).Append(rtf.tick)));
			switch (factors.Count) {
			case 0: return TickStore.default_rtf.tick;
			case 1: return factors.First();
			default: {
					var tick_base_lcm = MathUtils.LCM(factors.Select(t => (int)t.tick_base));
					var tick_unit_gcd = MathUtils.GCD(factors.Select(t => t.tick_unit * (tick_base_lcm / t.tick_base)));
					return new TickFactors(tick_base_lcm, tick_unit_gcd);
				}
			}
		}

		public static RegionalTickFactors get_tick_factors(ContractSpecificationImmutable spec) => TickStore.get(spec);

		public static double tickup(this ContractSpecificationImmutable spec, double value) => TickStore.get(spec).tickup(value);

		/// <summary>
		/// A zero count returns the value unchanged. A negative count steps the other way by its
		/// magnitude, so tickup(v, -2) equals tickdown(v, 2).
		/// </summary>
		public static double tickup(this ContractSpecificationImmutable spec, double value, int count) {
			if (count == 0)
				return value;

			if (count < 0)
				return TickStore.get(spec).tickdown(value, (uint)-count);

			return TickStore.get(spec).tickup(value, (uint)count);
		}

		public static double tickdown(this ContractSpecificationImmutable spec, double value) => TickStore.get(spec).tickdown(value);

		public static double tickdown(this ContractSpecificationImmutable spec, double value, int count) {
			if (count == 0)
				return value;

			if (count < 0)
				return TickStore.get(spec).tickup(value, (uint)-count);

			return TickStore.get(spec).tickdown(value, (uint)count);
		}

		/// <summary>
		/// Each comparer property builds a new comparer on every read. Bases are ordered first by
		/// MathUtils.factor_out(value, 10) and then by raw value.
		/// </summary>
		public static class CompareUtils {

			public static IComparer<double> base_comparer => Comparer<double>.Create(_compare_base);

			public static IComparer<double> unit_comparer => Comparer<double>.Create(_compare_unit);

			/// <summary>
			/// compare_base_unit is wrapped by the library's safe_comparison before being turned
			/// into a comparer.
			/// </summary>
			public static IComparer<TickFactors> base_unit_comparer => Comparer<TickFactors>.Create(briribex.utils.CompareUtils.safe_comparison<TickFactors>(compare_base_unit));


            /// <summary>
            /// Ties on the base fall back to a plain numeric comparison of the units.
            /// </summary>
            public static int compare_base_unit(TickFactors a, TickFactors b) {
				var res = _compare_base(a.tick_base, b.tick_base);
				if (res != 0)
					return res;

				return a.tick_unit.CompareTo(b.tick_unit);
			}

			private static int _compare_base(double a, double b) {
				var a_o = MathUtils.factor_out(a, 10);
				var b_o = MathUtils.factor_out(b, 10);

				var res = a_o.CompareTo(b_o);
				if (res != 0)
					return res;

				return a.CompareTo(b);
			}

			

			private static int _compare_unit(double a, double b) => _compare_unit(a, b, 0, 0);

			/// <summary>
			/// Each value that is not integral is multiplied by 10 until it is, and the number of
			/// multiplications is counted per side. Only a side that was never scaled passes
			/// through factor_out(10, 5) before the first comparison.
			/// </summary>
			private static int _compare_unit(double a, double b, int a_mult10, int b_mult10) {
				if (!a.is_int()) {
					return _compare_unit(a * 10, b, ++a_mult10, b_mult10);
				}

				if (!b.is_int()) {
					return _compare_unit(a, b * 10, a_mult10, ++b_mult10);
				}

				var a_clean = a_mult10 > 0 ? a : a.factor_out(10, 5);
				var b_clean = b_mult10 > 0 ? b : b.factor_out(10, 5);

				var res = a_clean.CompareTo(b_clean);
				if (res != 0)
					return res;

				// Ties are settled by undoing the scaling, so the two values are compared at their
				// original magnitude.
				return (a * Math.Pow(10, -a_mult10)).CompareTo(b * Math.Pow(10, -b_mult10));
			}


		}

		/// <summary>
		/// Cache of RegionalTickFactors. default_rtf is returned when there is no spec, and its
		/// tick replaces any tick that cannot be represented.
		/// </summary>
		private static class TickStore {
			public static readonly RegionalTickFactors default_rtf =
				new RegionalTickFactors(new TickFactors(1000, 1), Array.Empty<VariableTickFactors>());

			/// <summary>
			/// Keys compare by value, so equal specifications coming from different objects share
			/// one entry.
			/// </summary>
			private static readonly ConcurrentDictionary<SpecKey, RegionalTickFactors> _exchange_ticks =
				new ConcurrentDictionary<SpecKey, RegionalTickFactors>();
			/// <summary>
			/// Read once during type initialization, so later configuration changes do not affect
			/// cached or newly built factors.
			/// </summary>
			private static readonly bool _som_ticks_fix_enabled = pelvario.config.Configuration.get<SOMTicksFix>().enabled;

			/// <summary>
			/// GetOrAdd may run _create_rtf more than once under contention, but only one result is
			/// stored and returned for a key.
			/// </summary>
			public static RegionalTickFactors get(ContractSpecification spec) =>
				_exchange_ticks.GetOrAdd(new SpecKey(spec), _create_rtf);

			public static RegionalTickFactors get(ContractSpecificationImmutable spec) =>
				_exchange_ticks.GetOrAdd(new SpecKey(spec), _create_rtf);

			public static RegionalTickFactors get(SecurityImmutable security) =>
				security.HasContractSpec ? get(security.ContractSpec) : default_rtf;

			public static RegionalTickFactors get(SecurityImmutable? security) =>
				security != null ? get(security.Value) : default_rtf;

			private static RegionalTickFactors _create_rtf(SpecKey key) {
				// MainFraction serves as the target base and PriceDisplayFormat as the display
				// digit override.
				var reduced_target_base = key.denominator;

				// base can't be 0
				if (reduced_target_base == 0)
					reduced_target_base = 100;

				return _create_rtf(key.tick, key.variable_ticks, reduced_target_base, key.display_digits);
			}

			/// <summary>
			/// The base tick and every variable tick are converted against the same target base. A
			/// tick that fails conversion falls back to the default tick factors rather than
			/// failing the spec.
			/// </summary>
			private static RegionalTickFactors _create_rtf(double tick, IEnumerable<VTEntry> variable_ticks,
				double reduced_target_base, uint display_digits_override) {
				var base_tick = _try_create_tf(tick, reduced_target_base, display_digits_override) ??
								default_rtf.tick;

				var variable_tick_factors = variable_ticks.Select(x =>
					new VariableTickFactors(x.bound, _try_create_tf(x.tick, reduced_target_base, display_digits_override) ?? default_rtf.tick)
				);

				return new RegionalTickFactors(base_tick, variable_tick_factors);
			}

			/// <summary>
			/// With an override, the base is rescaled by a power of ten equal to the digit
			/// difference. With the toggle off, any difference rescales. With it on, widening
			/// always happens, while narrowing is allowed only by at most ceil(log10(tick_unit))
			/// digits; for unit 250 that limit is 3.
			/// </summary>
			private static TickFactors _try_create_tf(double tick_size, double tick_base, uint display_digits_override) {
				var original = _try_create_tf(tick_size, tick_base);
				if (original != null && display_digits_override > 0) {
					var new_digits = (int)display_digits_override - original.display_digits();

					if (_som_ticks_fix_enabled) {
						// at least on one exchange's price displayed contains more precision that tick size
						// no particular reason for limiting to  this particular number, since can't know how many more digits might be required
						if (new_digits > 0 || (new_digits < 0 && -new_digits <= Math.Ceiling(Math.Log10(original.tick_unit))))
							original = _inflate_to_base(original, original.tick_base * Math.Pow(10, new_digits));
					} else if (new_digits != 0) {
						original = _inflate_to_base(original, original.tick_base * Math.Pow(10, new_digits));
					}
				}

				return original;
			}

			/// <summary>
			/// The value 1/tick_size is the number of ticks per unit of price, and diff is its
			/// log10 distance from the target base. For tick 0.01 and base 1000, diff is -1, which
			/// gives (1000, 10); its ratio of unit to base, 0.01, equals the tick.
			/// </summary>
			private static TickFactors _try_create_tf(double tick_size, double reduced_target_base) {
				if (!_check_tick_size(tick_size))
					return null;

				var tick_multipled_by_base = 1 / tick_size;

				// e.g for tickPrecision=2, exchangeFactor=0.001: 
				// tick_factor = 1 / 0.001 = 1000; 
				// tick_base = 100; 
				//	-> tick_multiplier = 1 / (100 * 0.001) = 10
				// so TickEngine will translate price 123.45 to 1234 (for R_PX) and then to 12340 (for PX_)
				// and TickEngine will translate 12340 back to 123.45 for displaying in trading terminal lower price tag

				// e.g for tickPrecision=4, exchangeFactor=0.001: 
				// tick_factor = 1 / 0.001 = 1000; 
				// tick_base = 10000; 
				//	-> tick_multiplier = 1 / (10000 * 0.001) = 0.1
				// so TickEngine will translate price 12.345 to 123450 (for R_PX) and then to 12345 (for PX*)
				// and TickEngine will translate 12345 back to 12.345 for displaying in trading terminal lower price tag

				var tick_multipled_by_base_log = Math.Log10(tick_multipled_by_base);
				var tick_base_log = Math.Log10(reduced_target_base);
				var diff = tick_multipled_by_base_log - tick_base_log;
				if (diff.is_int()) {
					if (tick_multipled_by_base > reduced_target_base)
						// fix for cases like some SOMs, where target price in 3 digits, exchength in 1
						// e.g. hkex futures has 0.1 of 20 -> base = 1000; factor = 200 -> (1 / 0.1) = 10 is required;
						// this in turn results in price like 20.1 not showing up on terminal, because tick size is 0.1, while quantum is 20
						// as target format is 1 digit for minor unit (targetPriceFormat sets minor unit as 0.1), so inflate that back to level of 200
						return new TickFactors(tick_multipled_by_base, 1);
					else
						return new TickFactors(reduced_target_base, Math.Pow(10, -diff));
				} else {
					// A non-integral diff searches powers of ten, starting above the base when
					// diff is positive, for a base that the tick divides evenly. For tick 0.25 and
					// base 100: 100 / 4 = 25, which gives (100, 25). After ten failed tries it
					// returns null.
					var mult = 0;
					var current = diff > 0 ? reduced_target_base * Math.Pow(10, Math.Ceiling(diff)) : reduced_target_base;
					while (mult++ < 10) {
						if ((current / tick_multipled_by_base).is_int())
							return new TickFactors(current, current / tick_multipled_by_base);

						current *= 10;
					}

					return null;
				}
			}

			/// <summary>
			/// Only positive ticks that are either at most 0.5 or whole numbers are accepted. For
			/// example, 0.75 or 1.5 are rejected and end up with the default factors.
			/// </summary>
			private static bool _check_tick_size(double tick_size) =>
				tick_size > 0 && (tick_size <= 0.5 || tick_size.is_int());

			/// <summary>
			/// Equality covers all four fields, with variable tick entries compared in order by
			/// default struct equality. The hash uses only the entry count, so keys differing only
			/// in entries share a hash and are told apart by Equals.
			/// </summary>
			private struct SpecKey : IEquatable<SpecKey> {
				public readonly uint denominator;
				public readonly uint display_digits;
				public readonly double tick;
				public readonly VTEntry[] variable_ticks;

				public SpecKey(ContractSpecification spec) : this(spec.MainFraction, spec.PriceDisplayFormat, spec.Tick,
					spec.VariableTickTable.Select(x => new VTEntry { bound = x.Bound, tick = x.Tick })) { }

				public SpecKey(ContractSpecificationImmutable spec) : this(spec.MainFraction, spec.PriceDisplayFormat, spec.Tick,
					spec.VariableTickTable.Select(x => new VTEntry { bound = x.Bound, tick = x.Tick })) { }

				public SpecKey(uint denominator, uint display_digits, double tick, IEnumerable<VTEntry> variable_ticks) {
					this.denominator = denominator;
					this.tick = tick;
					this.display_digits = display_digits;
					// ToArray materializes the entries, so the key holds no lazy query over the
					// specification.
					this.variable_ticks = variable_ticks.ToArray();
				}

				public bool Equals(SpecKey other) => denominator == other.denominator
													 && display_digits == other.display_digits
													 && tick == other.tick
													 && variable_ticks.SequenceEqual(other.variable_ticks);

				public override bool Equals(object obj) => obj is SpecKey other && Equals(other);

				public override int GetHashCode() => EqualityComparer.
					aggregate_hash((int)denominator, (int)display_digits, tick.GetHashCode(), variable_ticks.Length);
			}
		}

		/// <summary>
		/// Bound/tick pair copied from a specification's variable tick table into SpecKey.
		/// </summary>
		public struct VTEntry {
			public double bound;
			public double tick;
		}


		/// <summary>
		/// Both values are rounded with MathUtils.RoundFractionalUnits using the base Tick, not the
		/// variable tick at the price, and the results are compared exactly.
		/// </summary>
		public static bool tick_equals(this ContractSpecificationImmutable contract, double x, double y) => MathUtils.RoundFractionalUnits(x, contract.Tick) == MathUtils.RoundFractionalUnits(y, contract.Tick);
		/// <summary>
		/// The hash uses the same rounded value as equality, so values treated as equal also hash
		/// alike.
		/// </summary>
		public static IEqualityComparer<double> tick_equality_comparer(this ContractSpecificationImmutable contract) => 
			EqualityComparer.Create<double>((a, b) => contract.tick_equals(a, b), x => MathUtils.RoundFractionalUnits(x, contract.Tick));

		public static int compare_tick_fallback_to_double(this ContractSpecificationImmutable contract, double x, double y) {
			return contract.tick_equals(x, y) ? 0 : x.CompareTo(y);
		}

		/// <summary>
		/// Splits off the integer part by truncation toward zero and truncates the fraction to a
		/// whole number of ticks counted from that integer. For 12.37 with tick 0.05: 0.37 / 0.05 =
		/// 7.4, which gives 7 ticks, so the result is 12.35.
		/// </summary>
		public static double round_to_tick(this ContractSpecificationImmutable spec, double value) {
			var round = (double)(long)value;
			var tickdiff = value % 1;

			var tick = spec.ticksize(value);
			tickdiff = ((int)(tickdiff / tick)) * tick;

			return round + tickdiff;
		}

		public static decimal round_to_tick(this ContractSpecificationImmutable spec, decimal value) {
			var round = (decimal)(long)value;
			var tickdiff = value % 1;

			var tick = (decimal)spec.ticksize((double)value);
			// A non-positive tick would make the decimal division throw, so 1 is used instead,
			// which drops the fraction; 5.7 becomes 5.
			if (tick <= decimal.Zero)
				tick = decimal.One;

			tickdiff = ((int)(tickdiff / tick)) * tick;

			return round + tickdiff;
		}

		/// <summary>
		/// A null spec yields the default factors instead of a cache lookup.
		/// </summary>
		public static RegionalTickFactors get_regional_ticks(ContractSpecificationImmutable? spec) 
			=> spec != null ? TickStore.get(spec.Value) : TickStore.default_rtf;

		public static RegionalTickFactors get_regional_ticks(SecurityImmutable security)
			=> get_regional_ticks(security.spec_or_default());

		/// <summary>
		/// Changes the base while keeping the ratio of unit to base, and so the tick size: (100, 5)
		/// rescaled to 1000 becomes (1000, 50).
		/// </summary>
		private static TickFactors _inflate_to_base(TickFactors tick_factors, double new_base)
			=> new TickFactors(new_base, tick_factors.tick_unit * new_base / tick_factors.tick_base);
	}
}
