/*
 * Finds the vol at which a supplied price function matches a target price, using Newton steps
 * driven by a supplied vega function. _implied_vol runs one search of at most 15 steps from a
 * guess. implied_vol restarts that search, multiplying the guess by 1.5 each time, until a
 * positive vol comes back or 10 attempts are spent.
 */
using System;

namespace quick.analytics
{
    public class Implied
    {
        private static double _implied_vol(
            double fwd,
            double k,
            double r,
            double vguess,
            double biz_t,
            double cal_t,
            bool is_call,
            double target,
            Func<double, double, double, double, double, double, bool, double> price_func,
            Func<double, double, double, double, double, double, bool, double> vega_func)
        {
            double price = 0.0;
            double vol = vguess;
            double diff = 1.0;
            int n_iters = 15;
            double tol = 1e-4;
            int i;

            for(i=0; i<n_iters; ++i)
            {
                if (is_call)
                {
                    price = price_func(fwd, k, r, vol, biz_t, cal_t, true);
                }
                else
                {
                    price = price_func(fwd, k, r, vol, biz_t, cal_t, false);
                }
                diff = Math.Abs(price - target);

                if(!(diff > tol)) { break; }

                double vega = vega_func(fwd, k, r, vol, biz_t, cal_t, is_call);
                vega = Math.Max(vega, 1e-5);
                double dx = (target - price)/vega;
                // Capping the step at -vol/2 means vol can at most halve per step, so a positive
                // start stays positive. For example, vol 2 with dx -3 becomes 1.
                dx = Math.Max(dx, -vol/2.0);
                vol += dx;
            }

            // vol must also have moved more than 1e-7 from the guess, so a guess that already fits
            // returns -1.0 and gets retried at 1.5 times the guess. A NaN diff exits the loop
            // early and also fails here.
            if(diff < tol && Math.Abs(vol - vguess) > 1e-7
                && vol > 0)
            {
                return vol;
            }            

            return -1.0; 
        }

        // convention here is that vol is normal points
        public static double implied_vol(
            double fwd,
            double k,
            double r,
            double vguess,
            double biz_t,
            double cal_t,
            bool is_call,
            double target,
            Func<double, double, double, double, double, double, bool, double> price_func,
            Func<double, double, double, double, double, double, bool, double> vega_func)
        {
            double vol = -1.0;
            int n_iter = 0;

            do
            {
                vol = _implied_vol(fwd, k, r, vguess, biz_t, cal_t, is_call, target, price_func, vega_func);
                vguess *= 1.5;
                ++n_iter;
            } while(vol < 0 && n_iter < 10);

            return vol;
        }
    }
}
