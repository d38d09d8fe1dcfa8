/*
 * Turns an ErrorsChanged subscription into a disposable that removes the handler when disposed, so
 * it can be grouped and released like other subscriptions.
 */
using System;
using System.ComponentModel;

namespace pelvario.ui.shell
{
  [Browsable(false)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  static class NotifyDataErrorInfoExtensions
  {
    public static System.IDisposable subscribe_errors_changed( this INotifyDataErrorInfo self, EventHandler<DataErrorsChangedEventArgs> callback)
    {
      self.ErrorsChanged += callback;
      return System.Reactive.Disposables.Disposable.Create(() => self.ErrorsChanged -= callback);
    }
}
}
