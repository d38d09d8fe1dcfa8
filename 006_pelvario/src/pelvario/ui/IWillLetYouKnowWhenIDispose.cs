using System;

namespace pelvario.ui
{
    public interface IWillLetYouKnowWhenIDispose
    {
        /// <summary>
        /// Subscribers should unhook once this fires.
        /// </summary>
        event Action<bool> OnDisposed;
    }
}
