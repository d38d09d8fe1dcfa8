namespace pelvario.spark
{
    // wraps Immutable property of class TSource
    internal interface IImmutablePropertyWrapperVM<TSource, TValue>
    {
        /// <summary>
        /// Callers keep the returned TSource. With an immutable property, the update comes back as
        /// a new source.
        /// </summary>
        TSource update_source(TSource curr, TValue value);
        void load_from(TValue value);
    }
}
