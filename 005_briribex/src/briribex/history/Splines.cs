/*
 * Turns a series of level points into smoothed curves and extends each curve past its last time.
 * get_sma_spline_points uses a trailing moving average, get_kalman_spline_points a one-dimensional
 * Kalman filter, and get_cubic_spline_points a cubic spline sampled on a denser grid. Each then
 * appends extrapolated points from Interpolation.taylor_interp. That call is fed a slope and
 * curvature taken either from the last three smoothed points through calc_derivatives or from the
 * spline itself through get_spline_taylor_basis.
 */
using MathNet.Numerics;
using MathNet.Numerics.Interpolation;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using briribex.analytics;
using briribex.config;
using pelvario.config;

namespace briribex.history
{
    public static class Splines
    {
        public static List<SplinePoint> get_sma_spline_points(List<LevelPoint> l_points, int sma_window, int extra_steps)
        {
            var points = new List<SplinePoint>();

            // Fewer than ten points yields an empty list; the check also guarantees the three
            // points that calc_derivatives reads.
            if (l_points.Count < 10)
            {
                return points;
            }
            var x_arr = l_points.Select(v => v.r_time).ToArray();
            var y_arr = Array.ConvertAll(l_points.Select(v => v.size).ToArray(), item => (double) item);

            for (int i = 0; i < x_arr.Length; ++i)
            {
                // Trailing average over at most sma_window points ending at i. Near the start
                // fewer points exist, so with a window of 3 the point at i = 1 is (y[1] + y[0]) /
                // 2 and the first point stays unsmoothed.
                double y = 0; long total_weight = 0;
                for (int j = 0; j < sma_window; j++)
                {
                    if (i >= j)
                    {
                        y += y_arr[i - j];
                        total_weight += 1;
                    }
                }
                var point = new SplinePoint
                {
                    time = x_arr[i],
                    size = y/total_weight
                };
                points.Add(point);
            }

            var total_len = l_points[l_points.Count - 1].r_time - l_points[0].r_time;
            var total_n_points = l_points.Count;
            // The extrapolation step is the full time span divided by the point count rather than
            // by the number of gaps, so 10 points over 90 time units give a step of 9.
            var step = total_len / total_n_points;
            var y0 = points[points.Count - 1].size;
            var x0 = points[points.Count - 1].time;

            calc_derivatives(points, out var df1, out var df2);

            // Adds up to extra_steps points. The first negative prediction is clamped to a size-0
            // point and ends the extension. A prediction at or above 1.5 times the last smoothed
            // size is dropped, but later steps are still tried.
            for (int i = 1; i < extra_steps + 1; ++i)
            {
                var x_i = x0 + i * step;
                var y_i = Interpolation.taylor_interp(x0, y0, df1, df2, x_i);
                
                if ( y_i < 0)
                {
                    var point = new SplinePoint
                    {
                        time = x_i,
                        size = 0
                    };
                    points.Add(point);
                    break;
                }

                if (y_i < 1.5 * y0)
                {
                    var point = new SplinePoint
                    {
                        time = x_i,
                        size = y_i
                    };
                    points.Add(point);
                }
            }

            return points;
        }

        public static List<SplinePoint> get_cubic_spline_points( List<LevelPoint> l_points, int extra_steps )
        {
            var points = new List<SplinePoint>();

            var x_arr = l_points.Select( v => v.r_time ).ToArray();
            var y_arr = Array.ConvertAll( l_points.Select( v => v.size ).ToArray(), item => ( double )item );
            if (x_arr.Length < 2)
            {
                return points;
            }

            var total_len = x_arr[ x_arr.Length - 1 ] - x_arr[ 0 ];
            // The dense grid has ten steps per input point. It is added to the original times and
            // sorted, so the output holds both the knots and the grid values.
            var total_n_points = x_arr.Length*10;
            var step = total_len/total_n_points;

            var x_new_all = l_points.Select( v => v.r_time ).ToList();

            for (int i = 0; i <= total_n_points; ++i)
            {
                // Grid values run from 0 up to total_len in increments of step.
                x_new_all.Add(step*i);
            }

            var sorted_x = x_new_all.ToArray();
            Array.Sort(sorted_x);
            foreach (var x in sorted_x)
            {
                var y = Interpolation.interp_spline( x, x_arr, y_arr );
                var point = new SplinePoint
                {
                    time = x,
                    size = y
                };
                points.Add( point );
            }

            // The extension starts from the last raw size, with slope and curvature taken from the
            // spline at the last knot.
            get_spline_taylor_basis(l_points, out var y0, out var df1, out var df2);

            var cur_max = x_arr[x_arr.Length - 1];

            // This loop starts at 1 and stops before extra_steps, so it adds extra_steps - 1
            // points. Unlike the other two methods, it neither clamps negative values nor drops
            // large ones.
            for( var i = 1; i < extra_steps; i++ )
            {
                var x_i = cur_max + i*step;
                var y_i = Interpolation.taylor_interp( cur_max, y_arr[ x_arr.Length - 1 ], df1, df2, x_i );
                var point = new SplinePoint
                {
                    time = x_i,
                    size = y_i
                };
                points.Add( point );
            }

            return points;
        }

        public static List<SplinePoint> get_kalman_spline_points( List<LevelPoint> l_points, int extra_steps, double q_val, double r_val = 1)
        {
            var points = new List<SplinePoint>();

            if (l_points.Count < 10)
            {
                return points;
            }

            var m_builder = MathNet.Numerics.LinearAlgebra.Matrix<double>.Build;
            var v_builder = MathNet.Numerics.LinearAlgebra.Vector<double>.Build;

            // All matrices are 1x1: state and measurement are the single size value, with identity
            // transition and observation. q_val and r_val fill the last two matrices passed to
            // KalmanFilter.
            var x0 = v_builder.Dense(1);
            var P0 = m_builder.DenseDiagonal(1, 1);
            var F = m_builder.DenseDiagonal(1, 1);
            var H = m_builder.DenseDiagonal(1, 1);
            var Q = m_builder.DenseDiagonal(1, 1);
            var R = m_builder.DenseDiagonal(1, q_val);
            var Rs = m_builder.DenseDiagonal(1, r_val);

            // Without this line the state would start at zero, the value that Dense(1) holds.
            x0[0] = (double) l_points[0].size;
            var kalmanFilter = new KalmanFilter( x0, P0, F, H, Q, R, Rs );

            foreach (var t in l_points)
            {
                var measurement = v_builder.Dense( 1 );
                // The measurement passes through an int cast, which truncates size if it has a
                // fractional part.
                measurement[ 0 ] = ( int )t.size;
                var x = kalmanFilter.step( measurement );

                var point = new SplinePoint
                {
                    time = t.r_time,
                    size = x[0]
                };
                points.Add( point );
            }

            // The extension works as in get_sma_spline_points: the step is the span divided by the
            // point count, a negative prediction ends the series at size 0, and values at or above
            // 1.5 times the last filtered size are dropped.
            var total_len = l_points[ l_points.Count - 1 ].r_time - l_points[ 0 ].r_time;
            var total_n_points = l_points.Count;
            var step = total_len / total_n_points;
            var y0 = points[points.Count - 1].size;
            var t0 = points[points.Count - 1].time;

            calc_derivatives(points, out var df1, out var df2);

            for (int i = 1; i < extra_steps + 1; ++i)
            {
                var x_i = t0 + i * step;
                var y_i = Interpolation.taylor_interp(t0, y0, df1, df2, x_i);

                if ( y_i < 0)
                {
                    var point = new SplinePoint
                    {
                        time = x_i,
                        size = 0
                    };
                    points.Add(point);
                    break;
                }

                if (y_i < 1.5 * y0)
                {
                    var point = new SplinePoint
                    {
                        time = x_i,
                        size = y_i
                    };
                    points.Add(point);
                }
            }
            return points;
        }

        /// <summary>
        /// Fits a cubic spline with parabolically terminated ends through all points and reports
        /// its value, slope and second derivative at the last time. Fewer than two points give
        /// zeros. InterpolateBoundariesSorted expects times in ascending order and does not sort
        /// them.
        /// </summary>
        private static void get_spline_taylor_basis(List<LevelPoint> l_points, out double f, out double df1, out double df2)
        {
            var x_arr = l_points.Select( v => v.r_time ).ToArray();
            var y_arr = Array.ConvertAll( l_points.Select( v => v.size ).ToArray(), item => ( double )item );
            if (x_arr.Length < 2)
            {
                f = 0;
                df1 = 0;
                df2 = 0;
                return;
            }
            var spline = CubicSpline.InterpolateBoundariesSorted( x_arr, y_arr, SplineBoundaryCondition.ParabolicallyTerminated,
                                                                    0, SplineBoundaryCondition.ParabolicallyTerminated, 0 );
            f = spline.Interpolate( x_arr[ x_arr.Length - 1 ] );
            df1 = spline.Differentiate( x_arr[ x_arr.Length - 1 ] );
            df2 = spline.Differentiate2( x_arr[ x_arr.Length - 1 ] );
        }

        /// <summary>
        /// Uses backward differences over the last three points, which must exist: the slope over
        /// the last gap, and the change in slope divided by the last gap. For sizes 1, 3, 7 at
        /// times 0, 1, 2 this gives df1 = 4, df1_b = 2 and df2 = 2.
        /// </summary>
        private static void calc_derivatives( List<SplinePoint> points, out double df1, out double df2 ) 
        {
            df1 = ( points[ points.Count - 1 ].size -  points[ points.Count - 2 ].size ) / 
                    ( points[ points.Count - 1 ].time -  points[ points.Count - 2 ].time );

            var df1_b = ( points[ points.Count - 2 ].size -  points[ points.Count - 3 ].size ) / 
                        ( points[ points.Count - 2 ].time -  points[ points.Count - 3 ].time );

            df2 = ( df1-df1_b ) / 
                    ( points[ points.Count - 1 ].time -  points[ points.Count - 2 ].time );
        }
    }
}
