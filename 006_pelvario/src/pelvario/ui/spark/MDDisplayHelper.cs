/*
 * Turns a MarketSizeDisplay into reusable delegates that render a size as text, in two parallel
 * forms: one taking merged and implied counts as longs, one reading a NativePriceSize. Each public
 * entry builds two composed formatters, one from the normal token list and one from
 * implied_present (or normal if that is null), and picks between them per call by whether the
 * implied size is positive. A token list is compiled once into an array of per-token delegates
 * that append to a shared StringBuilder in list order. The returned closure allocates a fresh
 * builder for every call, and the stateless token delegates are cached lazily in
 * SizeTokenFormatters.
 */
using System.Text;
using System.Collections.Generic;
using briribex.utils;
using pelvario.co2;
using pelvario.utils;
using static pelvario.utils.ExceptionBuilder.Argument;

namespace pelvario.ui.spark
{
    static class MDDisplayHelper
    {
        /// <summary>
        /// Public signature returned by get_formatter: merged is the total size and implied is the
        /// part of it that is implied, with the direct part derived as their difference.
        /// </summary>
        public delegate string SizeFormatter(long merged, long implied);
        /// <summary>
        /// Each token appends its piece to sb; none of the token delegates shown writes back to m
        /// or i.
        /// </summary>
        delegate void _SizeFormatter(ref long merged, ref long implied, ref StringBuilder sb);
        delegate void _SizeFormatterNPS(ref NativePriceSize nps, ref StringBuilder sb);

        /// <summary>
        /// With the default display, a NativePriceSize with size 100 and implied_size 25 renders
        /// "100*", and with implied_size 0 it uses the normal list and renders "100".
        /// </summary>
        public static System.Func<NativePriceSize, string> get_formatter_nps(MarketSizeDisplay size_display)
        {
            var implied_absent = _get_formatter_nps(size_display.normal);
            // A null implied_present falls back to normal, so both branches then render
            // identically.
            var implied_present = _get_formatter_nps(size_display.implied_present ?? size_display.normal);
            return a => {
                var sb = new StringBuilder();
                (a.implied_size > 0 ? implied_present : implied_absent)(ref a, ref sb);
                return sb.ToString();
            };
        }

        /// <summary>
        /// Trace for merged 100, implied 25 with merged_direct_implied chosen: the tokens append
        /// 100, " (", 100-25=75, ":", 25, ")" giving "100 (75:25)".
        /// </summary>
        public static SizeFormatter get_formatter(MarketSizeDisplay size_display)
        {
            var implied_absent = _get_formatter(size_display.normal);
            var implied_present = _get_formatter(size_display.implied_present ?? size_display.normal);
            return (merged, implied) => {
                var sb = new StringBuilder();
                (implied > 0 ? implied_present : implied_absent)(ref merged, ref implied, ref sb);
                return sb.ToString();
            };
        }

        /// <summary>
        /// Builds one delegate per token type; value tokens capture nothing, so each is created on
        /// first request and then reused, while constant tokens capture their text and are built
        /// anew per element.
        /// </summary>
        static class SizeTokenFormatters
        {
            static _SizeFormatter merged_formatter_;
            static _SizeFormatter direct_formatter_;
            static _SizeFormatter implied_formatter_;
            static _SizeFormatterNPS merged_formatter_nps_;
            static _SizeFormatterNPS direct_formatter_nps_;
            static _SizeFormatterNPS implied_formatter_nps_;

            public static _SizeFormatter char_formatter(string data)
            {
                var local = data.ToString();
                return (ref long m, ref long i, ref StringBuilder sb) => sb.Append(local);
            }

            public static _SizeFormatter merged_formatter() =>
                SizeTokenFormatters.merged_formatter_ ?? (SizeTokenFormatters.merged_formatter_ = (ref long m, ref long i, ref StringBuilder sb) => sb.Append(m));
            /// <summary>
            /// The direct size is not passed in this form, so it is derived: merged 100 with
            /// implied 25 appends 75.
            /// </summary>
            public static _SizeFormatter direct_formatter() =>
                SizeTokenFormatters.direct_formatter_ ?? (SizeTokenFormatters.direct_formatter_ = (ref long m, ref long i, ref StringBuilder sb) => sb.Append(m - i));
            public static _SizeFormatter implied_formatter() =>
                SizeTokenFormatters.implied_formatter_ ?? (SizeTokenFormatters.implied_formatter_ = (ref long m, ref long i, ref StringBuilder sb) => sb.Append(i));
            
            public static _SizeFormatterNPS char_formatter_nps(string data)
            {
                var local = data.ToString();
                return (ref NativePriceSize a, ref StringBuilder sb) => sb.Append(local);
            }

            public static _SizeFormatterNPS merged_formatter_nps() =>
                SizeTokenFormatters.merged_formatter_nps_ ?? (SizeTokenFormatters.merged_formatter_nps_ = (ref NativePriceSize nps, ref StringBuilder sb) => sb.Append(nps.size));
            /// <summary>
            /// Unlike the long form, this reads direct_size as stored rather than subtracting
            /// implied from merged.
            /// </summary>
            public static _SizeFormatterNPS direct_formatter_nps() =>
                SizeTokenFormatters.direct_formatter_nps_ ?? (SizeTokenFormatters.direct_formatter_nps_ = (ref NativePriceSize nps, ref StringBuilder sb) => sb.Append(nps.direct_size));
            public static _SizeFormatterNPS implied_formatter_nps() =>
                SizeTokenFormatters.implied_formatter_nps_ ?? (SizeTokenFormatters.implied_formatter_nps_ = (ref NativePriceSize nps, ref StringBuilder sb) => sb.Append(nps.implied_size));
        }

        static _SizeFormatterNPS _get_formatter_nps(MarketSizeDisplay.SizeFormattingElement[] fmt_elements)
        {
            // A null or empty token list yields an empty array, so the composed delegate appends
            // nothing and the caller gets an empty string.
            var formatters = fmt_elements.is_null_or_empty() ? new _SizeFormatterNPS[0] : fmt_elements.convert_array(_get_formatter_nps);
            return (ref NativePriceSize nps, ref StringBuilder sb) => {
                foreach (var fmt in formatters) fmt(ref nps, ref sb);
            };
        }

        static _SizeFormatter _get_formatter(MarketSizeDisplay.SizeFormattingElement[] fmt_elements)
        {
            var formatters = fmt_elements.is_null_or_empty() ? new _SizeFormatter[0] : fmt_elements.convert_array(_get_formatter);
            return (ref long m, ref long i, ref StringBuilder sb) => {
                foreach (var fmt in formatters) fmt(ref m, ref i, ref sb);
            };
        }

        /// <summary>
        /// A Const element with null data appends nothing rather than failing; a type outside the
        /// four known cases throws from unexpected_case when the list is compiled, not when a size
        /// is rendered.
        /// </summary>
        static _SizeFormatterNPS _get_formatter_nps(MarketSizeDisplay.SizeFormattingElement fmt_element)
        {
            switch (fmt_element.type)
            {
                case MarketSizeDisplay.SizeFormattingElementType.Const: return SizeTokenFormatters.char_formatter_nps(fmt_element.data ?? string.Empty);
                case MarketSizeDisplay.SizeFormattingElementType.Direct: return SizeTokenFormatters.direct_formatter_nps();
                case MarketSizeDisplay.SizeFormattingElementType.Implied: return SizeTokenFormatters.implied_formatter_nps();
                case MarketSizeDisplay.SizeFormattingElementType.Merged: return SizeTokenFormatters.merged_formatter_nps();
                default: throw unexpected_case(fmt_element.type, nameof(fmt_element.type));
            }
        }

        /// <summary>
        /// Same mapping as the NativePriceSize overload; both switches must stay in step with
        /// SizeFormattingElementType.
        /// </summary>
        static _SizeFormatter _get_formatter(MarketSizeDisplay.SizeFormattingElement fmt_element)
        {
            switch (fmt_element.type)
            {
                case MarketSizeDisplay.SizeFormattingElementType.Const: return SizeTokenFormatters.char_formatter(fmt_element.data ?? string.Empty);
                case MarketSizeDisplay.SizeFormattingElementType.Direct: return SizeTokenFormatters.direct_formatter();
                case MarketSizeDisplay.SizeFormattingElementType.Implied: return SizeTokenFormatters.implied_formatter();
                case MarketSizeDisplay.SizeFormattingElementType.Merged: return SizeTokenFormatters.merged_formatter();
                default: throw unexpected_case(fmt_element.type, nameof(fmt_element.type));
            }
        } 
    }
}
