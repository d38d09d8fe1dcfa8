using System;
using System.Collections.Generic;

namespace pelvario.ui
{
    using briribex.shell;

    // module-level notifier, no customization of a window style, simple toast notification or sound alert
    internal interface INotifier: IDisposable
    {
        /// <summary>
        /// Toasts and sounds arrive together in a single call.
        /// </summary>
        void notify(IReadOnlyCollection<IToastNotification> notifications, IReadOnlyCollection<SoundNotification> sounds);
    }
}
