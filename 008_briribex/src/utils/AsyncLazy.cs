using System;
using System.Threading.Tasks;

namespace briribex.utils
{
    /// <summary>
    /// A replacement for Lazy{T} that can be used to perform a lazy async operation.
    /// </summary>
    /// <remarks>Lazy methods will block on additional attempts to get the value. This one will not.</remarks>
    /// <typeparam name="T">Lazy operation return result.</typeparam>
    public class AsyncLazy<T> : Lazy<Task<T>>
    {
        /// <summary>
        /// Value returns a started task at once, so callers wait by awaiting that task.
        /// </summary>
        public AsyncLazy(Func<T> valueFactory) :
            base(() => Task.Factory.StartNew(valueFactory))
        { }

        /// <summary>
        /// StartNew yields a nested task, and Unwrap makes one task that finishes with the inner
        /// one.
        /// </summary>
        public AsyncLazy(Func<Task<T>> taskFactory) :
            base(() => Task.Factory.StartNew(taskFactory).Unwrap())
        { }
    }
}
