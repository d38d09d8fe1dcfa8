namespace briribex.api
{
    /// <summary>
    /// A bus key: the type parameter fixes the payload type (see pelvario.spark.SparkTags).
    /// </summary>
    public interface ITag<T>
    {
    }

    /// <summary>
    /// The shell's in-process message bus.
    /// </summary>
    public interface IBus : ISubscribe, IPost
    {
    }
}
