namespace pelvario.spark
{
    /// <summary>
    /// One value for each sign of a number: positive, zero, negative and NaN.
    /// </summary>
    internal class SignedDataStore<T>
    {
        readonly T _positive, _zero, _negative, _nan;

        public SignedDataStore(T positive, T zero, T negative, T nan)
        {
            _positive = positive;
            _zero = zero;
            _negative = negative;
            _nan = nan;
        }

        public T get(double value) => double.IsNaN(value) ? _nan : value > 0 ? _positive : value < 0 ? _negative : _zero;
    }
}
