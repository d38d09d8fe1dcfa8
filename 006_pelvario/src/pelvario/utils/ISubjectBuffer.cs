using System;
using System.Reactive.Subjects;

namespace pelvario.utils
{
    /// <summary>
    /// A subject whose updates can be held back: while a buffer_updates request is open they are
    /// merged and published once when the last request is released; while a suspend_updates
    /// request is open they are merged and not published on release.
    /// </summary>
    internal interface ISubjectBuffer<T> : ISubject<T>
    {
        IDisposable buffer_updates();
        IDisposable suspend_updates();
    }
}
