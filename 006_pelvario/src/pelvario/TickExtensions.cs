/*
 * Prices are converted between doubles and tick-based text, and stepped or counted in ticks, for
 * TickFactors (tick_base and tick_unit) and for RegionalTickFactors, which adds price bands in
 * variable_ticks. The regional methods pick a band's factors by comparing the price with each
 * bound in order, so they treat the bands as sorted by ascending bound. Formatting writes the
 * integer part, a separator and a zero-padded numerator out of tick_base. Parsing first tries a
 * plain number, then splits on the same separator. When the factors fail is_valid, formatting
 * falls back to whole-number text and parsing to plain double parsing.
 */
using briribex.api;
using briribex.utils;
using pelvario.user.settings;
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

#pragma warning disable CA1304 // Specify CultureInfo

namespace pelvario
{
    static class TickExtensions
    {
        /// <summary>
        /// Default text written for NaN, and read back as NaN when parsing. Under this default a
        /// lone minus sign therefore never reaches the negation branch of _parse.
        /// </summary>
        const string _nan_text = "-";

        /// <summary>
        /// Accepts a unit that is positive and at most half the base, or a unit equal to the base.
        /// Base 32 with unit 1 or 0.5 passes; base 32 with unit 20 fails.
        /// </summary>
        public static bool is_valid(this TickFactors tick) {
            return tick.tick_unit > 0 && tick.tick_unit <= tick.tick_base * 0.5
                 || tick.tick_unit == tick.tick_base;
        }

        public static bool is_valid(this RegionalTickFactors regional_tick) {
            return is_valid(regional_tick.tick)
                && regional_tick.variable_ticks.All(x => is_valid(x.tick));
        }

        /// <summary>
        /// Step size in price points: unit 1 over base 32 gives 0.03125, and unit 1 over base 100
        /// gives 0.01.
        /// </summary>
        public static double tick_unit_frac (this TickFactors tick) {
            return tick.tick_unit / tick.tick_base;
        }

        public static double reduced_base (this TickFactors tick) {
            return MathUtils.factor_out(tick.tick_base, 10);
        }

        /// <summary>
        /// Starts from the first band's tick, so a price below every later bound uses band 0. It
        /// then keeps the tick of the last band whose bound is at or below the price, so bounds 0,
        /// 10 and 100 with price 50 select the band at 10. Without bands the base tick is returned.
        /// </summary>
        public static TickFactors get_tick(this RegionalTickFactors rtf, double price) {
            var tf = rtf.tick;
            if (rtf.variable_ticks.Any()) {
                tf = rtf.variable_ticks.Select(x => x.tick).First();
                foreach (var t in rtf.variable_ticks) {
                    if (price < t.bound) break;
                    tf = t.tick;
                }
            }
            return tf;
        }

        /// <summary>
        /// Prints the integer part only. A fraction that rounds to a full point raises it, so base
        /// 32 and 101.999 print 102.
        /// </summary>
        public static string format_without_decimal_part(this TickFactors tick, double value) {
            return format(tick, value, double.NaN, false, _nan_text, true);
        }

        public static string format (this TickFactors tick, double value) {
            return format(tick, value, double.NaN, false, _nan_text);
        }

        public static string format(this TickFactors tick, double value, bool show_commas) {
            return format(tick, value, double.NaN, show_commas, _nan_text);
        }

        public static string format(this TickFactors tick, double value, double display_multiplier) {
            return format(tick, value, display_multiplier, false, _nan_text);
        }

        public static string format(this TickFactors tick, double value,
                                    double display_multiplier, bool show_commas) {
            return format(tick, value, display_multiplier, show_commas, _nan_text);
        }

        /// <summary>
        /// A NaN display_multiplier means no scaling. The value is scaled before tick formatting,
        /// so the tick pattern applies to the displayed number.
        /// </summary>
        public static string format(this TickFactors tick, double value,
                                    double display_multiplier, bool show_commas,
                                    string nan_text, bool hide_decimal_part = false) {
            if (double.IsNaN(value))
                return nan_text;
            // Without this check, infinity would reach the checked int conversion in _format_tick
            // and come out as the overflow text.
            if (double.IsInfinity(value))
                return value.ToString();
            // Invalid factors skip tick notation and go to _format_no_tick, which applies the
            // multiplier itself.
            if (!tick.is_valid())
                return _format_no_tick(value, display_multiplier, show_commas);

            var val = double.IsNaN(display_multiplier) ? value : value * display_multiplier;
            return _format_tick(tick, val, show_commas, hide_decimal_part);
        }

        public static string format_without_decimal_part(this RegionalTickFactors regional_tick, double value) {
            return format_without_decimal_part(regional_tick.get_tick(value), value);
        }

        public static string format(this RegionalTickFactors regional_tick, double value) {
            return format(regional_tick.get_tick(value), value);
        }

        /// <summary>
        /// The band is chosen from the unscaled value, even though the multiplier is applied
        /// afterwards for display.
        /// </summary>
        public static string format(this RegionalTickFactors regional_tick, double value,
                                    double display_multiplier) {
            return format(regional_tick.get_tick(value), value, display_multiplier);
        }

        public static string format(this RegionalTickFactors regional_tick, double value,
                                    double display_multiplier, bool show_commas, string nan_text) {
            return format(regional_tick.get_tick(value), value, display_multiplier, 
                          show_commas, nan_text);
        }

        public static double parse(this TickFactors tick, string text) {
            return parse(tick, text, double.NaN, _nan_text);
        }

        public static double parse(this TickFactors tick, string text, double display_multiplier) {
            return parse(tick, text, display_multiplier, _nan_text);
        }

        /// <summary>
        /// Invalid factors parse the text as a plain double divided by the multiplier; valid ones
        /// go through tick notation.
        /// </summary>
        public static double parse(this TickFactors tick, string text, double display_multiplier, string nan_text) {
            if (!tick.is_valid())
                return _parse_no_tick(text, display_multiplier);
            return _parse(tick, text, display_multiplier, nan_text);
        }

        public static double parse(this RegionalTickFactors regional_tick, string text, double display_multiplier) {
            return parse(regional_tick, text, display_multiplier, _nan_text);
        }

        /// <summary>
        /// Validity covers the base tick and every band, so one invalid band sends all text through
        /// plain parsing.
        /// </summary>
        public static double parse(this RegionalTickFactors regional_tick, string text, double display_multiplier, string nan_text) {
            if (!regional_tick.is_valid())
                return _parse_no_tick(text, display_multiplier);
            return _parse(regional_tick, text, display_multiplier, nan_text);
        }

        /// <summary>
        /// Moves a price by a signed number of ticks, switching to each band's own step as it
        /// crosses band bounds. Non-finite prices come back unchanged. The result is rounded to a
        /// multiple of the last step used, so ticks 0 only snaps the price to the grid.
        /// </summary>
        public static double add_ticks(this RegionalTickFactors regional_tick,
                                       double price,
                                       int ticks) {
            if (DoubleHelper.IsNaNOrInfinity(price))
                return price;
            // Without bands, f = 0.25, price 10.1 and ticks 2 give round(40.4) + 2 = 42 steps, so
            // 10.5.
            var vtt = regional_tick.variable_ticks;
            if (!vtt.Any()) {
                var f = regional_tick.tick.tick_unit_frac();
                return f * (Math.Round(price / f) + ticks);
            }
            else {
                // entry stops at the first index from 1 whose bound exceeds the price, or at
                // vtt.Length, and entry0 at the band holding the price; band 0 also takes prices
                // below its own bound.
                int entry = 1, entry0 = 0;
                for (; entry != vtt.Length; entry0 = entry++)
                    if (price < vtt[entry].bound)
                        break;
                if (ticks == 0) {
                    var f2 = vtt[entry0].tick.tick_unit_frac();
                    price = f2 *Math.Round(price / f2);
                }
                while (ticks > 0) {
                    // n_ticks counts the current band's steps left to the next bound, and the top
                    // band's int.MaxValue always sends it to the else branch. With bands at 0
                    // (step 0.01) and 1 (step 0.05), 0.98 plus 5 ticks spends 2 ticks reaching
                    // 1.0, then 3 steps of 0.05 give 1.15.
                    var n_ticks = entry == vtt.Length ? int.MaxValue : (int)Math.Round((vtt[entry].bound - price) / vtt[entry0].tick.tick_unit_frac());
                    // When ticks equals n_ticks, the else branch lands exactly on the bound using
                    // the lower band's step.
                    if (ticks > n_ticks) {
                        price = vtt[entry].bound;
                        entry0 = entry++;
                        ticks -= n_ticks;
                    }
                    else {
                        var f = vtt[entry0].tick.tick_unit_frac();
                        price = f * (Math.Round(price / f) + ticks);
                        ticks = 0;
                    }
                }
                // Only one loop does work: the upward loop leaves ticks at 0, and a negative count
                // is flipped here for the downward loop.
                ticks = -ticks;
                while (ticks > 0) {
                    // Mirror of the upward walk: n_ticks counts steps down to the current band's
                    // own bound, band 0 has no lower limit, and crossing moves entry0 to the band
                    // below.
                    var n_ticks = entry0 == 0 ? int.MaxValue : (int)Math.Round((price - vtt[entry0].bound) / vtt[entry0].tick.tick_unit_frac());
                    if (ticks > n_ticks) {
                        price = vtt[entry0].bound;
                        entry = entry0--;
                        ticks -= n_ticks;
                    }
                    else {
                        var f = vtt[entry0].tick.tick_unit_frac();
                        price = f * (Math.Round(price / f) - ticks);
                        ticks = 0;
                    }
                }
                return price;
            }
        }

        public static double tickup(this TickFactors tick, double input) {
            return tickup(tick, input, 1);
        }

        /// <summary>
        /// Truncates input to a multiple of the step, adds count steps, then rounds off
        /// floating-point drift. With f = 0.25 and input 10.3, the remainder 0.05 leaves 10.25, and
        /// one step gives 10.5.
        /// </summary>
        public static double tickup(this TickFactors tick, double input, uint count) {
            if (DoubleHelper.IsNaNOrInfinity(input))
                return input;
            var tick_unit_frac = tick.tick_unit_frac();
            // The remainder is taken in decimal, and it keeps the sign of the dividend, so
            // negative inputs truncate toward zero: -10.3 becomes -10.25.
            input -= (double)(new decimal(input) % tick.tick_unit_frac_dec());
            var output = input + tick_unit_frac * count;
            return _round_tick(tick_unit_frac, output);
        }

        /// <summary>
        /// Regional stepping goes through add_ticks, so it rounds to the band grid instead of
        /// truncating as the single-tick overload does.
        /// </summary>
        public static double tickup(this RegionalTickFactors regional_tick, double input) {
            return add_ticks(regional_tick, input, 1);
        }

        public static double tickup(this RegionalTickFactors regional_tick, double input, uint count) {
            return add_ticks(regional_tick, input, (int)count);
        }

        /// <summary>
        /// Null factors give null. MainFraction takes the base after factor_out and
        /// PriceDisplayFormat takes the digit count from display_digits; the price multiplier and
        /// cash per point are fixed at 1.
        /// </summary>
        public static ContractSpecification to_spec(this TickFactors tick) {
            if (tick == null) return null;
            var tickUnitFrac = tick.tick_unit_frac();
            ContractSpecification result = new ContractSpecification();
            result.Tick = tickUnitFrac;
            result.MainFraction = (uint)MathUtils.factor_out(tick.tick_base, 10);
            result.PriceDisplayFormat = (uint)display_digits(tick);
            result.PriceMultiplier = 1;
            result.CashPerPoint = 1;
            return result;
        }

        /// <summary>
        /// Non-finite inputs give null instead of a count.
        /// </summary>
        public static int? tickdiff(this RegionalTickFactors regional_tick, double x, double y) {
            return DoubleHelper.IsNaNOrInfinity(x) || DoubleHelper.IsNaNOrInfinity(y)
                    ? (int?)null : regional_tick.tickdiff_unchecked(x, y);
        }

        /// <summary>
        /// Counts the signed ticks from y to x, adding up each band's share separately.
        /// </summary>
        internal static int tickdiff_unchecked(this RegionalTickFactors regional_tick, double x, double y) {
            var vtt = regional_tick.variable_ticks;

            // Returns the index of the band holding p. Band 0 also covers prices below
            // vtt[1].bound, and the last band covers everything above its own bound.
            int get_entry(double p) {
                var r = 0;
                int i = 0;
                while (i != vtt.Length) {
                    r = i++;
                    if (i == vtt.Length || p < vtt[i].bound)
                        break;
                }
                return r;
            }

            // Without bands, the difference is a single division by the base step.
            if (vtt.Length == 0) {
                return (int)Math.Round((x - y) / regional_tick.tick.tick_unit_frac());
            }
            // x and y are ordered so that x >= y, which lets the walk below always go upward; the
            // sign is restored at the end.
            var sign = 1;
            if (y > x) {
                var xx = x;
                x = y;
                y = xx;
                sign = -1;
            }
            var res = 0;
            var ix = get_entry(x);
            var iy = get_entry(y);
            // Adds the ticks from y up to each next bound, in y's band step, until y reaches x's
            // band. With bands at 0 (step 0.01) and 1 (step 0.05), x 1.10 and y 0.98 give 2 ticks
            // to 1.0 and 2 more after it, 4 in all, which matches add_ticks.
            while (iy != ix) {
                var tick_unit_frac = vtt[iy].tick.tick_unit_frac();
                ++iy;
                var bound = vtt[iy].bound;
                res += (int)Math.Round((bound - y) / tick_unit_frac);
                y = bound;
            }
            res += (int)Math.Round((x - y) / vtt[ix].tick.tick_unit_frac());
            return res * sign;
        }

        public static double tickdown(this RegionalTickFactors regional_tick, double input) {
            return add_ticks(regional_tick, input, -1);
        }

        public static double tickdown(this RegionalTickFactors regional_tick, double input, uint count) {
            return add_ticks(regional_tick, input, -(int)count);
        }

        /// <summary>
        /// When unit equals base, the numerator is in whole points and the digits come from
        /// floor(log10(base)): base 100 gives 2 and base 1 gives 0.
        /// </summary>
        public static int display_digits(this TickFactors tick) {
            return tick.tick_unit == tick.tick_base
                        ? (int)Math.Floor(Math.Log10(tick.tick_base))
                        : display_digits(tick.tick_base);
        }

        /// <summary>
        /// Ceiling of log10(base) with a minimum of 1: base 32 gives 2, base 100 gives 2, base 8
        /// gives 1 and base 1 gives 1.
        /// </summary>
        public static int display_digits(double tick_base) {
            var base10 = Math.Log10(tick_base);
            var integral = (int)Math.Floor(base10);
            var fractional = base10 - integral;
            return Math.Max(1, fractional > 0 ? ++integral : integral);
        }

        /// <summary>
        /// Decimal form of the step, used for the remainder in tickup.
        /// </summary>
        static decimal tick_unit_frac_dec(this TickFactors tick) {
            return new decimal(tick.tick_unit / tick.tick_base);
        }

        /// <summary>
        /// A power of ten of at least 10 uses '.', so base 100 prints like a decimal; any other
        /// base, such as 32, uses '-'.
        /// </summary>
        static char separator (this TickFactors tick) {
            var base10 = Math.Log10(tick.tick_base);
            return base10 >= 1 && base10 % 1 == 0 ? '.' : '-';
        }

        /// <summary>
        /// Whole-number text in the current culture. The "0" format rounds, so 12.6 prints as 13,
        /// and "#,0" adds group separators.
        /// </summary>
        static string _format_no_tick(double value, 
                                      double display_multiplier, bool show_commas) {
            if (!double.IsNaN(display_multiplier))
                value *= display_multiplier;
            return value.ToString(show_commas ? "#,0" : "0");
        }

        /// <summary>
        /// Divides by the multiplier to undo display scaling, except when the multiplier is NaN or
        /// 0.
        /// </summary>
        static double _parse_no_tick(string text,
                                     double display_multiplier) {
            if (!double.TryParse(text, out var result))
                return double.NaN;
            return !double.IsNaN(display_multiplier) && display_multiplier != 0
                        ? result / display_multiplier : result;
        }

        static double _parsed_or_nan(string text) {
            return double.TryParse(text, out var value) ? value : double.NaN;
        }

        /// <summary>
        /// An empty integer part counts as 0. Text that is not an integer under the current culture
        /// gives NaN, which then carries through the sum in _parse.
        /// </summary>
        static double _get_integer_part(string integer_text) {
            return string.IsNullOrEmpty(integer_text)
                ? 0
                : int.TryParse(integer_text, NumberStyles.Any, CultureInfo.CurrentCulture, out var result)
                    ? result : double.NaN;
        }


        /// <summary>
        /// Turns the numerator digits into a count out of tick_base, reading short entries as
        /// leading digits. With base 32 (2 digits), "2" reads as 20, while "5" becomes 50, exceeds
        /// 32 and drops back to 5.
        /// </summary>
        static double _get_numerator_part(string numerator_text,
                                          double tick_base, double tick_unit) {
            if (string.IsNullOrEmpty(numerator_text))
                return 0;
            if (!double.TryParse(numerator_text, out var result))
                return double.NaN;
            // Entries at or above the base are shifted down by powers of ten, giving fractional
            // numerators: base 32 and "165" give 16.5.
            if (result >= tick_base)
                result /= Math.Pow(10, Math.Ceiling(Math.Log10(result) - Math.Log10(tick_base)));
            else {
                var exp = display_digits(tick_base) - numerator_text.Length;
                if (exp > 0)
                    result *= Math.Pow(10, exp);
                if (result >= tick_base)
                    result /= 10;
            }
            return result;
        }

        /// <summary>
        /// Parses with the first band, or with the base tick when there are no bands. It then
        /// parses again with each later band whose bound, scaled like the result, is at or below
        /// the value so far, because the same text reads differently under different bases.
        /// </summary>
        static double _parse(
            RegionalTickFactors regional_tick,
            string text, double display_multiplier, string nan_text) {
            var price = regional_tick.variable_ticks.Length == 0
                        ? _parse(regional_tick.tick,
                                 text, display_multiplier, nan_text)
                        : _parse(regional_tick.variable_ticks[0].tick,
                                 text, display_multiplier, nan_text);
            for (var i = 1; i < regional_tick.variable_ticks.Length; ++i) {
                var bound = regional_tick.variable_ticks[i].bound;
                if (!double.IsNaN(display_multiplier))
                    bound *= display_multiplier;
                if (price < bound) break;
                price = _parse(regional_tick.variable_ticks[i].tick,
                               text, display_multiplier, nan_text);
            }
            return price;
        }

        /// <summary>
        /// Blank text, or text equal to nan_text, gives NaN. Spaces are removed from anywhere in
        /// the text.
        /// </summary>
        static double _parse (TickFactors tick,
                              string text, double display_multiplier, string nan_text) {
            if (string.IsNullOrWhiteSpace(text) || text == nan_text)
                return double.NaN;
            text = text.Replace(" ", string.Empty);
            // A leading minus parses the rest of the text and negates it; a lone minus gives NaN.
            if (text[0] == '-') {
                return text.Length <= 1
                    ? double.NaN
                    : -_parse(tick, text.Substring(1), display_multiplier, nan_text);
            }
            else {
                // Text that double.TryParse accepts is taken as an ordinary number of points, so
                // decimal entry works alongside tick notation.
                if (double.TryParse(text, out var result)) {
                    return !double.IsNaN(display_multiplier)
                        ? result * display_multiplier
                        : result;
                }

                // Splits on the tick separator and reads only the first two pieces. With base 32,
                // "101-16" gives 101 + 16/32 = 101.5.
                var split = text.Split(new char[] { tick.separator() });
                var integer_part = _get_integer_part(split[0]);
                var numerator_part = split.Length == 1
                                        ? integer_part
                                        : _parse(tick, integer_part, split[1]);
                return !double.IsNaN(display_multiplier)
                    ? display_multiplier * numerator_part
                    : numerator_part;
            }
        }

        /// <summary>
        /// The numerator is a count out of the base, so dividing by tick_base turns it into a
        /// fraction of a point.
        /// </summary>
        static double _parse(TickFactors tick, double integer_part, string numerator_part_text) {
            var numerator_part = _get_numerator_part(numerator_part_text, tick.tick_base, tick.tick_unit);
            return integer_part + numerator_part / tick.tick_base;
        }

        /// <summary>
        /// Writes the integer part, the separator and the numerator in base units, padded to
        /// display_digits. With base 32, unit 1 and value 101.5, the fraction 0.5 is 16 ticks and
        /// prints as "101-16".
        /// </summary>
        static string _format_tick(TickFactors tick, double value, bool show_commas, bool hide_decimal_part) {
            // Negative values print their magnitude with a minus in front, so flooring always acts
            // on a non-negative number.
            if (value < 0) return "-" + _format_tick(tick, Math.Abs(value), show_commas, hide_decimal_part);
            try {
                // checked makes values outside the int range throw, and the catch below turns that
                // into the overflow text.
                var integralPart = checked((int)Math.Floor(value));
                var frac = value - integralPart;
                var tick_unit_frac = tick.tick_unit / tick.tick_base;
                // This counts the ticks in the fraction. Ticks times unit reaching the base means
                // the fraction rounded up to a whole point: base 32, unit 1 and value 101.999 give
                // 32 and print "102-00".
                var numeratorPart = checked((int)Math.Round(frac / tick_unit_frac));
                if (numeratorPart * tick.tick_unit == tick.tick_base) {
                    return hide_decimal_part
                                ? checked(integralPart + 1).ToString()
                                : string.Concat(checked(integralPart + 1).ToString(),
                                            separator(tick).ToString(),
                                            new String('0', display_digits(tick.tick_base)));
                }
                // num is the numerator in base units. With a half-tick unit it can be fractional
                // and Floor drops the half, so base 32, unit 0.5 and 33 ticks print 16.
                var num = numeratorPart * tick.tick_unit;
                // if our tick factors are improperly formatted then we could have
                // potentially round num above tick.tick_base
                if (num == tick.tick_base) {
                    integralPart = checked(integralPart + 1);
                    num = 0;
                }
                else
                    num = Math.Floor(num);
                // Group separators are applied only to the integer part.
                string res1 = show_commas ? integralPart.ToString("#,0") : integralPart.ToString();
                if (hide_decimal_part) {
                    return res1;
                }
                else {
                    // The numerator is zero-padded to display_digits, so base 32 prints 5 as "05"
                    // and base 8 prints it as "5".
                    return res1 + separator(tick).ToString() + num.ToString(new string('0', display_digits(tick.tick_base)));
                }

            }
            catch (OverflowException e) {
                briribex.Log.Ui.Warn($"Arithmetic overflow exception in format_tick (tick:{tick}, value:{value}):{e}");
                return "Overflow"; // This should stand out since we will fail parsing it and persist number entered by the user
            }
        }

        /// <summary>
        /// Subtracting the IEEE remainder snaps to the nearest multiple of the step, because that
        /// remainder is taken against the nearest quotient; 10.5000000001 with step 0.25 becomes
        /// 10.5.
        /// </summary>
        static double _round_tick(double tick_unit_frac, double input) {
            return input - Math.IEEERemainder(input, tick_unit_frac);
        }
    }
}
