/*
 * Defines a marshaled feature record and a set of pricing, statistics and interpolation helpers.
 * BlackScholes prices options on a forward, computes Greeks and solves for implied vol or time,
 * using Probability for the normal CDF and density. DistributionEstimator keeps raw samples for
 * percentiles and also feeds a NormalEstimator for running mean and variance. TransitionMatrix
 * owns a native handle from AnalyticsInterop: create it, feed it best bid/ask updates, read its
 * 4x4 matrices, then Dispose it. VegaFactor builds on BlackScholes.vega, and the quadratic
 * interpolator falls back to linear interpolation.
 */
namespace briribex.ml
{
	using System;
	using System.Runtime.InteropServices;

	using briribex.analytics;

	/// <summary>
	/// MBO Feature Record and Message 
	///
	/// In order for marshaling to be efficient we have to send a precisely defined structure that can be marshaled
	///
	/// * DO NOT CHANGE THE ORDERING OF MEMBERS * 
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
	internal struct MBOFeatureRecord
	{
		/// <summary>
		/// All 49 instance fields are doubles laid out sequentially with Pack 8, so each field sits
		/// at 8 times its position and the record is 392 bytes; reordering or inserting a field
		/// shifts every later offset that the receiving side reads.
		/// </summary>
		public double d_td;
		public double dd_td;
		public double nbr;
		public double vw;

		/// <summary>
		/// Example offset: bs0q is the fifth double, so it is read at byte 32.
		/// </summary>
		public double bs0q;
		public double bs1q;
		public double bs2q;
		public double bs3q;
		public double bs4q;

		public double as0q;
		public double as1q;
		public double as2q;
		public double as3q;
		public double as4q;

		public double ltsq;
		public double ltnoq;
		public double ltas;
		public double ltbr;
		public double ltar;

		public double d_bs0q;
		public double d_bs1q;
		public double d_bs2q;
		public double d_bs3q;
		public double d_bs4q;

		public double d_as0q;
		public double d_as1q;
		public double d_as2q;
		public double d_as3q;
		public double d_as4q;

		public double dd_bs0q;
		public double dd_as0q;

		public double d_ltsq;
		public double dd_ltsq;
		public double d_ltnoq;
		public double d_ltas;
		public double d_ltbr;
		public double d_ltar;

		public double mbc0;
		public double mac0;
		public double mbm0;
		public double mam0;
		public double mba0;
		public double maa0;

		public double d_mbc0;
		public double d_mac0;
		public double d_mbm0;
		public double d_mam0;
		public double d_mba0;
		public double d_maa0;

		/// <summary>
		/// The count matches the 49 double fields above and must be kept in step with them; a
		/// static field is not part of the marshaled instance layout.
		/// </summary>
		private static int num_features;
		static MBOFeatureRecord()
		{
			// at least initialize this
			MBOFeatureRecord.num_features = 49;
		}
	}

}

namespace briribex.analytics
{
	using System;

	/// <summary>
	/// Each pricer takes two times: bizt scales variance (vol times the square root of bizt), while
	/// calt drives discounting exp(-riskless·calt) and growth of spot to forward.
	/// </summary>
	public static class BlackScholes
	{
		/// <summary>
		/// One instance per strike, filled by analytic_theos; deltas and gammas are with respect to
		/// the forward, not the spot.
		/// </summary>
		public class PriceDeltaGammaVegaThetaRho
		{
			public double strike;
			public double call, put;
			public double cdelta, pdelta;
			public double cvega, pvega;
			public double cgamma, pgamma;
			public double cdiscrho, pdiscrho;
			public double cvoltheta, pvoltheta;
		};

		public static double NormCDF(double z)
		{
			return Probability.normal_cdf(z);
		}

		public static double NormPDF(double z)
		{
			return Probability.normal_pdf(z);
		}

		/// <summary>
		/// Returns the undiscounted expected absolute move E|S_T − spot| under lognormal growth:
		/// the forward call plus put struck at spot. With growth 0 it reduces to spot·(2N(vol·√t/2)
		/// − 1)·2.
		/// </summary>
		public static double expected_move(double spot, double growth, double vol, double t)
		{
			double sqrt_t = Math.Sqrt(t);
			double d1 = (growth / vol + vol * 0.5) * sqrt_t;
			double d2 = d1 - vol * sqrt_t;
			return spot * (Math.Exp(growth * t) * (2.0 * NormCDF(d1) - 1.0) + 1.0 - 2.0 * NormCDF(d2));
		}

		/// <summary>
		/// Discounted straddle struck at the forward, which is twice the ATM call F·(2N(d1) − 1)
		/// with d1 = vol·√bizt/2 and F = spot·exp(growth·calt).
		/// </summary>
		public static double atm_straddle(double spot, double riskless, double growth, double vol,
			double bizt, double calt)
		{
			return 2.0 * Math.Exp((growth - riskless) * calt) *
			       spot * (2.0 * NormCDF(0.5 * vol * Math.Sqrt(bizt)) - 1.0);
		}

		/// <summary>
		/// Turns spot into a forward with exp(growth·calt), then prices with the forward overload.
		/// </summary>
		public static void calls(double spot, double[] rawk, double growth, double riskless, double[] vol,
			double bizt, double calt, out double[] result)
		{
			calls(spot * Math.Exp(growth * calt), rawk, riskless, vol, bizt, calt, out result);
		}

		/// <summary>
		/// vol is indexed in step with rawk, so it must be at least as long. If vol or bizt is
		/// zero, ss is zero and d1 becomes infinite or NaN, and the price then rests on how
		/// normal_cdf treats those values.
		/// </summary>
		public static void calls(double fwd, double[] rawk, double riskless, double[] vol, double bizt, double calt,
			out double[] result)
		{
			result = new double[rawk.Length];
			double drift = Math.Exp(-riskless * calt);
			double sqrt_t = Math.Sqrt(bizt);

			for (int i = 0; i < rawk.Length; ++i)
			{
				double ss = sqrt_t * vol[i];
				double d1 = Math.Log(fwd / rawk[i]) / ss + 0.5 * ss;
				double d2 = d1 - ss;

				result[i] = drift * (fwd * NormCDF(d1) - rawk[i] * NormCDF(d2));
			}
		}

		/// <summary>
		/// Builds the forward the same way as calls and delegates to puts.
		/// </summary>
		public static void put(double spot, double[] rawk, double growth, double riskless, double[] vol,
			double bizt, double calt, out double[] result)
		{
			puts(spot * Math.Exp(growth * calt), rawk, riskless, vol, bizt, calt, out result);
		}

		/// <summary>
		/// Put price drift·(K·(1 − N(d2)) − F·(1 − N(d1))), written with the same d1 and d2 as the
		/// call so that put-call parity holds per strike.
		/// </summary>
		public static void puts(double fwd, double[] rawk, double riskless, double[] vol, double bizt, double calt,
			out double[] result)
		{
			result = new double[rawk.Length];

			double drift = Math.Exp(-riskless * calt);
			double sqrt_t = Math.Sqrt(bizt);

			for (int i = 0; i < rawk.Length; ++i)
			{
				double ss = sqrt_t * vol[i];
				double d1 = Math.Log(fwd / rawk[i]) / ss + 0.5 * ss;
				double d2 = d1 - ss;

				result[i] = drift * (fwd * (NormCDF(d1) - 1.0) + rawk[i] * (1.0 - NormCDF(d2)));
			}
		}

		/// <summary>
		/// Vega per unit of vol (1.0 = 100 vol points); multiply by 0.01 for a one-point change. It
		/// uses √bizt, consistent with the variance time in d1.
		/// </summary>
		public static void vega(double fwd, double[] rawk, double riskless, double[] vol, double bizt, double calt,
			out double[] result)
		{
			result = new double[rawk.Length];

			double drift = Math.Exp(-riskless * calt);
			double sqrt_t = Math.Sqrt(bizt);

			for (int i = 0; i < rawk.Length; ++i)
			{
				double ss = sqrt_t * vol[i];
				double d1 = Math.Log(fwd / rawk[i]) / ss + 0.5 * ss;

				result[i] = drift * fwd * NormPDF(d1) * sqrt_t;
			}
		}

		/// <summary>
		/// Forward-based form of the straddle overload above: no growth term, only discounting over
		/// calt.
		/// </summary>
		public static double atm_straddle(double fwd, double riskless, double vol, double bizt, double calt)
		{
			return 2.0 * Math.Exp(-riskless * calt) * fwd *
			       (2.0 * NormCDF(0.5 * vol * Math.Sqrt(bizt)) - 1.0);
		}

		/// <summary>
		/// Computes d1, d2, N(d1), N(d2) and the density once per strike and derives every price
		/// and Greek from them, so the results agree with calls, puts and vega for the same inputs.
		/// </summary>
		public static void analytic_theos(double fwd, double[] rawk, double riskless, double[] vol,
			double bizt, double calt, out PriceDeltaGammaVegaThetaRho[] result)
		{
			result = new PriceDeltaGammaVegaThetaRho[rawk.Length];

			double drift = Math.Exp(-riskless * calt);
			double sqrt_t = Math.Sqrt(bizt);

			for (int i = 0; i < rawk.Length; ++i)
			{
				double ss = sqrt_t * vol[i]; // sigma times sqrt(t)
				double d1 = Math.Log(fwd / rawk[i]) / ss + 0.5 * ss;
				double d2 = d1 - ss;
				double cd1 = NormCDF(d1);
				double cd2 = NormCDF(d2);

				result[i] = new PriceDeltaGammaVegaThetaRho();

				// prices
				result[i].strike = rawk[i];
				result[i].call = drift * (fwd * cd1 - rawk[i] * cd2);
				result[i].put = drift * (fwd * (cd1 - 1.0) + rawk[i] * (1.0 - cd2));

				// delta variations respect to the forward price
				result[i].cdelta = drift * cd1;
				result[i].pdelta = drift * (cd1 - 1.0);

				// Gammas is the same for calls and puts
				double pnd1 = NormPDF(d1);
				// Gamma with respect to the forward: drift·n(d1)/(F·σ·√bizt). Example: drift 1, F
				// 100, ss 0.2, d1 0.1 gives about 0.397/20 ≈ 0.0199.
				result[i].cgamma = result[i].pgamma = drift * pnd1 / (fwd * ss);

				// Vega is the same for calls and puts
				// Vega is the price sensitivity to the volatility: dPrice / dVolatility 
				result[i].cvega = result[i].pvega = drift * pnd1 * fwd * sqrt_t;

				// DiscRho is the theoretical value sensitivity to the riskless rate
				result[i].cdiscrho = rawk[i] * calt * drift * cd2;
				result[i].pdiscrho = -rawk[i] * calt * drift * (1.0 - cd2);

				// VolTheta is the theoretical value sensitivity to the passage of time
				double p2 = -drift * fwd * pnd1 * vol[i] / (2.0 * sqrt_t);
				result[i].cvoltheta = p2 - riskless * rawk[i] * drift * cd2;
				result[i].pvoltheta = p2 + riskless * rawk[i] * drift * (1.0 - cd2);
			}
		}

		/// <summary>
		/// With x from Moneyness.moneyness, −x·sigma·√t equals ln(F/K), so d1 is the usual Black d1
		/// at that strike. The division by 100 gives vega per vol point.
		/// </summary>
		public static double moneyness_vega(double x, double sigma, double vol, double t_estimate, double fwd_estimate,
			double riskless_estimate = 0.0, double calt_estimate = 0.0)
		{
			double drift = Math.Exp(-riskless_estimate * calt_estimate);

			double sqrt_t = Math.Sqrt(t_estimate);
			double b = sqrt_t * vol;
			double d1 = (-x * sigma * sqrt_t) / b + b * 0.5;

			return drift * fwd_estimate * NormPDF(d1) * sqrt_t / 100.0;
		}

		/// <summary>
		/// Solves for the vol that reprices target_price from initVol, using a second-order step in
		/// vol. It returns −1 when it fails to reach 1e-8 within max_iterations, and also when the
		/// solution is within 1e-7 of initVol.
		/// </summary>
		public static double implied_vol(double fwd, double rawk, double riskless, double initVol, double bizt,
			double calt,
			bool is_call, double target_price, int max_iterations = 10)
		{
			if (max_iterations <= 0)
				max_iterations = 10;

			double lnx = Math.Log(fwd / rawk);
			double lnx2 = lnx * lnx;
			double sq_bizt = Math.Sqrt(bizt);
			double one_factor = Math.Sqrt(0.5 * bizt / Math.PI);
			double dfactor = Math.Exp(-riskless * calt);

			double result = 0.0;

			double prevVol = initVol;
			for (int i = 0; i < max_iterations; ++i)
			{
				double ss = prevVol * sq_bizt;
				double d1 = lnx / ss + ss / 2.0;
				double d2 = d1 - ss;

				if (is_call)
					result = dfactor * (fwd * NormCDF(d1) - rawk * NormCDF(d2));
				else
					result = dfactor * (fwd * (NormCDF(d1) - 1.0) + rawk * (1.0 - NormCDF(d2)));

				if (Math.Abs(result - target_price) < 1e-8) break;

				// This equals d1·d2/vol, the ratio of the price's second derivative in vol to
				// vega.
				double vanna = lnx2 / (prevVol * prevVol * prevVol * bizt) - 0.25 * prevVol * bizt;
				double vega = dfactor * fwd * one_factor * Math.Exp(-0.5 * d1 * d1);
				if (vega < 1e-5)
					vega = 1e-5; //put a floor on vega

				double dV;
				if (Math.Abs(vanna) > 1e-4)
				{
					// Solves 0.5·vanna·dV² + dV = Δ/vega for dV. When the discriminant x is too
					// small or vanna is near zero, it falls back to a plain Newton step Δ/vega.
					double x = 1.0 + 2.0 * (target_price - result) * vanna / vega;
					if (x > 1e-4)
						dV = (Math.Sqrt(x) - 1.0) / vanna;
					else
						dV = (target_price - result) / vega;
				}
				else
					dV = (target_price - result) / vega;

				//put a ceiling and floor on dVol
				if (dV < -0.5 * prevVol)
					dV = -0.5 * prevVol;
				else if (dV > 0.2)
					dV = 0.2;

				// After clamping, one step can at most halve the vol or raise it by 0.2, which
				// keeps prevVol positive.
				prevVol += dV;
			}

			// On convergence the loop breaks before updating, so prevVol is exactly the vol that
			// produced result.
			if (Math.Abs(result - target_price) < 1e-8 && Math.Abs(prevVol - initVol) > 1e-7)
				return prevVol;

			return -1;
		}

		/// <summary>
		/// Solves for time with vol fixed and no discounting; tguess_days is converted to years
		/// using 252 business days. The clamp limits each step to ±50% of the current time, so the
		/// time stays positive.
		/// </summary>
		public static double implied_bizt(double fwd, double rawk, double riskless, double Vol, double tguess_days,
			bool is_call, double target_price, int max_iterations = 10)
		{
			if (max_iterations <= 0)
				max_iterations = 10;

			double lnx = Math.Log(fwd / rawk);
			double dfactor = 1.0;

			double result = 0.0;
			double BIZ_YEAR = 252.0;
			double prevT = tguess_days / BIZ_YEAR;
			for (int i = 0; i < max_iterations; ++i)
			{
				double sq_bizt = Math.Sqrt(prevT);

				double ss = Vol * sq_bizt;
				double d1 = lnx / ss + ss / 2.0;
				double d2 = d1 - ss;

				if (is_call)
					result = dfactor * (fwd * NormCDF(d1) - rawk * NormCDF(d2));
				else
					result = dfactor * (fwd * (NormCDF(d1) - 1.0) + rawk * (1.0 - NormCDF(d2)));

				if (Math.Abs(result - target_price) < 1e-8) break;

				// The derivative of price with respect to time, negated and scaled to a one-day
				// change, so it is negative. Capping it at −1e-5 keeps the division below finite.
				double vega = -0.5 * fwd * NormPDF(d1) * Vol / Math.Sqrt(prevT) / BIZ_YEAR; //vega wrt to prevT in Years!
				if (vega > -1e-5)
					vega = -1e-5; //put a ceiling on vega

				// The step is in days: when the price is too low, result − target is negative and
				// dividing by the negative vega gives a positive step, which lengthens time.
				double dBIZT = (result - target_price) / vega; // normally negative number
				if (dBIZT / BIZ_YEAR < -0.5 * prevT)
					dBIZT = -0.5 * prevT * BIZ_YEAR;
				else if (dBIZT / BIZ_YEAR > 0.5 * prevT)
					dBIZT = 0.5 * prevT * BIZ_YEAR;

				prevT += dBIZT / BIZ_YEAR;
			}

			// The returned time is in years (prevT), not days like the guess; −1 means no
			// convergence or no move from the guess.
			if (Math.Abs(result - target_price) < 1e-8 && Math.Abs(prevT - tguess_days / BIZ_YEAR) > 1e-7)
				return prevT;

			return -1;
		}
	}

	/// <summary>
	/// Keeps every sample for percentile and sum_sq, and mirrors each add and delete into a
	/// NormalEstimator, so mean and variance come from the running estimator, not from the list.
	/// </summary>
	public class DistributionEstimator
	{
		System.Collections.Generic.List<double> _vals = new System.Collections.Generic.List<double>();
		NormalEstimator _norm = new NormalEstimator();

		public DistributionEstimator()
		{
		}

		public void add(double x)
		{
			_vals.Add(x);
			_norm.add(x);
		}

		/// <summary>
		/// List.Remove drops only the first equal value, and the NormalEstimator reverses that one
		/// sample.
		/// </summary>
		public void delete(double x)
		{
			_vals.Remove(x);
			_norm.delete(x);
		}

		public long num_samples
		{
			get { return _vals.Count; }
		}

		public double mean()
			=> _norm.mean();

		/// <summary>
		/// Recomputes the sum of squared deviations from the stored samples in one pass over the
		/// list.
		/// </summary>
		public double sum_sq()
		{
			var m = mean();
			double s = 0.0;
			for (int i = 0; i < this.num_samples; ++i) {
				var x = _vals[i];
				s += (x - m) * (x - m);
			}

			return s;
		}
		
		public double variance()
			=> _norm.variance();

		public double unbiased_variance()
			=> _norm.unbiased_variance();

		public double std_deviation()
			=> _norm.std_deviation();

		public double unbiased_std_deviation()
			=> _norm.unbiased_std_deviation();

		/// <summary>
		/// Sorts the stored list in place and interpolates linearly between neighbouring order
		/// statistics; on an empty estimator the index access throws.
		/// </summary>
		public double percentile(int p)
		{
			_vals.Sort();
			double x = p / 100.0;

			// Example with 5 samples and p = 30: index = 4·0.3 + 1 = 2.2, so k = 2, r = 0.2, and
			// the result is v[1] + 0.2·(v[2] − v[1]).
			double index = (_vals.Count - 1) * x + 1;

			if (index <= 1)
				return _vals[0];
			else if (index >= _vals.Count)
				return _vals[_vals.Count - 1];
			else
			{
				int k = (int)index;
				double r = index - k;

				double xk = _vals[k - 1];
				double xkp1 = _vals[k];

				return (xk) + r * (xkp1 - xk);
			}
		}

		/// <summary>
		/// Each percentile call sorts the list again, so building this string sorts it six times.
		/// </summary>
		public override string ToString()
		{
			double p5 = this.percentile(5);
			double p10 = this.percentile(10);
			double p25 = this.percentile(25);
			double p50 = this.percentile(50);
			double p75 = this.percentile(75);
			double p99 = this.percentile(99);

			return String.Format(
				"\r\n"
				+ "   Normal( mean {0}, std_dev {1} ) \r\n"
				+ "   5th {2}, \r\n"
				+ "   10th {3} \r\n"
				+ "   25th {4} \r\n"
				+ "   50th {5} \r\n"
				+ "   75th {6} \r\n"
				+ "   99th {7} \r\n"
				+ "   [numSamples={8} ]\r\n",
				this.mean(), this.std_deviation(),
				p5, p10, p25, p50, p75, p99,
				this.num_samples);
		}
	}

	/// <summary>
	/// Wraps a native transition-probability object; every method passes _matrix to
	/// AnalyticsInterop, so they must only be called between construction and Dispose.
	/// </summary>
	public class TransitionMatrix : IDisposable
	{
		private IntPtr _matrix;

		/** constructor
		 *  @param calc_window_size is the time interval for which the transition prob matrix will be calculated.
		 *         The units are the average step size to transition one tick.
		 **/
		public TransitionMatrix(uint calc_window_size)
		{
			_matrix = AnalyticsInterop.create_transition_matrix(calc_window_size);
		}

		/// <summary>
		/// The native handle is freed once and then cleared, so a second call does nothing; there is
		/// no finalizer.
		/// </summary>
		public void Dispose()
		{
			if (_matrix != IntPtr.Zero)
			{
				AnalyticsInterop.delete_transition_matrix(_matrix);
				_matrix = IntPtr.Zero;
			}
		}

		public void update_matrix(Int64 best_bid_mantissa, int best_bid_exponent, Int64 best_ask_mantissa,
			int best_ask_exponent, DateTime now)
		{
			// The timestamp is passed as nanoseconds since Epoch: milliseconds times 1e6,
			// truncated to UInt64.
			AnalyticsInterop.update_matrix_levels(_matrix,
				best_bid_mantissa, best_bid_exponent, best_ask_mantissa, best_ask_exponent,
				(UInt64)((now - Epoch).TotalMilliseconds * 1000000.0));
		}

		public double update_matrix_with_test(Int64 best_bid_mantissa, int best_bid_exponent, Int64 best_ask_mantissa,
			int best_ask_exponent, DateTime now)
		{
			return AnalyticsInterop.update_matrix_levels_with_test(_matrix,
				best_bid_mantissa, best_bid_exponent, best_ask_mantissa, best_ask_exponent,
				(UInt64)((now - Epoch).TotalMilliseconds * 1000000.0));
		}

		/// <summary>
		/// Copies the native 4x4 ask matrix into a managed array one element at a time.
		/// </summary>
		public double[,] get_ask_matrix()
		{
			double[,] am = new double[4, 4];
			for (uint i = 0; i < 4; ++i)
				for (uint j = 0; j < 4; ++j)
					am[i, j] = AnalyticsInterop.get_ask_matrix_item(_matrix, i, j);

			return am;
		}

		public double[,] get_bid_matrix()
		{
			double[,] bm = new double[4, 4];
			for (uint i = 0; i < 4; ++i)
				for (uint j = 0; j < 4; ++j)
					bm[i, j] = AnalyticsInterop.get_bid_matrix_item(_matrix, i, j);

			return bm;
		}

		private static readonly DateTime Epoch = new DateTime(1970, 1, 1);
	}

	/// <summary>
	/// The MathNet spline and linear helpers expect x sorted ascending and y the same length as x.
	/// </summary>
	public static class Interpolation
	{
		// cubic spline interpolation with natural boundaries
		//	x, y are arrays with size more than 2
		//	returns the interpolation value
		public static double interp_spline(double t, double[] x, double[] y)
			=> MathNet.Numerics.Interpolation.CubicSpline.InterpolateBoundariesSorted(x, y,
				MathNet.Numerics.Interpolation.SplineBoundaryCondition.Natural, 0,
				MathNet.Numerics.Interpolation.SplineBoundaryCondition.Natural, 0).Interpolate(t);

		/// <summary>
		/// Uses the given first derivatives at both ends instead of natural zero-curvature ends.
		/// </summary>
		public static double interp_spline_derivs(double t, double[] x, double[] y, double dleft, double dright)
			=> MathNet.Numerics.Interpolation.CubicSpline.InterpolateBoundariesSorted(x, y,
				MathNet.Numerics.Interpolation.SplineBoundaryCondition.FirstDerivative, dleft,
				MathNet.Numerics.Interpolation.SplineBoundaryCondition.FirstDerivative, dright).Interpolate(t);

		/// <summary>
		/// Evaluates the polynomial with coefficient array poly at xval via MathNet.
		/// </summary>
		public static double interp_poly(double xval, double[] poly)
			=> MathNet.Numerics.Polynomial.Evaluate(xval, poly);

		public static double interp_linear(double t, double[] x, double[] y)
			=> MathNet.Numerics.Interpolation.LinearSpline.InterpolateSorted(x, y).Interpolate(t);

		public static double interp_quadratic(double t, double[] x, double[] y)
			=> quad_interp(x, y, t);

		/// <summary>
		/// Three-point Lagrange interpolation around the nearest interior node k, so k−1 and k+1
		/// always exist. It returns NaN for null, empty or mismatched arrays and uses linear
		/// interpolation for fewer than 3 points.
		/// </summary>
		static double quad_interp(double[] x, double[] y, double x_val)
		{
			if (y == null || x == null || x.Length == 0 || y.Length == 0 || x.Length != y.Length)
				return double.NaN;

			int n = x.Length;
			if (n < 3)
				return interp_linear(x_val, x, y);

			int k;

			// Outside the data it extrapolates with the first three or the last three points.
			if (x_val < x[0])
				k = 1;
			else if (x_val > x[(n - 1)])
				k = n - 2;
			else
			{
				// Binary search over indexes 1..n−2 brackets x_val between x[i] and x[j].
				int i = 1;
				int j = n - 2;
				while (j - i > 1)
				{
					k = j + i >> 1;
					if (x[k] > x_val)
						j = k;
					else
						i = k;
				}

				double x1 = x_val - x[i];
				double x2 = x[j] - x_val;
				// Centres the three points on whichever bracket end is closer to x_val. Example: x
				// = {0,1,2,3}, x_val = 1.2 gives i = 1, j = 2, and k = 1 because 1.2 is nearer 1.
				if (x2 > x1 && i > 0)
					k = i;
				else
					k = j;

				// if spacing is too small it will blow up
				if ((x[k + 1] - x[k]) * (x[k] - x[k - 1]) < 1e-7)
					return interp_linear(x_val, x, y);
			}

			// The three Lagrange basis terms; each one is 1 at its own node and 0 at the other
			// two.
			double f = y[k - 1] * (x_val - x[k]) * (x_val - x[(k + 1)]) / ((x[k - 1] - x[k]) * (x[k - 1] - x[(k + 1)]));
			return f + y[k] * (x_val - x[k - 1]) * (x_val - x[(k + 1)]) / ((x[k] - x[k - 1]) * (x[k] - x[(k + 1)])) +
			       y[(k + 1)] * (x_val - x[k - 1]) * (x_val - x[k]) / ((x[(k + 1)] - x[k - 1]) * (x[(k + 1)] - x[k]));
		}

		/// <summary>
		/// Blends the Taylor expansions from both ends, each weighted by the distance to the other
		/// end. Example: x1 = 0, x2 = 1, x = 0.25 weights f by 0.75 and g by 0.25.
		/// </summary>
		public static double weighted_mean_taylor_interp(double x1, double f1, double df1, double d2f1, double x2,
			double f2, double df2, double d2f2, double x)
		{
			double f = taylor_interp(x1, f1, df1, d2f1, x);
			double g = taylor_interp(x2, f2, df2, d2f2, x);

			return (f * Math.Abs(x2 - x) + g * Math.Abs(x1 - x)) / Math.Abs(x2 - x1);
		}

		public static double taylor_interp(double x1, double f1, double df1, double d2f1, double x)
			=> f1 + df1 * (x - x1) + d2f1 * Math.Pow(x - x1, 2.0) * 0.5;

		/// <summary>
		/// An exact grid hit returns y directly; points below x[0] or above the last x give NaN.
		/// Otherwise the two neighbours' second-order expansions are blended, which requires x
		/// sorted.
		/// </summary>
		public static double interp_taylor(double t, double[] x, double[] y, double[] dy, double[] dy2)
		{
			int index = Array.BinarySearch(x, t);
			if (index >= 0 && index < x.Length)
				return y[index];

			index = ~index;
			if (index == x.Length)
				return double.NaN;

			if (index == 0)
				return double.NaN;

			return weighted_mean_taylor_interp(x[index - 1], y[index - 1], dy[index - 1], dy2[index - 1],
				x[index], y[index], dy[index], dy2[index], t);
		}
	}

	/// <summary>
	/// Streaming count, mean, min, max, total, and the sums of 2nd, 3rd and 4th powers of
	/// deviations (_m2, _m3, _m4), from which variance, skewness and kurtosis are derived.
	/// </summary>
	public class Moments
	{
		public Moments()
		{
		}

		/// <summary>
		/// Resets min and max to their sentinels so that the next add replaces both.
		/// </summary>
		public void clear()
		{
			_n = 0;
			_m1 = _m2 = _m3 = _m4 = 0.0;
			_total = 0.0;
			_min = double.MaxValue;
			_max = double.MinValue;
			_last = double.NaN;
		}

		/// <summary>
		/// Feeds log returns of successive values; the first value only seeds _last, and clear()
		/// resets it, so the next series starts without linking to the previous one.
		/// </summary>
		public void add_return(double x)
		{
			if (!double.IsNaN(_last))
			{
				// Example: feeding 100 then 110 adds ln(1.1) ≈ 0.0953.
				double r = Math.Log(x / _last);
				this.add(r);
			}

			_last = x;
		}

		/// <summary>
		/// One-pass update of the central-moment sums.
		/// </summary>
		public void add(double x)
		{
			// Welford's algorithm
			_total += x;
			double n0 = _n;
			++_n;
			double d = x - _m1;
			double d_n = d / _n;
			double d_n2 = d_n * d_n;
			// w is the increase in _m2, d²·(n−1)/n. Example: adding 1 then 3 gives mean 2 and _m2
			// = 2, so variance() = 1.
			double w = d * d_n * n0;

			_m1 += d_n;
			// The order matters: _m4 uses the old _m3 and _m2, and _m3 uses the old _m2, so _m2
			// must be updated last.
			_m4 += w * d_n2 * (_n * _n - 3 * _n + 3) + 6 * d_n2 * _m2 - 4 * d_n * _m3;
			_m3 += w * d_n * (_n - 2) - 3 * d_n * _m2;
			_m2 += w;

			if (x < _min)
				_min = x;
			if (x > _max)
				_max = x;
		}

		public double total()
		{
			return _total;
		}

		public long num_samples
		{
			get { return _n; }
		}

		public double min()
		{
			return _min;
		}

		public double max()
		{
			return _max;
		}

		public double mean()
		{
			return _m1;
		}

		public double variance()
		{
			return (_n > 1) ? (_m2 / _n) : 0.0;
		}

		// this is unbiased estimator -- default is in fact a biased estimator
		public double unbiased_variance()
		{
			// Returns 0 unless there are at least 3 samples, even though the division by n − 1 is
			// defined at n = 2.
			return (_n > 2) ? (_m2 / (_n - 1)) : 0.0;
		}

		public double std_deviation()
		{
			return Math.Sqrt(variance());
		}

		public double unbiased_std_deviation()
		{
			return Math.Sqrt(unbiased_variance());
		}

		public double skewness()
		{
			// With all samples equal, _m2 is 0 and the division yields NaN or infinity; kurtosis
			// behaves the same way.
			return Math.Sqrt((double)_n) * _m3 / Math.Pow(_m2, 1.5);
		}

		public double kurtosis()
		{
			return (_n * _m4) / (_m2 * _m2) - 3.0;
		}

		/// <summary>
		/// Merges two sets of moment sums as if all samples had been added to one instance; two
		/// empty operands divide by zero and give NaN moments.
		/// </summary>
		public static Moments operator +(Moments a, Moments b)
		{
			Moments result = new Moments();
			result._n = a._n + b._n;

			double d = b._m1 - a._m1;
			double d2 = d * d;
			double d3 = d * d2;
			double d4 = d2 * d2;
			result._m1 = (a._n * a._m1 + b._n * b._m1) / result._n;
			result._m2 = a._m2 + b._m2 + d2 * a._n * b._n / result._n;

			result._m3 = a._m3 + b._m3 + d3 * a._n * b._n * (a._n - b._n) / (result._n * result._n);
			result._m3 += 3.0 * d * (a._n * b._m2 - b._n * a._m2) / result._n;

			result._m4 = a._m4 + b._m4 + d4 * a._n * b._n * (a._n * a._n - a._n * b._n + b._n * b._n) /
			             (result._n * result._n * result._n);
			result._m4 += 6.0 * d2 * (a._n * a._n * b._m2 + b._n * b._n * a._m2) / (result._n * result._n) +
			              4.0 * d * (a._n * b._m3 - b._n * a._m3) / result._n;

			return result;
		}

		public override string ToString()
		{
			return String.Format("Normal( mean {0}, std_dev {1} ) [min {2}, max {3} ] [numSamples={4}]",
				mean(), std_deviation(), _min, _max, num_samples);
		}

		long _n;
		double _m1, _m2, _m3, _m4;
		double _total;
		double _min = double.MaxValue;
		double _max = double.MinValue;
		double _last = double.NaN;
	}

	/// <summary>
	/// Moneyness is ln(K/F) measured in standard deviations, sigma·√bizt; rawk_from_moneyness is
	/// its inverse. Example: K 110, F 100, sigma 0.2, bizt 1 gives 0.477, and 100·exp(0.477·0.2) ≈
	/// 110.
	/// </summary>
	public static class Moneyness
	{
		private const double default_svr = 1.0;

		public static double rawk_from_moneyness(double x, double fwd, double sigma, double bizt,
			double svr = 1.0, double reffwd = 0.0)
		{
			// With svr ≠ 1, it finds the strike for x at fwd, takes that strike's moneyness
			// against reffwd, and moves x by svr times the difference before mapping back through
			// reffwd.
			if (svr != 1.0)
			{
				double _x1 = moneyness(rawk_from_moneyness(x, fwd, sigma, bizt, 1.0, 0.0),
					reffwd, sigma, bizt, 1.0, 0.0);
				return rawk_from_moneyness(x + svr * (_x1 - x), reffwd, sigma, bizt, 1.0, 0.0);
			}
			else
				return fwd * Math.Exp(x * sigma * Math.Sqrt(bizt));
		}

		/// <summary>
		/// With svr ≠ 1 the result is blended: svr = 0 gives moneyness against reffwd, svr = 1
		/// against fwd, and 0.5 halfway between.
		/// </summary>
		public static double moneyness(double rawk, double fwd, double sigma, double bizt, double svr = 1.0,
			double reffwd = 0.0)
		{
			if (svr != 1.0)
			{
				double _x0 = moneyness(rawk, reffwd, sigma, bizt, 1.0, 0.0);
				double _x1 = moneyness(rawk, fwd, sigma, bizt, 1.0, 0.0);
				return _x0 + svr * (_x1 - _x0);
			}
			else
				return Math.Log(rawk / fwd) / (sigma * Math.Sqrt(bizt));
		}
	}

	/// <summary>
	/// Running mean and sum of squared deviations that also supports removing a previously added
	/// value.
	/// </summary>
	public class NormalEstimator
	{
		public NormalEstimator()
		{
		}

		public void add(double x)
		{
			++_n;
			var mu2 = _mu + (x - _mu) / _n;
			// Uses the mean before and after the update, so _sq grows by (x − old mean)·(x − new
			// mean).
			_sq += (x - _mu) * (x - mu2);
			_mu = mu2;

			if (x < _min)
				_min = x;
			if (x > _max)
				_max = x;
		}

		public void delete(double x)
		{
			if (_n == 0)
				throw new ArgumentOutOfRangeException("No elements to delete");

			if (_n == 1)
			{
				_n = 0;
				_mu = 0.0;
				_sq = 0.0;
				return;
			}

			// Reverses add exactly. Example: after adding 2 and 4, mean is 3 and _sq is 2;
			// deleting 4 gives mean (6 − 4)/1 = 2 and _sq 2 − 1·2 = 0.
			var mu2 = (_n * _mu - x) / (_n - 1);
			_sq -= (x - _mu) * (x - mu2);
			_mu = mu2;
			--_n;
		}

		public long num_samples
		{
			get { return _n; }
		}

		public double mean()
		{
			return _mu;
		}

		public double variance()
		{
			return (_n > 1) ? (_sq / _n) : 0.0;
		}

		// this is unbiased estimator -- default is in fact a biased estimator
		public double unbiased_variance()
		{
			return (_n > 1) ? (_sq / (_n - 1)) : 0.0;
		}

		public double std_deviation()
		{
			return Math.Sqrt(variance());
		}

		public double unbiased_std_deviation()
		{
			return Math.Sqrt(unbiased_variance());
		}

		public override string ToString()
		{
			return String.Format("Normal( mean {0}, std_dev {1} ) [min {2}, max {3} ] [numSamples={4}]",
				mean(), std_deviation(), _min, _max, num_samples);
		}

		long _n;
		double _mu;
		double _sq;
		double _min = double.MaxValue;
		double _max = double.MinValue;
	}

	/// <summary>
	/// Standard normal density, CDF and inverse; the CDF is used by every pricer in BlackScholes.
	/// </summary>
	public static class Probability
	{
		public static double dN(double z)
		{
			return Math.Exp(-0.5 * z * z) * 0.3989422804014327;
		}

		public static double normal_pdf(double z)
		{
			// Beyond the cutoff it returns a small positive floor instead of underflowing to zero,
			// so callers that divide by the density stay finite.
			if (Math.Abs(z) > 37.61588707)
				return 2.2250738585134157E-308;

			return Probability.dN(z);
		}

		/// <summary>
		/// Inverts normal_cdf iteratively: at most 20 steps, stopping within 1e-15; x outside [0,1]
		/// returns 0. guess = 0 starts at ±0.67 on the side of x; otherwise zguess is used.
		/// </summary>
		public static double inverse_normal(double x, int guess, double zguess)
		{
			if (x > 1.0 || x < 0.0)
				return 0.0;

			// make a guess
			double z;
			if (0 == guess)
				z = (x > 0.5) ? 0.67d : -0.67d;
			else
				z = zguess;

			double the_cdf = Probability.normal_cdf(z);

			int iter = 0;
			while (Math.Abs(the_cdf - x) > 1e-15 && iter < 20)
			{
				double deltaz = (z * (x - the_cdf)) / dN(z);
				// The step divides by z, so a start of exactly 0 produces NaN and triggers the
				// retry below.
				z += deltaz * (1 + deltaz * (0.5 + deltaz * 5 / 16)) / z;

				the_cdf = Probability.normal_cdf(z);
				++iter;
			}

			// Retries once from the default guess when the caller's guess diverged to NaN; with
			// guess = 0 there is no retry.
			if (double.IsNaN(z) && 0 != guess)
				return Probability.inverse_normal(x, 0, 0.0);

			return z;
		}

		static readonly double MAXSTD = 37.5193793471444;
		static readonly double MinNormCDF = 2.2250738585152e-308;

		/// <summary>
		/// Computes the tail probability for |x| and flips it for positive x.
		/// </summary>
		public static double normal_cdf(double x)
		{
			var z = Math.Abs(x);
			double F = MinNormCDF;

			// Beyond MAXSTD the tail stays at MinNormCDF, so the result never reaches exactly 0 or
			// 1. Inside it, one branch uses a rational approximation and the other a continued
			// fraction, split at a fixed threshold.
			if (z < MAXSTD)
			{
				double y, t, g0;
				y = Math.Exp(-0.5 * z * z);
				if (z < 7.07106781186547)
				{
					t = 0.0352624965998911 * z + 0.700383064443688;
					t = t * z + 6.37396220353165;
					t = t * z + 33.912866078383;
					t = t * z + 112.079291497871;
					t = t * z + 221.213596169931;
					g0 = t * z + 220.206867912376;
					F = y * g0;
					t = 0.0883883476483184 * z + 1.75566716318264;
					t = t * z + 16.064177579207;
					t = t * z + 86.7807322029461;
					t = t * z + 296.564248779674;
					t = t * z + 637.333633378831;
					t = t * z + 793.826512519948;
					t = t * z + 440.413735824752;
					F = F / t;
				}
				else
				{
					t = z + 0.65;
					t = z + 4 / t;
					t = z + 3 / t;
					t = z + 2 / t;
					t = z + 1 / t;
					F = y / (t * 2.506628274631);
				}
			}

			// Symmetry: N(x) = 1 − N(−x).
			if (x > 0.0) F = 1.0 - F;

			return F;
		}
	}

	public static class VegaFactor
	{
		/// <summary>
		/// Exponential blend that returns vol1 at date1 and vol2 at date2 and clamps outside them.
		/// Equal dates return vol1.
		/// </summary>
		public static double interpolate_vol_dates(double target_date, double date1, double date2, double vol1,
			double vol2)
		{
			if (date1 == date2 || date1 > target_date)
				return vol1;
			else if (date2 < target_date)
				return vol2;
			else
			{
				// At target = date2, x = 0 and the formula gives (−vol1 + vol1 − vol2 + e·vol2)/(e
				// − 1) = vol2; at target = date1, x = 1 and it gives vol1.
				double x = (date2 - target_date) / (date2 - date1);
				return (-vol1 + (vol1 - vol2) * Math.Exp(x) + Math.E * vol2) / (Math.E - 1.0);
			}
		}

		/// <summary>
		/// Marked obsolete as an error, so any call to this method or to interpolate_vol fails to
		/// compile.
		/// </summary>
		[Obsolete("use the c++", true)]
		public static double interpolate_vol_array(double[] x, double[] y, double x_val)
		{
			if (y == null || x == null || x.Length == 0 || y.Length == 0 || x.Length != y.Length)
				return double.NaN;

			int n = x.Length;
			if (n < 3)
				return Interpolation.interp_linear(x_val, x, y);

			int i = 0;
			int j = n - 1;
			int k = 0;
			while (j - i > 1)
			{
				k = j + i >> 1;
				if (x[k] > x_val) j = k;
				else i = k;
			}

			return interpolate_vol(x[i], y[i], x[j], y[j], x_val);
		}

		[Obsolete("use the c++", true)]
		public static double interpolate_vol(double t1, double vol1, double t2, double vol2, double t)
		{
			if (t1 == t2 || t1 > t)
				return vol1;
			else if (t2 < t)
				return vol2;
			else
			{
				double x = (t2 - t) / (t2 - t1);
				return (-vol1 + (vol1 - vol2) * Math.Exp(x) + Math.E * vol2) / (Math.E - 1.0);
			}
		}

		// takes care of limits, just to clamp and ensure no nan/infinity
		public static double vega_factor_shortcut(double normal_bizt, double normal_vol, double current_bizt,
			double current_vol)
		{
			// Flooring both times at 0.001 keeps the square roots and the vega ratio finite.
			normal_bizt = Math.Max(normal_bizt, 0.001);
			current_bizt = Math.Max(current_bizt, 0.001);
			double[] _fwd = {1.0};
			double[] normal_vegas;
			// Both vegas are ATM with forward and strike 1 and zero rate. Example: at vol 0.2,
			// times 1 and 0.25 give a ratio of about 2, close to √(1/0.25); the result is capped
			// at 15.
			BlackScholes.vega(_fwd[0], _fwd, 0, new double[] {normal_vol}, normal_bizt, 0, out normal_vegas);

			double[] cur_vegas;
			BlackScholes.vega(_fwd[0], _fwd, 0, new double[] {current_vol}, current_bizt, 0, out cur_vegas);

			// note: the factor is capped at 15x
			return Math.Min(normal_vegas[0] / cur_vegas[0], 15);
		}

		// takes care of limits, just to clamp and ensure no nan/infinity
		public static double vega_factor_normal(double normal_bizt, double normal_vol, double current_bizt,
			double current_vol)
		{
			normal_bizt = Math.Max(normal_bizt, 0.001);
			current_bizt = Math.Max(current_bizt, 0.001);
			// Ratio of the two Bachelier ATM vegas at the floored times, capped at 15 like the
			// shortcut.
			double normal_vegas = quick.analytics.Bachelier.bach_atm_vega(0, normal_bizt);
			double cur_vegas = quick.analytics.Bachelier.bach_atm_vega(0, current_bizt);

			// note: the factor is capped at 15x
			return Math.Min(normal_vegas / cur_vegas, 15);
		}
	}
}

namespace briribex.analytics
{
	using System;
	using CommandLine;

	/// <summary>
	/// This is a class used to parse the Command Line for all options for the a command called
	///     vol - Vol Service from main interface
	/// All options needed are placed here. For a complete guide see
	///     http://commandlineparser.codeplex.com/
	/// </summary>
	[Verb("vol", false, HelpText = "Vol Service command")]
	public class VolCommandOptions
	{
		/// <summary>
		/// Options bound by CommandLineParser under the vol verb; none are required, so defaults
		/// apply when a flag is absent.
		/// </summary>
		[Option('!', "server", Required = false, Default = false, HelpText = "Run HistoricalData Server")]
		public bool server { get; set; }

		[Option('u', "user", Required = false, Default = "briribex", HelpText = "User to log into market data")]
		public string user { get; set; }

		[Option('d', "password", Required = false, Default = "", HelpText = "password for market data entitlement")]
		public string password { get; set; }

		/// <summary>
		/// Formats the parsed option values through Stringizer.
		/// </summary>
		public override string ToString()
			=> Stringizer.to_string(this);
	}
}
