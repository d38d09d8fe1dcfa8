namespace System.Collections.Specialized
{
    public static class NotifyCollectionChangedExtensions
    {
        /// <summary>
        /// Adds the handler to CollectionChanged until the result is disposed.
        /// </summary>
        public static IDisposable Subscribe(this INotifyCollectionChanged source, NotifyCollectionChangedEventHandler handler)
        {
            source.CollectionChanged += handler;
            return pelvario.Disposable.Create(() => source.CollectionChanged -= handler);
        }
    }
}
