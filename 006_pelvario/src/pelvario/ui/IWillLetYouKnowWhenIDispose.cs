/*
 * Declares an OnDisposed event and an extension that ties the lifetime of another disposable to
 * it.
 */
using System;

namespace pelvario.ui
{
    public interface IWillLetYouKnowWhenIDispose
    {
        event Action<bool> OnDisposed;
    }
}

namespace pelvario.ui
{
    public static class WillLetYouKnowWhenIDisposeExtensions
    {
        /// <summary>Disposes d when source reports its disposal; disposing the result unhooks.</summary>
        public static IDisposable SubscribeDisposed(this IWillLetYouKnowWhenIDispose source, IDisposable d)
        {
            // The bool argument is ignored, so d is disposed whichever value the event carries.
            Action<bool> on_disposed = _ => d.Dispose();
            source.OnDisposed += on_disposed;
            // Disposing the returned handle only removes the handler and does not dispose d.
            return System.Reactive.Disposables.Disposable.Create(() => source.OnDisposed -= on_disposed);
        }
    }
}
