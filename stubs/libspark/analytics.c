/* Stand-in for libspark's analytics exports, which are not part of the project.
   The 46 entry points declared in 004_quick/src/briribex/analytics/AnalyticsInterop.cs (cdecl; a C# bool
   arrives as a 4-byte int), written from their callers (001 AnalyticsWrappers, 004 briribex.ml.cs,
   002 MeanReversionTests/VolatilityTests). Bachelier follows 004 quick/analytics/Bachelier.cs. */
#include <float.h>
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define ONE_OVER_ROOT_2PI 0.39894228040143267794

/* ---------------------------------------- normal helpers ---------------------------------------- */
/* npdf/ncdf are Bachelier.normal (the Abramowitz-Stegun 26.2.17 polynomial), so prices match the C#. */
static double npdf(double x) { return ONE_OVER_ROOT_2PI * exp(-x * x / 2); }
static double ncdf(double x)
{
    double z = 1.0 / (1.0 + 0.2316419 * fabs(x));
    double y = 1.0 - npdf(x) * (0.31938153 * z - 0.356563782 * z * z + 1.781477937 * pow(z, 3)
                                - 1.821255978 * pow(z, 4) + 1.330274429 * pow(z, 5));
    return x > 0.0 ? y : 1 - y;
}
static double Phi(double x) { return 0.5 * erfc(-x / M_SQRT2); } /* exact cdf for the queue models */
static double sq(double x) { return x * x; }
static double spread_sigma(double s1, double s2, double rho) { return sqrt(fmax(0.0, s1 * s1 + s2 * s2 - 2 * rho * s1 * s2)); }

/* ---------------------------------------- Bachelier ---------------------------------------------- */
double bach_price(double fwd, double k, double r, double sigma, double biz_t, double cal_t, int is_call)
{
    double dt_std = sigma * sqrt(biz_t), z = (fwd - k) / dt_std, df = exp(-r * cal_t);
    return is_call ? df * ((fwd - k) * ncdf(z) + dt_std * npdf(z)) : df * ((k - fwd) * ncdf(-z) + dt_std * npdf(z));
}
double bach_delta(double fwd, double k, double r, double sigma, double biz_t, double cal_t, int is_call)
{
    double n = ncdf((fwd - k) / (sigma * sqrt(biz_t))), df = exp(-r * cal_t);
    return is_call ? df * n : df * (n - 1.0);
}
double bach_gamma(double fwd, double k, double r, double sigma, double biz_t, double cal_t, int is_call)
{
    double dt_std = sigma * sqrt(biz_t);
    return exp(-r * cal_t) * npdf((fwd - k) / dt_std) / dt_std;
}
double bach_vega(double fwd, double k, double r, double sigma, double biz_t, double cal_t, int is_call)
{
    return exp(-r * cal_t) * sqrt(biz_t) * npdf((fwd - k) / (sigma * sqrt(biz_t)));
}
double bach_straddle(double r, double sigma, double biz_t, double cal_t)
{
    return 2.0 * exp(-r * cal_t) * sigma * sqrt(biz_t) * ONE_OVER_ROOT_2PI;
}
double bach_sigma_from_straddle(double straddle, double duration_years)
{
    return straddle / (2.0 * ONE_OVER_ROOT_2PI * sqrt(duration_years));
}

/* Spread f1 - f2 of two normal forwards: one normal forward with sigma^2 = s1^2 + s2^2 - 2 rho s1 s2.
   Delta and gamma are taken in f1 (in f2 they are -delta and gamma), vega in the spread sigma. */
#define SPREAD(name) double name##_spread(double f1, double f2, double k, double r, double sigma1, double sigma2, \
    double rho, double biz_t, double cal_t, int is_call) \
    { return name(f1 - f2, k, r, spread_sigma(sigma1, sigma2, rho), biz_t, cal_t, is_call); }
SPREAD(bach_price) SPREAD(bach_delta) SPREAD(bach_gamma) SPREAD(bach_vega)

/* Jaeckel's normal implied vol, as Bachelier.bach_impvol_jackel. */
static double phi_squiggle(double x) { return ncdf(x) + npdf(x) / x; }
static double inv_phi(double fwd, double k, int is_call, double target)
{
    double a0 = is_call ? fmax(0, fwd - k) : fmax(0, k - fwd), b0 = fabs(k - fwd), f0;
    double pss = -fmax(target - a0, DBL_TRUE_MIN * b0) / b0;
    if (pss < phi_squiggle(-2.25)) {
        double z = 1.0 / (pss - 0.5), z2 = z * z;
        double a = 0.032114372355 - z2 * (0.016969777977 - z2 * (0.00262073324610 - 9.6066952861E-05 * z2));
        double b = 1.0 - z2 * (0.6635646938 - z2 * (0.1452871219600 - 0.010472855461 * z2));
        f0 = z * (ONE_OVER_ROOT_2PI + a / b * z2);
    } else {
        double t = sqrt(-log(-pss));
        f0 = (9.4883409779 - t * (9.6320903635 - t * (0.585569973230 + 2.1464093351 * t)))
             / (1.0 - t * (0.651748208670 + t * (1.512024782800 + 6.6437847132E-05 * t)));
    }
    double f2 = f0 * f0, e = (phi_squiggle(f0) - pss) / npdf(f0);
    double u = 3.0 * e * f2 * (2.0 - e * f0 * (2.0 + f2));
    double d = 6.0 + e * f0 * (-12.0 + f0 * (6.0 * e + f0 * (-6.0 + e * f0 * (3.0 + f2))));
    return f0 + u / d;
}
/* total normal deviation sigma*sqrt(t) of an undiscounted premium */
static double total_std(double fwd, double k, int is_call, double premium)
{
    if (fabs(fwd - k) < DBL_TRUE_MIN) return premium / ONE_OVER_ROOT_2PI;
    return fabs(k - fwd) / fabs(inv_phi(fwd, k, is_call, premium));
}
double bach_impvol(double fwd, double k, double r, double biz_t, double cal_t, int is_call, double target)
{
    return total_std(fwd, k, is_call, target / exp(-r * cal_t)) / sqrt(biz_t);
}
double bach_implied_t_jackel(double fwd, double k, double sigma, int is_call, double target)
{
    return sq(total_std(fwd, k, is_call, target) / sigma);
}
/* t (years) at which an at-the-money option is worth the cost: cost = sigma sqrt(t) / sqrt(2 pi) */
double bach_implied_t(double bachelier_sigma, double cost_per_share)
{
    return sq(cost_per_share / (bachelier_sigma * ONE_OVER_ROOT_2PI));
}
double bach_implied_t_spread(double sigma1, double sigma2, double rhow, double premium)
{
    return bach_implied_t(spread_sigma(sigma1, sigma2, rhow), premium);
}

/* ---------------------------------------- execution cost and trajectories ----------------------- */
/* Fills qty level by level (best first, or from the end of the arrays when reverse) and returns the
   slippage against the arrival price, sum of fill * (price - arrival) for a buy (arrival - price for a
   sell). residual receives the quantity the book could not fill. */
double liquidity_cost(double qty, double arrival_price, double *bookprices, int price_len, int *booksizes,
                      int size_len, int is_buy, int reverse, double *residual)
{
    int n = price_len < size_len ? price_len : size_len;
    double left = qty, cost = 0.0;
    for (int j = 0; j < n && left > 0; j++) {
        int i = reverse ? n - 1 - j : j;
        double take = fmin(left, (double)booksizes[i]);
        if (take <= 0) continue;
        cost += take * (is_buy ? bookprices[i] - arrival_price : arrival_price - bookprices[i]);
        left -= take;
    }
    if (residual) *residual = left;
    return cost;
}

/* Almgren-Chriss (2000) with drift. time_factor is the length (in trajectory time units) of the period
   over which vol is quoted and s_0 moved to s_t. alpha is the drift in price per unit time, signed so
   that a positive alpha favours holding (rising prices favour a seller). */
double ac_alpha(double s_0, double s_t, int is_buy, double time_factor)
{
    return (is_buy ? -1.0 : 1.0) * (s_t - s_0) / time_factor;
}
/* expected price move over one step dt */
double ac_sigma(double vol, double dt, double s_t, double time_factor)
{
    return vol * s_t * sqrt(dt / time_factor);
}
/* Holdings left after `generation` steps of dt: x(t) = x0 sinh(k(T-t))/sinh(kT) + xbar (1 - (sinh(k(T-t)) +
   sinh(kt))/sinh(kT)), k = sqrt(lambda sigma^2/eta), xbar = adaptivity * alpha / (2 lambda sigma^2), eta = cost. */
double ac_xt_sigma_alpha(double lambda, double expmove_sigma, double dt, double T, double alpha, double x0,
                         double cost, double adaptivity, int generation)
{
    double t = generation * dt, var = sq(expmove_sigma) / dt, k = sqrt(lambda * var / cost);
    if (t >= T) return 0.0;
    if (!(k * T > 1e-9)) return x0 * (1.0 - t / T);
    double s = sinh(k * T), xbar = adaptivity * alpha / (2.0 * lambda * var);
    return x0 * sinh(k * (T - t)) / s + xbar * (1.0 - (sinh(k * (T - t)) + sinh(k * t)) / s);
}
double ac_xt(double aggressivity, double vol, double dt, double T, double s_0, double s_t, double x0, double cost,
             double adaptivity, int generation, int is_buy, double time_factor)
{
    return ac_xt_sigma_alpha(aggressivity, ac_sigma(vol, dt, s_t, time_factor), dt, T,
                             ac_alpha(s_0, s_t, is_buy, time_factor), x0, cost, adaptivity, generation);
}

/* Expected temporary-impact cost per share of the Almgren-Chriss optimal schedule from days_elapsed to
   order_time_in_days, holding x_t (or the optimal x(t) when x_t < 0). sigma is annual (price units),
   the impact eta is set so that a uniform schedule of x0 costs cost_per_share per share. */
double almgren_2000(double gamma_or_lambda, double sigma, double days_elapsed, double order_time_in_days, double x0,
                    double cost_per_share, double days_per_year, double x_t)
{
    double T = order_time_in_days, tau = T - days_elapsed, eta = cost_per_share * T / x0;
    double k = sqrt(gamma_or_lambda * sq(sigma) / days_per_year / eta);
    if (tau <= 0) return 0.0;
    if (x_t < 0) x_t = k * T > 1e-9 ? x0 * sinh(k * tau) / sinh(k * T) : x0 * tau / T;
    if (!(k * tau > 1e-9)) return eta * x_t / tau;
    /* eta * integral of xdot^2 over the rest, divided by x_t */
    return eta * x_t * sq(k / sinh(k * tau)) * (tau / 2 + sinh(2 * k * tau) / (4 * k));
}

/* Darby-Nelken: the horizon T (days) at which the Bachelier at-the-money value of the move, sigma sqrt(T)
   / sqrt(2 pi), plus the adverse drift * T uses up the saving cost_per_share - expected_slippage. */
double darby_2021_optimal_t(double drift, double expected_slippage, double cost_per_share, int is_buy,
                            double sigma1, double sigma2, double rho)
{
    double a = spread_sigma(sigma1, sigma2, rho) * ONE_OVER_ROOT_2PI, d = is_buy ? drift : -drift;
    double c = cost_per_share - expected_slippage, disc = a * a + 4 * d * c;
    if (c <= 0) return 0.0;
    if (disc < 0) return INFINITY; /* favourable drift: waiting always pays */
    return sq(2 * c / (a + sqrt(disc)));
}
/* the schedule exponent grows as the order runs out of time: gamma * T / (T - t) */
double darby_2021_gamma_adjust(double gamma_factor, double optimal_order_time_in_days, double days_elapsed)
{
    double left = optimal_order_time_in_days - days_elapsed;
    return left > 0 ? gamma_factor * optimal_order_time_in_days / left : INFINITY;
}
/* quantity to trade now: x_t less the schedule x0 (1 - t/T)^gamma */
double darby_2021(double optimal_order_time_in_days, double gamma_factor, double days_elapsed, double x0, double x_t)
{
    double f = 1.0 - days_elapsed / optimal_order_time_in_days;
    return x_t - (f > 0 ? x0 * pow(f, gamma_factor) : 0.0);
}

/* ---------------------------------------- vol arrays -------------------------------------------- */
/* as the obsolete C# VegaFactor.interpolate_vol */
static double interpolate_vol(double t1, double vol1, double t2, double vol2, double t)
{
    if (t1 == t2 || t1 > t) return vol1;
    if (t2 < t) return vol2;
    double x = (t2 - t) / (t2 - t1);
    return (-vol1 + (vol1 - vol2) * exp(x) + M_E * vol2) / (M_E - 1.0);
}
double interpolate_vol_array(double *x, double *y, double x_val, int npts)
{
    if (!x || !y || npts <= 0) return NAN;
    if (npts == 1) return y[0];
    if (npts < 3) return y[0] + (y[1] - y[0]) * (x_val - x[0]) / (x[1] - x[0]);
    int i = 0, j = npts - 1;
    while (j - i > 1) {
        int k = (j + i) >> 1;
        if (x[k] > x_val) j = k; else i = k;
    }
    return interpolate_vol(x[i], y[i], x[j], y[j], x_val);
}

/* value at x[i] on the line through the nearest kept points on either side (both on one side at an end) */
static double kept_ref(double *x, double *y, char *bad, int n, int i)
{
    int a = i - 1, b = i + 1;
    while (a >= 0 && bad[a]) a--;
    while (b < n && bad[b]) b++;
    if (a < 0 && b < n) for (a = b + 1; a < n && bad[a]; a++);
    else if (b >= n && a >= 0) for (b = a - 1; b >= 0 && bad[b]; b--);
    if (a < 0 || a >= n || b < 0 || b >= n) return a >= 0 && a < n ? y[a] : b >= 0 && b < n ? y[b] : NAN;
    return x[b] == x[a] ? y[a] : y[a] + (y[b] - y[a]) * (x[i] - x[a]) / (x[b] - x[a]);
}
/* Drops, one at a time, the point that lies most standard deviations off the line through its kept
   neighbours (deviation taken over the other points' residuals with that point left out) while that is
   more than `barrier`, and the points that are not positive numbers; refills them from the kept
   neighbours, then raises vols so that total variance y^2 x never decreases along x. Returns the number
   of points changed. */
int filter_vol_array(double *x, double *y, int npts, double *out_y, double barrier)
{
    char *bad = calloc(npts > 0 ? npts : 1, 1);
    int changed = 0;
    for (int i = 0; i < npts; i++) bad[i] = !(y[i] > 0) || !isfinite(y[i]);
    for (;;) {
        int best = -1;
        double bz = barrier;
        for (int c = 0; c < npts; c++) {
            if (bad[c]) continue;
            bad[c] = 1;
            double r = fabs(y[c] - kept_ref(x, y, bad, npts, c)), ss = 0;
            int m = 0;
            for (int i = 0; i < npts; i++)
                if (!bad[i]) ss += sq(y[i] - kept_ref(x, y, bad, npts, i)), m++;
            bad[c] = 0;
            if (m < 3 || !(r > 1e-12 * y[c])) continue;
            double z = ss > 0 ? r / sqrt(ss / m) : INFINITY;
            if (z > bz) bz = z, best = c;
        }
        if (best < 0) break;
        bad[best] = 1;
    }
    for (int i = 0; i < npts; i++) {
        out_y[i] = bad[i] ? kept_ref(x, y, bad, npts, i) : y[i];
        changed += bad[i];
    }
    for (int i = 1; i < npts; i++)
        if (x[i] > 0 && sq(out_y[i]) * x[i] < sq(out_y[i - 1]) * x[i - 1]) {
            out_y[i] = sqrt(sq(out_y[i - 1]) * x[i - 1] / x[i]);
            changed += !bad[i]; bad[i] = 1;
        }
    free(bad);
    return changed;
}

/* One ATM normal vol per expiry (mean of put and call, either alone when the other is missing), rescaled
   to norm_fwd when given (normal vol scales with the forward), anchored at t = 0 by the spot black vol
   times the forward, then interpolated at t_years. */
double merge_and_interpolate_normal_vols(double *cal_t, double *fwd, double *atm_normal_vol_put,
                                         double *atm_normal_vol_call, double spot_black_vol, double t_years,
                                         int npts, double norm_fwd)
{
    double *x = malloc((npts + 1) * sizeof(double)), *y = malloc((npts + 1) * sizeof(double)), v;
    int n = 0;
    for (int i = 0; i < npts; i++) {
        double p = atm_normal_vol_put[i], c = atm_normal_vol_call[i];
        int hp = isfinite(p) && p > 0, hc = isfinite(c) && c > 0;
        if (!isfinite(cal_t[i]) || !(hp || hc)) continue;
        v = hp && hc ? (p + c) / 2 : hp ? p : c;
        if (norm_fwd > 0 && isfinite(fwd[i]) && fwd[i] > 0) v *= norm_fwd / fwd[i];
        if (n == 0 && spot_black_vol > 0 && cal_t[i] > 0) {
            double f = norm_fwd > 0 ? norm_fwd : isfinite(fwd[i]) ? fwd[i] : NAN;
            if (isfinite(f)) { x[n] = 0.0; y[n++] = spot_black_vol * f; }
        }
        x[n] = cal_t[i]; y[n++] = v;
    }
    v = interpolate_vol_array(x, y, t_years, n);
    free(x); free(y);
    return v;
}

/* ---------------------------------------- vol estimators ---------------------------------------- */
/* Garman-Klass daily vol: 0.5 ln(H/L)^2 - (2 ln 2 - 1) ln(C/O)^2 */
double day_vol_estimate(double open, double high, double low, double settle)
{
    return sqrt(fmax(0.0, 0.5 * sq(log(high / low)) - (2 * M_LN2 - 1) * sq(log(settle / open))));
}
/* total variance of the increments over the window: demeaned, Bessel-corrected */
static double realized_var(double *s, int n, int use_log)
{
    int m = n - 1;
    if (m < 2) return NAN;
    double sum = 0, ss = 0;
    for (int i = 1; i < n; i++) { double d = use_log ? log(s[i] / s[i - 1]) : s[i] - s[i - 1]; sum += d; ss += d * d; }
    return (ss - sum * sum / m) * m / (m - 1);
}
double unbiased_realized_var(double *s, int n) { return realized_var(s, n, 0); }
double unbiased_realized_var_log(double *s, int n) { return realized_var(s, n, 1); }
/* Zhou (1996) on overlapping k-step returns r_i = s_i - s_{i-k}: (sum r_i^2 + 2 sum r_i r_{i-k}) / k */
double zhou_realized_var(int k, double *s, int n)
{
    if (k < 1 || n <= k) return NAN;
    double v = 0;
    for (int i = k; i < n; i++) {
        double r = s[i] - s[i - k];
        v += r * r + (i >= 2 * k ? 2 * r * (s[i - k] - s[i - 2 * k]) : 0);
    }
    return v / k;
}
/* exponentially weighted mean and variance (Finch 2009) */
double incremental_mean_var_decay(double x, double alpha, double mean, double var, double *new_var)
{
    double d = x - mean;
    if (new_var) new_var[0] = (1 - alpha) * (var + alpha * d * d);
    return mean + alpha * d;
}

/* ---------------------------------------- queue models ------------------------------------------ */
/* Cont-de Larrard: queues as Brownian motions with correlation rho (unit variance in the units of x, y).
   In coordinates where they are independent the quadrant is a wedge of angle acos(-rho); the ask (y)
   empties first, and the price ticks up, with probability 1 - theta0/angle. */
static void wedge(double x, double y, double rho, double *r0, double *th0, double *alpha)
{
    double b1 = (x - rho * y) / sqrt(1 - rho * rho);
    *alpha = acos(-rho); *r0 = hypot(b1, y); *th0 = atan2(y, b1);
}
static double wedge_prob_up(double x, double y, double rho)
{
    double r0, th0, alpha;
    wedge(x, y, rho, &r0, &th0, &alpha);
    return 1 - th0 / alpha;
}
double cont_larrard_balanced_prob_up(double bidsize, double asksize, double rho) { return wedge_prob_up(bidsize, asksize, rho); }
/* beta: hidden depth behind both quotes (Avellaneda-Reed-Stoikov) */
double cont_larrard_prob_up(double bidsize, double asksize, double rho, double beta)
{
    return wedge_prob_up(bidsize + beta, asksize + beta, rho);
}
/* limit orders arrive at rate lambda and leave (market orders, cancels) at nu: a queue's variance rate
   is lambda + nu and its drift toward zero nu - lambda */
double cont_larrard_diffusion_prob_up(double bidsize, double asksize, double rho, double lambda_bid,
                                      double lambda_ask, double nu_bid, double nu_ask)
{
    return wedge_prob_up(bidsize / sqrt(lambda_bid + nu_bid), asksize / sqrt(lambda_ask + nu_ask), rho);
}

/* first passage of distance q by a Brownian motion with drift d toward the level and vol s: cdf, density */
static double fp_cdf(double q, double d, double s, double t)
{
    if (q <= 0) return 1.0;
    if (t <= 0) return 0.0;
    double st = s * sqrt(t), b = Phi(-(d * t + q) / st);
    return Phi((d * t - q) / st) + (b > 0 ? exp(2 * d * q / (s * s) + log(b)) : 0.0);
}
static double fp_pdf(double q, double d, double s, double t)
{
    return q / (s * sqrt(2 * M_PI * t * t * t)) * exp(-sq(q - d * t) / (2 * s * s * t));
}
/* P(queue a empties before queue b) for independent drifted queues: integral of f_a (1 - F_b) dt */
static double first_of_two(double qa, double da, double sa, double qb, double db, double sb)
{
    double tau = 0.5 * (sq(qa / sa) + sq(qb / sb)), h = 24.0 / 2400, p = 0;
    for (int i = 0; i <= 2400; i++) {
        double t = tau * exp(-12.0 + i * h), w = i == 0 || i == 2400 ? 1 : i % 2 ? 4 : 2;
        p += w * fp_pdf(qa, da, sa, t) * (1 - fp_cdf(qb, db, sb, t)) * t;
    }
    return p * h / 3;
}
/* Darby: as the diffusion model but with each queue's drift nu - lambda. Exact for independent queues
   (conditioned on the price moving at all); the correlation enters as the driftless wedge correction. */
double darby_prob_up(double bidsize, double asksize, double rho, double lambda_bid, double lambda_ask,
                     double nu_bid, double nu_ask)
{
    double sb = sqrt(lambda_bid + nu_bid), sa = sqrt(lambda_ask + nu_ask);
    double up = first_of_two(asksize, nu_ask - lambda_ask, sa, bidsize, nu_bid - lambda_bid, sb);
    double down = first_of_two(bidsize, nu_bid - lambda_bid, sb, asksize, nu_ask - lambda_ask, sa);
    double p = up / (up + down) + wedge_prob_up(bidsize / sb, asksize / sa, rho) - wedge_prob_up(bidsize / sb, asksize / sa, 0);
    return fmin(1.0, fmax(0.0, p));
}
/* e^-z I_v(z) */
static double bessel_ie(double v, double z)
{
    if (z <= 0) return v == 0 ? 1.0 : 0.0;
    if (z > 700) return (1 - (4 * v * v - 1) / (8 * z)) / sqrt(2 * M_PI * z);
    double sum = 0, lz = log(z / 2);
    for (int k = 0; k < 100000; k++) {
        double term = exp((2 * k + v) * lz - lgamma(k + 1.0) - lgamma(k + v + 1.0) - z);
        sum += term;
        if (k > z && term < 1e-17 * sum) break;
    }
    return sum;
}
/* Probability that either queue empties (the midpoint moves) within t; the survival of the correlated
   diffusion in the quadrant (Metzler 2010), `order` odd terms of its Bessel series. */
double darby_diffusion_prob_midpoint_change_t(double bidsize, double asksize, double rho, double lambda_bid,
                                              double lambda_ask, double nu_bid, double nu_ask, double t, int order)
{
    double r0, th0, alpha, surv = 0;
    wedge(bidsize / sqrt(lambda_bid + nu_bid), asksize / sqrt(lambda_ask + nu_ask), rho, &r0, &th0, &alpha);
    double nu = M_PI / alpha, z = r0 * r0 / (4 * t);
    for (int j = 0; j < (order > 0 ? order : 1); j++) {
        int n = 2 * j + 1;
        surv += sin(n * M_PI * th0 / alpha) / n * (bessel_ie((nu * n - 1) / 2, z) + bessel_ie((nu * n + 1) / 2, z));
    }
    surv *= 2 * r0 / sqrt(2 * M_PI * t);
    return 1.0 - fmin(1.0, fmax(0.0, surv));
}

/* Cont-Mueller style depth model: theta is the price move per unit of bid-minus-ask depth, the price vol
   over the vol of the depth imbalance */
double cont_spde_theta(double sigma_price, double sigma_bid, double sigma_ask, double rho)
{
    return sigma_price / spread_sigma(sigma_bid, sigma_ask, rho);
}
/* Probability that over delta_t the price ends L ticks or more up (down when !up): the move is normal
   with mean theta * depth imbalance (against the mean depths V_bar) and variance from the price vol and
   the depth vols v_bid, v_ask. */
double cont_spde_prob_turn(double theta, double delta_t, double price_sigma, double v_bid, double v_ask,
                           double V_bar_bid, double V_bar_ask, double bidsize, double asksize, double tick, int up, int L)
{
    double m = theta * ((bidsize - V_bar_bid) - (asksize - V_bar_ask));
    double sd = sqrt((sq(price_sigma) + sq(theta) * (sq(v_bid) + sq(v_ask))) * delta_t);
    return Phi(((up ? m : -m) - L * tick) / sd);
}

/* Hourly realized vol: s_t is the learned log ratio between this hour's and the next hour's vol
   (0 = no change), updated toward the observed ratio with weight w. */
double rv_predict(double s_t, double rv) { return rv * exp(s_t); }
double rv_update(double s_t, double rv, double rv_observed, double w)
{
    return rv > 0 && rv_observed > 0 ? (1 - w) * s_t + w * log(rv_observed / rv) : s_t;
}

/* ---------------------------------------- transition matrix ------------------------------------- */
/* Per side, each move of the best price is up or down; a state is the pair (previous move, this move),
   in the order of 002 BestLevelsTests: 0 UpDown, 1 DownUp, 2 UpUp, 3 DownDown. The matrix counts the
   state-to-state transitions of the last calc_window_size average steps (the mean time between moves),
   rows normalised; a row with no transitions is uniform. */
typedef struct { uint64_t t; int from, to; } transition_t;
typedef struct {
    int has_price, last_move, state;
    double price;
    uint64_t first_t, last_t;
    long moves;
    transition_t *buf;
    long head, len, cap;
    double counts[4][4];
} side_t;
typedef struct { unsigned window; side_t side[2]; } tmatrix_t; /* 0 bid, 1 ask */

void *create_transition_matrix(unsigned calc_window_size)
{
    tmatrix_t *m = calloc(1, sizeof(tmatrix_t));
    m->window = calc_window_size ? calc_window_size : 1;
    for (int i = 0; i < 2; i++) m->side[i].state = -1;
    return m;
}
void delete_transition_matrix(void *int_ptr)
{
    tmatrix_t *m = int_ptr;
    if (!m) return;
    free(m->side[0].buf); free(m->side[1].buf); free(m);
}
static void side_update(side_t *s, double price, uint64_t now, unsigned window)
{
    if (s->has_price && price != s->price) {
        int move = price > s->price ? 1 : -1;
        if (s->moves++ == 0) s->first_t = now;
        s->last_t = now;
        if (s->last_move) {
            int st = s->last_move > 0 ? (move < 0 ? 0 : 2) : (move > 0 ? 1 : 3);
            if (s->state >= 0) {
                if (s->head + s->len == s->cap) {
                    if (s->head > 0) memmove(s->buf, s->buf + s->head, s->len * sizeof(transition_t)), s->head = 0;
                    else s->buf = realloc(s->buf, (s->cap = s->cap * 2 + 16) * sizeof(transition_t));
                }
                s->buf[s->head + s->len++] = (transition_t){ now, s->state, st };
                s->counts[s->state][st] += 1;
            }
            s->state = st;
        }
        s->last_move = move;
    }
    s->price = price; s->has_price = 1;
    if (s->moves > 1) { /* drop what fell out of the window */
        double horizon = (double)window * (double)(s->last_t - s->first_t) / (double)(s->moves - 1);
        while (s->len > 0 && (double)now - (double)s->buf[s->head].t > horizon) {
            s->counts[s->buf[s->head].from][s->buf[s->head].to] -= 1;
            s->head++; s->len--;
        }
    }
}
static double side_item(double c[4][4], unsigned row, unsigned col)
{
    if (row > 3 || col > 3) return NAN;
    double tot = c[row][0] + c[row][1] + c[row][2] + c[row][3];
    return tot > 0 ? c[row][col] / tot : 0.25;
}
void update_matrix_levels(void *int_ptr, int64_t best_bid_mantissa, int best_bid_exponent, int64_t best_ask_mantissa,
                          int best_ask_exponent, uint64_t now)
{
    tmatrix_t *m = int_ptr;
    side_update(&m->side[0], best_bid_mantissa * pow(10.0, best_bid_exponent), now, m->window);
    side_update(&m->side[1], best_ask_mantissa * pow(10.0, best_ask_exponent), now, m->window);
}
/* updates, then recounts both windows from scratch: the largest gap to the incremental matrices */
double update_matrix_levels_with_test(void *int_ptr, int64_t best_bid_mantissa, int best_bid_exponent,
                                      int64_t best_ask_mantissa, int best_ask_exponent, uint64_t now)
{
    tmatrix_t *m = int_ptr;
    double err = 0;
    update_matrix_levels(m, best_bid_mantissa, best_bid_exponent, best_ask_mantissa, best_ask_exponent, now);
    for (int i = 0; i < 2; i++) {
        side_t *s = &m->side[i];
        double c[4][4] = { { 0 } };
        for (long j = s->head; j < s->head + s->len; j++) c[s->buf[j].from][s->buf[j].to] += 1;
        for (unsigned r = 0; r < 4; r++)
            for (unsigned k = 0; k < 4; k++) err = fmax(err, fabs(side_item(c, r, k) - side_item(s->counts, r, k)));
    }
    return err;
}
double get_ask_matrix_item(void *int_ptr, unsigned row, unsigned col)
{
    return side_item(((tmatrix_t *)int_ptr)->side[1].counts, row, col);
}
double get_bid_matrix_item(void *int_ptr, unsigned row, unsigned col)
{
    return side_item(((tmatrix_t *)int_ptr)->side[0].counts, row, col);
}
