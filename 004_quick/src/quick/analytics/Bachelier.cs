/*
 * Prices European options under the normal (Bachelier) model and turns prices back into normal
 * vol. The pricing and Greek methods share one pattern: discount with exp(-r*cal_t), scale vol by
 * sqrt(biz_t), and evaluate the standard normal at z = (fwd - k)/(vol*sqrt(biz_t)) through normal.
 * normal uses the exact density and a polynomial approximation of the cumulative. bach_impvol
 * hands bach_price and bach_vega to Implied.implied_vol for a Newton search. bach_impvol_jackel
 * instead inverts without a loop, using a rational first guess and one correction step checked
 * against a cut-off computed once at type initialization.
 */
using System;

namespace quick.analytics
{
    // https://www.researchgate.net/publication/46590729_Normal_models_for_implied_volatility/link/574ab49a08ae5643e076c7a7/download
    public class Bachelier
    {
        private static double _one_over_root_2_pi = 1.0/Math.Sqrt(2.0*Math.PI);

        // despite the naming, this calculates the phi_squiggle
        private static double phi_squiggle(double x)
        {
            // Computes N(x) + n(x)/x, which divides by zero at x = 0. For x = -2.25 it is about
            // 0.0122 - 0.0141 = -0.0019.
            return cdf(x) + pdf(x)/x;
        }

        private static double phi_squiggle(double fwd, double k, double sigma, double biz_t, bool is_call)
        {
            // The argument is (fwd - k)/(sigma*sqrt(biz_t)) for a call, with the sign flipped for
            // a put. For example, fwd 100, k 102, sigma 2 and biz_t 1 give -1 for the call and 1
            // for the put.
            return phi_squiggle(
                -(is_call ? 1.0 : -1.0)*(k - fwd)/(sigma*Math.Sqrt(biz_t))
                );
        }

        private const double _barrier = -2.25;
        /// <summary>
        /// Computed once during type initialization from the -2.25 cut-off, giving about -0.0019.
        /// inv_phi compares against it to choose between its two first guesses.
        /// </summary>
        private static double _pss_barrier = phi_squiggle(_barrier);


        /// <summary>
        /// Maps a price to a negative value: the time value above intrinsic divided by b = |k -
        /// fwd|, with the sign flipped. The Max with double.Epsilon*b keeps it strictly negative
        /// even when target is at or below intrinsic, which the log in inv_phi needs. b is zero at
        /// the money, and bach_impvol_jackel handles that case before calling here. Example: a call
        /// with fwd 100, k 102 and target 0.5 gives a = 0, b = 2 and a result of -0.25.
        /// </summary>
        private static double phi_squiggle_star(double fwd, double k, bool is_call, double target)
        {
            double a = is_call ? Math.Max(0, fwd - k) : Math.Max(0, k - fwd);
            double b = Math.Abs(k - fwd);
            return -Math.Max(target - a, double.Epsilon*b)/b;
        }
        private static double inv_phi(double fwd, double k, double biz_t, bool is_call, double target)
        {
            double pss = phi_squiggle_star(fwd, k, is_call, target);

            double f0 = double.NaN;
            // Values below the cut-off, such as -0.25, get a rational guess in 1/(pss - 0.5).
            // Values between the cut-off and zero use sqrt(-log(-pss)), which is only defined
            // because pss < 0.
            if (pss < _pss_barrier) {
                double z = 1.0 / (pss - 0.5);
                double z2 = z*z;
                double a = 0.032114372355 - z2*(0.016969777977 - z2*(0.00262073324610 - 9.6066952861E-05*z2));
                double b = 1.0 - z2*(0.6635646938 - z2*(0.1452871219600 - 0.010472855461*z2));
                a /= b;
                f0 = z*(_one_over_root_2_pi + a*z2);
            }
            else
            {
                double t = Math.Sqrt(-Math.Log(-pss));
                f0 = 9.4883409779 - t*(9.6320903635 - t*(0.585569973230 + 2.1464093351*t));
                double a = 1.0 - t*(0.651748208670 + t*(1.512024782800 + 6.6437847132E-05*t));
                f0 /= a;
            }

            double f0_sqr = f0*f0;
            // e is the remaining phi_squiggle error at the guess divided by the density there.
            // u/denom then applies a single rational update in e and f0, with no further
            // iteration.
            double e        = (phi_squiggle(f0) - pss)/pdf(f0);
            double u        = 3.0*e*f0_sqr*(2.0 - e*f0*(2.0 + f0_sqr));
            double denom    = 6.0 + e*f0*(-12.0 + f0*(6.0*e + f0*(-6.0 + e*f0*(3.0 + f0_sqr))));

            return f0 + u/denom;
        }

        private static double impvol_jackel(double fwd, double k, double biz_t, bool is_call, double target)
        {
            double z = inv_phi(fwd, k, biz_t, is_call, target);
            // Undoes |k - fwd|/(sigma*sqrt(biz_t)) = |z|, so sigma = |k - fwd|/(|z|*sqrt(biz_t)).
            // The absolute values make the sign of z irrelevant.
            return Math.Abs(k - fwd)/Math.Abs(z*Math.Sqrt(biz_t));
        }


        public static double bach_impvol_jackel(
            double fwd,
            double k,
            double r,
            double biz_t,
            double cal_t,
            bool is_call,
            double target)
        {
            // target is a discounted price, and inv_phi works on undiscounted values, so dividing
            // by exp(-r*cal_t) converts it first.
            double df = Math.Exp(-r*cal_t);
            double normal_target = target/df;

            // At the money the price reduces to sigma*sqrt(biz_t)*n(0), so sigma is solved
            // directly. For example, an undiscounted 0.4 with biz_t 1 gives 0.4/0.3989, about
            // 1.003. This branch also keeps b nonzero in phi_squiggle_star.
            if(Math.Abs(fwd - k) < double.Epsilon)
            {
                return normal_target/(Math.Sqrt(biz_t)*_one_over_root_2_pi);
            }

            return impvol_jackel(fwd, k, biz_t, is_call, normal_target);
        }

        public static double expectation_matrix(
            double f1,
            double f2,
            double s1,
            double s2,
            double t,
            double rho,
            int j,
            int k)
        {
            // k pairs with s1 and j with s2. j = k = 0 gives f1*f2, and j = k = 1 leaves only
            // rho*s1*s2*t in the exponent.
            return f1*f2*Math.Exp((
                k*(0.5*(k-1)*s1*s1) + j*(0.5*(j-1)*s2*s2) + j*k*rho*s1*s2
                )*t);
        }

        public static double normal(double _x, bool _cumulative=true)
        {
            double sum_x = 1.0/(Math.Sqrt(2*Math.PI))*(Math.Exp(-((Math.Pow(_x, 2))/2)));

            if(!_cumulative) {  return sum_x; }

            // y = 1 - n(x)*poly(z) approximates N(|x|), and x <= 0 takes the mirror 1 - y. At x =
            // 0 the polynomial sums to about 1.2533, times 0.3989 that makes y = 0.5, so the
            // result is 0.5.
            double z = 1.0/(1.0 + 0.2316419*Math.Abs(_x));

            double y = 1.0 - sum_x*(0.31938153*z - 0.356563782*(Math.Pow(z, 2)) + 1.781477937*(Math.Pow(z,3)) -
                1.821255978*(Math.Pow(z, 4)) + 1.330274429*(Math.Pow(z, 5)));

            if (_x > 0.0)
            {
                return y;
            }

            return 1 - y;
        }

        public static double pdf(double x)
        {            
            return normal(x, false);
        }

        public static double cdf(double x)
        {   
            return normal(x);         
        }

        // generate a priced raw (units) bachelier
        public static double bach_price(
            double fwd,
            double k,
            double r,
            double vol,
            double biz_t,
            double cal_t,
            bool is_call)
        {
            double _sigma = 1.0;
            double sigma = vol*_sigma;
            double discount = Math.Exp(-r*cal_t);
            double dt_std = sigma*Math.Sqrt(biz_t);
            // If vol or biz_t is zero, z becomes infinite, or NaN when fwd equals k. Example: fwd
            // = k = 100, vol 2, biz_t 1 and r 0 give z = 0 and a call or put price of about 0.798.
            double z = (fwd - k)/dt_std;
            double phi_override = dt_std*pdf(z);

            // this way we don't kill sigma for real because _sigma is 1.0
            if (is_call)
            {
                return discount*((fwd - k)*cdf(z) + phi_override);
            }
            return discount*((k - fwd)*cdf(-z) + phi_override);
        }

        // generate a priced raw (units) bachelier straddle
        public static double bach_straddle(
            double fwd,
            double k,
            double r,
            double vol,
            double biz_t,
            double cal_t)
        {
            double _sigma = 1.0;
            double sigma = vol*_sigma;
            double discount = Math.Exp(-r*cal_t);
            double dt_std = sigma*Math.Sqrt(biz_t);
            // Evaluated at z = 0, this is twice the at-the-money price. For example, vol 2, biz_t
            // 1 and r 0 give about 1.596.
            double phi_override = dt_std*pdf(0.0);

            return 2.0*discount*phi_override;
        }

        // generate a priced raw (units) bachelier delta
        public static double bach_delta(
            double fwd,
            double k,
            double r,
            double vol,
            double biz_t,
            double cal_t,
            bool is_call)
        {
            double _sigma = 1.0;
            double sigma = vol*_sigma;
            double discount = Math.Exp(-r*cal_t);
            double dt_std = sigma*Math.Sqrt(biz_t);
            double z = (fwd - k)/dt_std;
            double phi_else = cdf(z);

            // this way we don't kill sigma for real because _sigma is 1.0
            if (is_call)
            {
                return discount * phi_else;
            }
            // The put delta D*(N(z) - 1) is the call delta minus the discount factor, so it lies
            // between -D and 0.
            return discount*(phi_else - 1.0);
        }

        // generate a priced raw (units) bachelier
        public static double bach_gamma(
            double fwd,
            double k,
            double r,
            double vol,
            double biz_t,
            double cal_t,
            bool is_call)
        {
            double _sigma = 1.0;
            double sigma = vol*_sigma;
            double discount = Math.Exp(-r*cal_t);
            double dt_std = Math.Sqrt(biz_t)*sigma;
            double z = (fwd - k)/dt_std;
            double phi_else = pdf(z);            

            // Gamma D*n(z)/(vol*sqrt(biz_t)) has the same value for calls and puts.
            return discount*phi_else/dt_std;
        } 

        // generate a priced raw (units) bachelier
        public static double bach_vega(
            double fwd,
            double k,
            double r,
            double vol,
            double biz_t,
            double cal_t,
            bool is_call)
        {
            double _sigma = 1.0;
            double sigma = vol*_sigma;
            double discount = Math.Exp(-r*cal_t);
            double root_t = Math.Sqrt(biz_t);
            double dt_std = root_t*sigma;
            double z = (fwd - k)/dt_std;

            // The Newton solver divides price error by this value. Far from the money, n(z) makes
            // it tiny, and the solver floors it at 1e-5.
            return discount*root_t*pdf(z);
        }

        public static double bach_atm_vega(double r, double t)
        {
            double discount = Math.Exp(-r*t);
            double root_t = Math.Sqrt(t);
            return discount*root_t*pdf(0.0);
        }

        // generate a priced raw (units) bachelier, rinsed by k/f for normal vol
        public static double bach_vega_norm(
            double fwd,
            double k,
            double r,
            double vol,
            double biz_t,
            double cal_t,
            bool is_call)
        {
            double bach_vega_unadjusted = bach_vega(fwd, k, r, vol, biz_t, cal_t, is_call);
            
            return fwd*bach_vega_unadjusted;
        }

        // Caclulates the implied volatility from the the price paid for
        // an option.

        // the convention here is that vol is in normal points
        public static double bach_impvol(
            double fwd,
            double k,
            double r,
            double vguess,
            double biz_t,
            double cal_t,
            bool is_call,
            double target)
        {
            // The solver returns -1.0 when none of its restarts converge, so a negative result
            // means failure. target is compared with bach_price, which includes discounting.
            return Implied.implied_vol(fwd, k, r, vguess, biz_t, cal_t, is_call, target,
                Bachelier.bach_price,
                Bachelier.bach_vega);
        }

        
        // These are utilities for recreating NCBOP
        public static double Bachelier_price(bool _type, double _X, double _K, double _t, double _r, double _v)
        {
            // t IN YEARS!
            double sigma = _v;
            // Unlike bach_price, _t drives both the discounting and the diffusion.
            double dt_std = (_X - _K) / (sigma*Math.Sqrt(_t));
        
            // true means call
            if (_type)
            {
                return Math.Exp(-_r*_t)*((_X - _K) * NormalDistribution(dt_std, true) +
                                          NormalDistribution(dt_std, false) * (sigma * Math.Sqrt(_t)));
            }

            return Math.Exp(-_r*_t) * ((NormalDistribution(-dt_std, true) * (_K - _X) + NormalDistribution(dt_std, false) * (sigma * Math.Sqrt(_t))));
        
        }
    
        public static double Bachelier_delta(bool _type, double _X, double _K, double _t, double _r, double _v)
        {
            // Get normalized option vol and Bachelier vol.
            double _sigma = 1.0;
            double sigma = _v*Math.Abs(_sigma);

            // nd1 (see PSF for details)
            double dt_std = (_X - _K) / (sigma * Math.Sqrt(_t));
        
            // true means call
            if (_type)
            {
                return Math.Exp(-_r*_t)*NormalDistribution(dt_std, true);
            }

            // -D*N(-z) equals D*(N(z) - 1), because the approximation gives N(-x) = 1 - N(x) for x
            // != 0.
            return -Math.Exp(-_r*_t) * NormalDistribution(-dt_std, true);
        }

        public static double NormalDistribution(double _x, bool _cumulative)
        {
            double sum_x = 1/(Math.Sqrt(2*Math.PI))*(Math.Exp(-((Math.Pow(_x, 2))/2)));

            if(!_cumulative) {  return sum_x; }

            double z = 1/(1 + 0.2316419*Math.Abs(_x));

            double y = 1 - sum_x*(0.31938153*z - 0.356563782*(Math.Pow(z, 2)) + 1.781477937*(Math.Pow(z,3)) -
                1.821255978*(Math.Pow(z, 4)) + 1.330274429*(Math.Pow(z, 5)));

            if (_x > 0)
            {
                return y;
            }

            return 1 - y;
        }
    }
}
