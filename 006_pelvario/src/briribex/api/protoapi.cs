namespace briribex.api
{
    public interface ISubscribe
    {
        /// <summary>
        /// Each tag fixes the element type of the stream it yields.
        /// </summary>
        System.IObservable<T> subscribe<T>(ITag<T> tag);
    }

    public interface IPost
    {
        /// <summary>
        /// The tag's type parameter ties the posted data to the same type a subscriber of that tag
        /// receives.
        /// </summary>
        void post<T>(ITag<T> tag, T data);
    }

    public static class PostExtensions
    {
        /// <summary>
        /// Posts the tag with no data (its type's default), as a signal.
        /// </summary>
        public static void post<T>(this IPost bus, ITag<T> tag) => bus.post(tag, default(T));
    }
}
