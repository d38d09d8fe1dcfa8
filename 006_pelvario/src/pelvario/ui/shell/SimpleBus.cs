using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using briribex.api;

namespace pelvario.ui.shell
{
    /// <summary>
    /// The shell's in-process publish/subscribe bus: one synchronized subject per tag; a post
    /// reaches the subscribers of that tag at the time of the post, on the posting thread.
    /// </summary>
    [Export(typeof(IBus))]
    public class SimpleBus : IBus
    {
        readonly ConcurrentDictionary<object, object> _subjects = new ConcurrentDictionary<object, object>();

        ISubject<T> _subject<T>(ITag<T> tag) =>
            (ISubject<T>)_subjects.GetOrAdd(tag, _ => Subject.Synchronize(new Subject<T>()));

        public IObservable<T> subscribe<T>(ITag<T> tag) => _subject(tag).AsObservable();

        public void post<T>(ITag<T> tag, T data) => _subject(tag).OnNext(data);
    }
}
