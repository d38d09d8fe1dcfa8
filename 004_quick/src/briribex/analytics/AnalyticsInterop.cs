/*
 * Declares managed entry points for routines in the native libspark library and has no managed
 * logic of its own. Each call marshals its arguments and crosses into native code, so a missing
 * library or export shows up as an exception at the first call, not at startup. Array arguments
 * travel as pointers, with their lengths passed separately, and [Out] arrays are copied back after
 * the call. Most functions take everything they need in each call. The transition-matrix group
 * instead shares one native object through an IntPtr handle, which the caller creates first, then
 * updates or reads, and finally deletes.
 */
using System;
using static System.Math;

using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;

using System.Runtime.InteropServices;

namespace briribex.analytics
{
    public static class AnalyticsInterop
    {
        /// <summary>
        /// Both arrays reach native code as pointers to their first elements, so price_len and
        /// size_len must not exceed the real array lengths, because the native side has no other
        /// way to learn them. residual is passed by reference, so the native routine can write a
        /// second result into the caller's variable alongside the returned cost. The bool arguments
        /// use default P/Invoke marshalling as a 4-byte integer, so the native signature has to
        /// match that.
        /// </summary>
        [DllImport("libspark")]
        public static extern double liquidity_cost(double qty, double arrival_price, double[] bookprices, int price_len, int[] booksizes, int size_len, bool is_buy, bool reverse, ref double residual);

        /* ----------------------------------- begin avellaneda & chakraborty --------------------------------- */
        [DllImport("libspark")]
        public static extern double ac_alpha(double s_0, double s_t, bool is_buy, double time_factor);

        [DllImport("libspark")]
        public static extern double ac_sigma(double vol, double dt, double s_t, double time_factor);

        /// <summary>
        /// No parameter names cross the boundary and all twelve arguments are positional. Swapping
        /// two of the doubles still compiles but sends each value to the wrong native parameter.
        /// </summary>
        [DllImport("libspark")]
        public static extern double ac_xt(double aggressivity, double vol, double dt, double T, double s_0, double s_t,
            double x0, double cost, double adaptivity, int generation, bool is_buy, double time_factor);

        [DllImport("libspark")]
        public static extern double ac_xt_sigma_alpha(double lambda, double expmove_sigma, double dt, double T, double alpha, double x0, double cost, double adaptivity, int generation);
        /* ----------------------------------- end avellaneda & chakraborty ----------------------------------- */

        /* ------------------------------------- begin bachelier norm models ---------------------------------- */
        [DllImport("libspark")]
        public static extern double bach_price(double fwd, double k, double r, double sigma, double biz_t, double cal_t, bool is_call);

        [DllImport("libspark")]
        public static extern double bach_price_spread(double f1, double f2, double k, double r, double sigma1, double sigma2, double rho, double biz_t, double cal_t, bool is_call);

        [DllImport("libspark")]
        public static extern double bach_straddle(double r, double sigma, double biz_t, double cal_t);

        [DllImport("libspark")]
        public static extern double bach_delta(double fwd, double k, double r, double sigma, double biz_t, double cal_t, bool is_call);

        [DllImport("libspark")]
        public static extern double bach_delta_spread(double f1, double f2, double k, double r, double sigma1, double sigma2, double rho, double biz_t, double cal_t, bool is_call);

        [DllImport("libspark")]
        public static extern double bach_gamma(double fwd, double k, double r, double sigma, double biz_t, double cal_t, bool is_call);

        [DllImport("libspark")]
        public static extern double bach_gamma_spread(double f1, double f2, double k, double r, double sigma1, double sigma2, double rho, double biz_t, double cal_t, bool is_call);

        [DllImport("libspark")]
        public static extern double bach_vega(double fwd, double k, double r, double sigma, double biz_t, double cal_t, bool is_call);

        [DllImport("libspark")]
        public static extern double bach_vega_spread(double f1, double f2, double k, double r, double sigma1, double sigma2, double rho, double biz_t, double cal_t, bool is_call);

        /// <summary>
        /// Unlike the managed Bachelier.bach_impvol, this entry point takes no starting guess, so
        /// the two are not interchangeable at a call site even though they share a name.
        /// </summary>
        [DllImport("libspark")]
        public static extern double bach_impvol(double fwd, double k, double r, double biz_t, double cal_t, bool is_call, double target);

        [DllImport("libspark")]
        public static extern double bach_implied_t(double bachelier_sigma, double cost_per_share);

        [DllImport("libspark")]
        public static extern double bach_implied_t_spread(double sigma1, double sigma2, double rhow, double premium);

        [DllImport("libspark")]
        public static extern double bach_implied_t_jackel(double fwd, double k, double sigma, bool is_call, double target);

        [DllImport("libspark")]
        public static extern double bach_sigma_from_straddle(double straddle, double duration_years);

        /* -------------------------------------- end bachelier norm models ----------------------------------- */

        /* ------------------------------- begin darby-nelken & Almgren et al ----currently dir31----------- */

        [DllImport("libspark")]
        public static extern double almgren_2000(double gamma_or_lambda, double sigma, double days_elapsed, double order_time_in_days, double x0, double cost_per_share, double days_per_year, double x_t = -1);

        /// <summary>
        /// The C# compiler fills in optional parameters on an extern method at each call site.
        /// Omitting sigma2 and rho therefore sends 0.0 for both, and the native side cannot tell an
        /// omitted value from an explicit zero.
        /// </summary>
        [DllImport("libspark")]
        public static extern double darby_2021_optimal_t(double drift, double expected_slippage, double cost_per_share, bool is_buy, double sigma1, double sigma2 = 0.0, double rho = 0.0);

        [DllImport("libspark")]
        public static extern double darby_2021_gamma_adjust(double gamma_factor, double optimal_order_time_in_days, double days_elapsed);

        [DllImport("libspark")]
        public static extern double darby_2021(double optimal_order_time_in_days, double gamma_factor, double days_elapsed, double x0, double x_t);

        /* --------------------------------- end darby-nelken & Almgren et al ----currently dir31----------- */


        /* --------------------------------- begin jackel implied vol utilities  -------------------------- */
        // the table for atm-normal variance grid for a specified interval on the grid
        [DllImport("libspark")]
        public static extern double interpolate_vol_array(
            double[] x,
            double[] y,
            double x_val,
            int npts);

        // given a 2d array of values x against y, and two pairs of (x, y1) and (x, y2) for 1d arrays x, y1, y2,
        // combine these together into a monotonic.
        [DllImport("libspark")]
        public static extern int filter_vol_array(
            double[] x,
            double[] y,
            int npts,
            [Out] double[] out_y,
            double barrier=2.5);

        /// <summary>
        /// All four arrays are read up to npts entries, so each must hold at least npts values. The
        /// marshaller passes no lengths of its own.
        /// </summary>
        [DllImport("libspark")]
        public static extern double merge_and_interpolate_normal_vols(
            double[] cal_t,
            double[] fwd,
            double[] atm_normal_vol_put,
            double[] atm_normal_vol_call,
            double spot_black_vol,
            double t_years,
            int npts,
            double norm_fwd = 0.0);
        /* --------------------------------- end jackel implied vol utilities  -------------------------- */


        /* --------------------------------- begin vol estimators ------------------------------ */
        [DllImport("libspark")]
        public static extern double day_vol_estimate(double open, double high, double low, double settle);

        /// <summary>
        /// Only n tells the native routine how many values of s to read, so n must not exceed
        /// s.Length.
        /// </summary>
        [DllImport("libspark")]
        public static extern double unbiased_realized_var(double[] s, int n);

        [DllImport("libspark")]
        public static extern double unbiased_realized_var_log(double[] s, int n);

        [DllImport("libspark")]
        public static extern double zhou_realized_var(int k, double[] s, int n);

        /// <summary>
        /// new_var is an [Out] array, so whatever the native routine writes into it is copied back
        /// into the caller's array once the call returns. Left at its default of null, it is sent
        /// as a null pointer. var defaults to 0.0, which the compiler fills in at the call site.
        /// </summary>
        [DllImport("libspark")]
        public static extern double incremental_mean_var_decay(
            double x,
            double alpha,
            double mean,
            double var = 0.0,
            [Out] double[] new_var = null);

        /* --------------------------------- end vol estimators ---------------------------------- */

        /* --------------------------------- begin probability calc -------------------------------*/
        [DllImport("libspark")]
        public static extern double cont_larrard_prob_up(
            double bidsize,
            double asksize,
            double rho,
            double beta);

        [DllImport("libspark")]
        public static extern double cont_larrard_balanced_prob_up(double bidsize, double asksize, double rho);

        [DllImport("libspark")]
        public static extern double cont_larrard_diffusion_prob_up(
            double bidsize,
            double asksize,
            double rho,
            double lambda_bid,
            double lambda_ask,
            double nu_bid,
            double nu_ask);

        [DllImport("libspark")]
        public static extern double darby_prob_up(
            double bidsize,
            double asksize,
            double rho,
            double lambda_bid,
            double lambda_ask,
            double nu_bid,
            double nu_ask);

        [DllImport("libspark")]
        public static extern double darby_diffusion_prob_midpoint_change_t(
            double bidsize,
            double asksize,
            double rho,
            double lambda_bid,
            double lambda_ask,
            double nu_bid,
            double nu_ask,
            double t,
            int order);

        [DllImport("libspark")]
        public static extern double cont_spde_theta(double sigma_price, double sigma_bid, double sigma_ask, double rho);

        /// <summary>
        /// up is the only bool and L the only int among twelve arguments. The rest are positional
        /// doubles whose order must match the native signature exactly.
        /// </summary>
        [DllImport("libspark")]
        public static extern double cont_spde_prob_turn(
            double theta,
            double delta_t,
            double price_sigma,
            double v_bid,
            double v_ask,
            double V_bar_bid,
            double V_bar_ask,
            double bidsize,
            double asksize,
            double tick,
            bool up,
            int L);

        [DllImport("libspark")]
        public static extern double rv_predict(double s_t, double rv);

        [DllImport("libspark")]
        public static extern double rv_update(double s_t, double rv, double rv_observed, double w);

        /// <summary>
        /// Returns an opaque native handle. The garbage collector does not track memory behind an
        /// IntPtr, so each handle has to reach delete_transition_matrix exactly once, and no other
        /// matrix call should use it afterwards.
        /// </summary>
        [DllImport("libspark")]
        public static extern IntPtr create_transition_matrix(uint calc_window_size);

        /// <summary>
        /// Takes the handle from create_transition_matrix. After this call the IntPtr still holds
        /// the same value, so it is up to the caller not to pass it anywhere again.
        /// </summary>
        [DllImport("libspark")]
        public static extern void delete_transition_matrix(IntPtr int_ptr);

        /// <summary>
        /// Best bid and best ask each cross the boundary as an integer mantissa with a separate
        /// exponent rather than as a binary floating-point value. now is an unsigned 64-bit value
        /// whose unit the managed side does not fix.
        /// </summary>
        [DllImport("libspark")]
        public static extern void update_matrix_levels(IntPtr int_ptr, long best_bid_mantissa, int best_bid_exponent, long best_ask_mantissa, int best_ask_exponent, ulong now);

        /// <summary>
        /// Takes the same arguments as update_matrix_levels. The only difference visible here is
        /// the double it returns.
        /// </summary>
        [DllImport("libspark")]
        public static extern double update_matrix_levels_with_test(IntPtr int_ptr, long best_bid_mantissa, int best_bid_exponent, long best_ask_mantissa, int best_ask_exponent, ulong now);

        /// <summary>
        /// row and col are uint, so a negative int index needs an explicit cast and wraps to a
        /// large value if forced.
        /// </summary>
        [DllImport("libspark")]
        public static extern double get_ask_matrix_item(IntPtr int_ptr, uint row, uint col);

        [DllImport("libspark")]
        public static extern double get_bid_matrix_item(IntPtr int_ptr, uint row, uint col);
        /* -------------------------------- end probability calc ---------------------------------*/
    }
}
