/*
 * A linear Kalman filter. x and p hold the state estimate and its covariance between calls, a is
 * the transition, b the control input, h the observation mapping, and q and r the process and
 * measurement noise covariances.
 */
using MathNet.Numerics.LinearAlgebra;

namespace briribex.history
{
     public class KalmanFilter
    {
        private Vector<double> _x;
        private Matrix<double> _p;
        private readonly Matrix<double> _a, _q, _b, _h, _r;

        public KalmanFilter(Vector<double> x, Matrix<double> p,
            Matrix<double> a, Matrix<double> b,
            Matrix<double> h, Matrix<double> q,
            Matrix<double> r)
        {
            _x = x;
            _p = p;
            _a = a;
            _b = b;
            _h = h;
            _q = q;
            _r = r;
        }

        /// <summary>
        /// Predicts, then corrects with measurement z. Example with every matrix 1 except q = 0: x
        /// 0, p 1 and z 2 give S 2, gain 0.5, x 1 and p 0.5.
        /// </summary>
        public Vector<double> step(Vector<double> z, Vector<double> u = null)
        {
            predict(u);
            update(z);
            return _x;
        }

        private void predict(Vector<double> u)
        {
            if (u != null)
            {
                _x = _a * _x + _b * u;
            }
            else
            {
                _x = _a * _x;
            }

            _p = _a * _p * _a.Transpose() + _q;
        }

        private void update(Vector<double> z)
        {
            var y = _h * _x;
            var s1 = _r + _h * _p * _h.Transpose();
            var k = _p * _h.Transpose() * s1.Inverse();
            _x = _x + k * (z - y);
            _p = _p - k * s1 * k.Transpose();
        }
    }
}
