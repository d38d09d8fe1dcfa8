/*
 * Exposes analytics routines to Excel as worksheet functions. Each [ExcelFunction] static method
 * forwards its arguments to BlackScholes or AnalyticsInterop and returns the result, usually
 * unchanged. Some wrappers do extra work: they check that paired arrays have equal length, supply
 * the array counts the callee needs, and replace omitted optional arguments with fixed defaults.
 * They also turn loosely typed cell ranges into double arrays, with NaN for unreadable cells, or
 * pack two outputs into a two-element array for the sheet. Exceptions thrown here reach the
 * handler registered in AutoOpen, which returns the exception text to the cell. TestMethod holds
 * three echo functions for checking that registration and argument conversion work.
 */
using ExcelDna.Integration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace briribex.excel
{
    /// <summary>
    /// Holds no state, and every member is static, so the wrappers can be called in any order
    /// during any recalculation without affecting one another.
    /// </summary>
    public class AnalyticsWrappers
    {
        [ExcelFunction]
        public static double calc_expected_move(double spot, double growth, double vol, double t)
        {
            // Goes to the BlackScholes class directly rather than through AnalyticsInterop, with
            // the arguments in the same order.
            return briribex.analytics.BlackScholes.expected_move(spot, growth, vol, t);
        }

        [ExcelFunction]
        public static double calc_atm_straddle(double spot, double riskless, double growth, double vol, double bizt, double calt)
        {
            return briribex.analytics.BlackScholes.atm_straddle(spot, riskless, growth, vol, bizt, calt);

        }

        /// <summary>
        /// Returns a two-element array: slot 0 is the callee's return value, and slot 1 is the
        /// figure the callee writes through the ref argument.
        /// </summary>
        [ExcelFunction]
        public static double[] calc_liquidity_cost(double qty, double arrival_price,
            double[] bookprices, double[] booksizes, bool is_buy, bool reverse)
        {

            // Starts at zero so the ref argument is assigned before the call; if the callee leaves
            // it unchanged, 0.0 is returned in slot 1.
            double total_cost = 0.0;

            // Each array is passed with its own length, so neither is read past its end. Each size
            // goes through Convert.ToInt32, which rounds to the nearest integer with ties to even
            // (2.5 becomes 2) and throws on NaN or on values outside the int range.
            var cost = briribex.analytics.AnalyticsInterop.liquidity_cost(qty, arrival_price,
                bookprices.ToArray(), bookprices.Length, booksizes.Select(x => Convert.ToInt32(x)).ToArray(),
                booksizes.Length, is_buy, reverse, ref total_cost);

            // Fixed order of cost first and total_cost second, so sheet formulas that index this
            // result rely on it.
            return new double[] { cost, total_cost };

        }

        [ExcelFunction]
        public static double calc_ac_alpha(double s_0, double s_t, bool is_buy, double time_factor)
        {
            return briribex.analytics.AnalyticsInterop.ac_alpha(s_0, s_t, is_buy, time_factor);

        }

        [ExcelFunction]
        public static double calc_ac_sigma(double vol, double dt, double s_t, double time_factor)
        {
            return briribex.analytics.AnalyticsInterop.ac_sigma(vol, dt, s_t, time_factor);

        }

        /// <summary>
        /// generation is an int parameter, so Excel-DNA converts the sheet number before the call;
        /// all twelve arguments pass through in declared order.
        /// </summary>
        [ExcelFunction]
        public static double calc_ac_xt(double aggressivity, double vol, double dt, double T,
            double s0, double st, double x0, double cost, double adaptivity, int generation, bool is_buy,
            double time_factor)
        {
            return briribex.analytics.AnalyticsInterop.ac_xt(aggressivity, vol, dt, T,
                s0, st, x0, cost, adaptivity, generation, is_buy, time_factor);
        }

        [ExcelFunction]
        public static double calc_ac_xt_sigma_alpha(double lambda, double expmove_sigma, double dt, double T,
            double alpha, double x0, double cost, double adaptivity, int generation)
        {
            // Takes lambda, expmove_sigma and alpha directly, where calc_ac_xt takes vol, prices,
            // is_buy and time_factor; no is_buy or time_factor reaches this callee.
            return briribex.analytics.AnalyticsInterop.ac_xt_sigma_alpha(lambda, expmove_sigma, dt, T,
               alpha, x0, cost, adaptivity, generation);
        }

        /// <summary>
        /// The Bachelier price, delta, gamma and vega wrappers each come as a single-forward form
        /// and a spread form, which takes f1, f2, sigma1, sigma2 and rho; all of them forward their
        /// arguments unchanged.
        /// </summary>
        [ExcelFunction]
        public static double calc_bach_price(double fwd, double k, double r, double sigma, double biz_t, double cal_t, bool is_call)
        {
            return briribex.analytics.AnalyticsInterop.bach_price(fwd, k, r, sigma, biz_t, cal_t, is_call);

        }

        [ExcelFunction]
        public static double calc_bach_price_spread(double f1, double f2, double k, double r,
            double sigma1, double sigma2, double rho, double biz_t, double cal_t, bool is_call)
        {
            return briribex.analytics.AnalyticsInterop.bach_price_spread(f1, f2, k, r, sigma1, sigma2, rho, biz_t, cal_t,
                is_call);
        }

        [ExcelFunction]
        public static double calc_bach_straddle(double r,
            double sigma,
            double biz_t, double cal_t)
        {
            // Takes neither a forward nor a strike, only rate, sigma and the two time arguments.
            return briribex.analytics.AnalyticsInterop.bach_straddle(r, sigma, biz_t, cal_t);
        }

        [ExcelFunction]
        public static double calc_bach_delta(double fwd, double k, double r, double sigma, double biz_t, double cal_t,
            bool is_call)
        {
            return briribex.analytics.AnalyticsInterop.bach_delta(fwd, k, r, sigma, biz_t, cal_t, is_call);

        }

        [ExcelFunction]
        public static double calc_bach_delta_spread(double f1, double f2, double k, double r,
            double sigma1, double sigma2, double rho, double biz_t, double cal_t, bool is_call)
        {
            return briribex.analytics.AnalyticsInterop.bach_delta_spread(f1, f2, k, r, sigma1, sigma2, rho, biz_t, cal_t,
                is_call);
        }

        [ExcelFunction]
        public static double calc_bach_gamma(double fwd, double k, double r, double sigma, double biz_t, double cal_t,
            bool is_call)
        {
            return briribex.analytics.AnalyticsInterop.bach_gamma(fwd, k, r, sigma, biz_t, cal_t, is_call);

        }

        [ExcelFunction]
        public static double calc_bach_gamma_spread(double f1, double f2, double k, double r,
            double sigma1, double sigma2, double rho, double biz_t, double cal_t, bool is_call)
        {
            return briribex.analytics.AnalyticsInterop.bach_gamma_spread(f1, f2, k, r, sigma1, sigma2, rho, biz_t, cal_t,
                is_call);
        }

        [ExcelFunction]
        public static double calc_bach_vega(double fwd, double k, double r, double sigma, double biz_t, double cal_t,
            bool is_call)
        {
            return briribex.analytics.AnalyticsInterop.bach_vega(fwd, k, r, sigma, biz_t, cal_t, is_call);

        }

        [ExcelFunction]
        public static double calc_bach_vega_spread(double f1, double f2, double k, double r,
            double sigma1, double sigma2, double rho, double biz_t, double cal_t, bool is_call)
        {
            return briribex.analytics.AnalyticsInterop.bach_vega_spread(f1, f2, k, r, sigma1, sigma2, rho, biz_t, cal_t,
                is_call);
        }

        [ExcelFunction]
        public static double calc_bach_impvol(double fwd, double k, double r, double biz_t, double cal_t,
            bool is_call, double target)
        {
            // Unlike calc_bach_price, this takes no sigma and adds target as the last argument,
            // which is its position in the callee too.
            return briribex.analytics.AnalyticsInterop.bach_impvol(fwd, k, r, biz_t, cal_t, is_call, target);

        }

        // compute implied 't' (in years) from the sigma input. (Ref: eq 14, 16, Sect 6.2 of Darby Nelson)
        [ExcelFunction]
        public static double calc_bach_implied_t(double bachelier_sigma, double cost_per_share)
        {
            return briribex.analytics.AnalyticsInterop.bach_implied_t(bachelier_sigma, cost_per_share);
        }


        // compute implied 't' (in years) from the sigma inputs. (Ref: eq 14, 16, Sect 6.2 of Darby Nelson)
        [ExcelFunction]
        public static double calc_bach_implied_t_spread(double sigma1, double sigma2, double rho, double premium)
        {
            return briribex.analytics.AnalyticsInterop.bach_implied_t_spread(sigma1, sigma2, rho, premium);
        }


        // computed implied 't' (in years) from the options price + sigma input, using Jackel's algorithm.
        [ExcelFunction]
        public static double calc_bach_implied_t_jackel(double fwd, double k, double sigma, bool is_call, double premium)
        {
            return briribex.analytics.AnalyticsInterop.bach_implied_t_jackel(fwd, k, sigma, is_call, premium);
        }

        // implied sigma from straddle and duration
        [ExcelFunction]
        public static double calc_bach_sigma_from_straddle(double straddle, double duration_years)
        {
            return briribex.analytics.AnalyticsInterop.bach_sigma_from_straddle(straddle, duration_years);
        }

        // compute cost per share (in: dollars) using the Almgren 2000 equations
        [ExcelFunction]
        public static double calc_almgren_2000(double gamma_or_lambda, double sigma,
            double days_elapsed, double order_time_in_days, double x0, double cost_per_share,
            double days_per_year, double? x_t)
        {
            // An omitted x_t arrives as null through the nullable conversion registered in
            // AutoOpen and is sent on as -1, so an explicit -1 typed on the sheet gives the same
            // result as leaving the argument out.
            return briribex.analytics.AnalyticsInterop.almgren_2000(gamma_or_lambda, sigma,
                    days_elapsed, order_time_in_days, x0, cost_per_share,
                    days_per_year, x_t.GetValueOrDefault(-1));
        }

        [ExcelFunction]
        public static double calc_darby_2021_optimal_t(double drift, double expected_slippage,
            double cost_per_share, bool is_buy,
            double sigma1, double? sigma2, double? rho)
        {
            // Omitted sigma2 or rho become 0.0, so a call with only sigma1 sends sigma2 = 0 and
            // rho = 0, the same as cells holding zeros.
            return briribex.analytics.AnalyticsInterop.darby_2021_optimal_t(drift,
                expected_slippage, cost_per_share, is_buy,
                sigma1, sigma2 ?? 0.0, rho ?? 0.0);
        }

        [ExcelFunction]
        public static double calc_darby_2021_gamma_adjust(double gamma_factor,
            double optimal_order_time_in_days, double days_elapsed)
        {
            return briribex.analytics.AnalyticsInterop.darby_2021_gamma_adjust(gamma_factor, optimal_order_time_in_days,
                days_elapsed);
        }

        [ExcelFunction]
        public static double calc_darby_2021(double optimal_order_time_in_days, double gamma_factor,
            double days_elapsed, double x0, double x_t)
        {
            return briribex.analytics.AnalyticsInterop.darby_2021(optimal_order_time_in_days, gamma_factor, days_elapsed,
                x0, x_t);
        }

        [ExcelFunction]
        public static double calc_interpolate_vol_array(double[] x, double[] y, double x_val)
        {
            // Checked here because the callee gets one count, x.Length, for both arrays; the
            // exception message appears in the cell through the handler set in AutoOpen.
            if (x.Length != y.Length)
            {
                throw new ArgumentException("x and y must be of the same len");
            }

            return briribex.analytics.AnalyticsInterop.interpolate_vol_array(x, y, x_val, x.Length);
        }

        [ExcelFunction]
        public static double[] calc_filter_vol_array(double[] x, double[] y, double barrier)
        {
            if (x.Length != y.Length)
            {
                throw new ArgumentException("x and y must be of the same len");
            }

            // Sized to x.Length and handed to the callee to fill; the same array is returned, so
            // any slot the callee leaves untouched comes back as 0.0.
            double[] filtered = new double[x.Length];
            briribex.analytics.AnalyticsInterop.filter_vol_array(x, y, x.Length, filtered, barrier);
            return filtered;
        }


        // excel is stupid, and treats things like "textual numbers" as strings, preventing auto-conversion
        static double[] read_double_array(object[] data)
        {
            // One output slot per input cell, so the result keeps each value at its cell's
            // position; an empty input gives an empty result.
            double[] result = new double[data.Length];
            for( var i =0; i < data.Length; i++)
            {
                try
                {
                    // Error cells such as #N/A become NaN without any attempt at conversion.
                    if (data[i] is ExcelError)
                        result[i] = double.NaN;
                    else
                        result[i] = Convert.ToDouble(data[i]); // will throw if cannot convert to double
                }
                catch
                {
                    result[i] = double.NaN; // ignore it
                }


                
            }

            return result;
        }




        [ExcelFunction]
        public static double calc_merge_and_interpolate_normal_vols(object[] cal_t, object[] fwd,
            object[] atm_normal_vol_put, object[] atm_normal_vol_call, double spot_black_vol, double t_years, double? norm_fwd)
        {
            // Together, the three pairwise checks force all four arrays to one length, which is
            // then passed as the single count cal_t.Length.
            if (cal_t.Length != fwd.Length)
            {
                throw new ArgumentException("arrays must be of the same len");
            }

            if (fwd.Length != atm_normal_vol_put.Length)
            {
                throw new ArgumentException("arrays must be of the same len");
            }

            if (atm_normal_vol_put.Length != atm_normal_vol_call.Length)
            {
                throw new ArgumentException("arrays must be of the same len");
            }

            // Each range is converted with read_double_array, so unreadable cells reach the callee
            // as NaN rather than raising an error; an omitted norm_fwd is sent as 0.0.
            return briribex.analytics.AnalyticsInterop.merge_and_interpolate_normal_vols(read_double_array(cal_t),
                read_double_array(fwd), read_double_array(atm_normal_vol_put), read_double_array(atm_normal_vol_call),
                 spot_black_vol, t_years, cal_t.Length, norm_fwd ?? 0.0);

        }

        [ExcelFunction]
        public static double calc_day_vol_estimate(double settle, double high, double low, double open)
        {
            // The sheet argument order is settle, high, low, open, but the callee receives them as
            // open, high, low, settle.
            return briribex.analytics.AnalyticsInterop.day_vol_estimate(open, high, low, settle);
        }

        [ExcelFunction]
        public static double calc_unbiased_realized_var(double[] s)
        {
            // s.Length is sent as the sample count, so every cell of the range counts, including
            // those holding 0.
            return briribex.analytics.AnalyticsInterop.unbiased_realized_var(s, s.Length);
        }

        [ExcelFunction]
        public static double calc_unbiased_realized_var_log(double[] s)
        {
            return briribex.analytics.AnalyticsInterop.unbiased_realized_var_log(s, s.Length);
        }

        [ExcelFunction]
        public static double calc_zhou_realized_var(int k, double[] s)
        {
            // k is passed before the series and its length; Excel-DNA converts it to int before
            // the call.
            return briribex.analytics.AnalyticsInterop.zhou_realized_var(k, s, s.Length);
        }

        [ExcelFunction]
        public static double[] calc_incremental_mean_var_decay(double x, double alpha, double mean, double var)
        {
            // Two-slot buffer that the callee writes into; it is rearranged below before being
            // returned.
            double[] mean_var = new double[2];
            double m = briribex.analytics.AnalyticsInterop.incremental_mean_var_decay(x, alpha, mean, var, mean_var);
            // Moves the callee's slot-0 value to slot 1 and then puts the return value m in slot
            // 0, so the sheet gets {m, callee's mean_var[0]}; whatever the callee wrote to slot 1
            // is overwritten.
            mean_var[1] = mean_var[0];
            mean_var[0] = m;

            return mean_var;
        }

        /// <summary>
        /// The three Cont–de Larrard variants differ only in their parameters: the basic form adds
        /// beta, the balanced form takes only sizes and rho, and the diffusion form adds the lambda
        /// and nu pairs.
        /// </summary>
        [ExcelFunction]
        public static double calc_cont_larrard_prob_up(double bidsize, double asksize,
            double rho, double beta)
        {
            return briribex.analytics.AnalyticsInterop.cont_larrard_prob_up(bidsize, asksize, rho, beta);
        }

        [ExcelFunction]
        public static double calc_cont_larrard_balanced_prob_up(double bidsize, double asksize,
            double rho)
        {
            return briribex.analytics.AnalyticsInterop.cont_larrard_balanced_prob_up(
                bidsize, asksize, rho);
        }

        [ExcelFunction]
        public static double calc_cont_larrard_diffusion_prob_up(double bidsize, double asksize,
            double rho, double lambda_bid, double lambda_ask,
            double nu_bid, double nu_ask)
        {
            return briribex.analytics.AnalyticsInterop.cont_larrard_diffusion_prob_up(
                bidsize, asksize, rho, lambda_bid, lambda_ask,
                nu_bid, nu_ask);
        }

        [ExcelFunction]
        public static double calc_darby_prob_up(double bidsize, double asksize,
            double rho, double lambda_bid, double lambda_ask,
            double nu_bid, double nu_ask)
        {
            return briribex.analytics.AnalyticsInterop.darby_prob_up(
                bidsize, asksize, rho, lambda_bid, lambda_ask,
                nu_bid, nu_ask);
        }

        [ExcelFunction]
        public static double calc_darby_diffusion_prob_midpoint_change_t(double bidsize, double asksize,
            double rho, double lambda_bid, double lambda_ask,
            double nu_bid, double nu_ask, double t, int order)
        {
            // order is an int, like L below, so Excel-DNA converts the sheet value before the
            // call; t comes just before it, as in the callee.
            return briribex.analytics.AnalyticsInterop.darby_diffusion_prob_midpoint_change_t(
                   bidsize, asksize, rho, lambda_bid, lambda_ask,
                   nu_bid, nu_ask, t, order
                );
        }

        [ExcelFunction]
        public static double calc_cont_spde_theta(double sigma_price, double sigma_bid,
             double sigma_ask, double rho)
        {
            return briribex.analytics.AnalyticsInterop.cont_spde_theta(
                            sigma_price, sigma_bid, sigma_ask, rho);
        }

        [ExcelFunction]
        public static double calc_cont_spde_prob_turn(double theta, double delta_t,
            /* price, bid, ask vol */
            double price_sigma, double v_bid, double v_ask,
            double V_bar_bid, double V_bar_ask, double bidsize, double asksize, double tick,
            bool up, int L)
        {
            // The twelve arguments pass through in declared order, with the boolean up and the int
            // L last.
            return briribex.analytics.AnalyticsInterop.cont_spde_prob_turn(
                                   theta, delta_t, price_sigma, v_bid, v_ask,
                                   V_bar_bid, V_bar_ask, bidsize, asksize, tick,
                                   up, L);
        }

        [ExcelFunction]
        public static double calc_rv_predict(double s_t, double rv)
        {
            return briribex.analytics.AnalyticsInterop.rv_predict(s_t, rv);
        }

        [ExcelFunction]
        public static double calc_rv_update(double s_t, double rv, double rv_observed,
            double w)
        {
            // w is the last argument, after the observed value, matching the callee's order.
            return briribex.analytics.AnalyticsInterop.rv_update(s_t, rv, rv_observed, w);
        }


    }

    /// <summary>
    /// Echo functions for checking from a sheet that registration works; they call no analytics.
    /// </summary>
    public class TestMethod
    {
        [ExcelFunction]
        public static string excel_test_string(string x)
        {
            // A null x concatenates as an empty string, giving "Hello ".
            return "Hello " + x;
        }

        [ExcelFunction]
        public static object excel_test_int(int x)
        {
            // x is boxed and returned unchanged, so the sheet shows the int Excel-DNA produced
            // from the argument.
            return x;
        }

        [ExcelFunction]
        public static object excel_test_long(long x)
        {
            // Same echo for long, showing what value the long conversion produced.
            return x;
        }

    }
}
