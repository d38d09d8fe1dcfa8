/*
 * An enumerable, change-notifying collection of LogViewerMessage-derived logs that grows through
 * AddLog.
 */
using System.Collections.Generic;

namespace pelvario.ui.controls
{
    public interface ILogViewerCollection<T> : IEnumerable<T>, System.Collections.Specialized.INotifyCollectionChanged where T : LogViewerMessage
    {
        void AddLog(T log);
    }
}
