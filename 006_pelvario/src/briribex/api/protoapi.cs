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
}
