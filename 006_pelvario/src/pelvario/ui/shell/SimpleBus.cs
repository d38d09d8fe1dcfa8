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
    /// reaches the subscribers of that tag at the time of the post, on the posting thread. The
    /// securities map is state, not a command: a later subscriber (a window opened later, the
    /// callers that await its first value) gets the last map posted.
    /// </summary>
    [Export(typeof(IBus))]
    public class SimpleBus : IBus
    {
        readonly ConcurrentDictionary<object, object> _subjects = new ConcurrentDictionary<object, object>();

        ISubject<T> _subject<T>(ITag<T> tag) =>
            (ISubject<T>)_subjects.GetOrAdd(tag, _ => Subject.Synchronize(ReferenceEquals(tag, pelvario.spark.SparkTags.SecuritiesTag) ? new ReplaySubject<T>(1) : (ISubject<T>)new Subject<T>()));

        public IObservable<T> subscribe<T>(ITag<T> tag) => _subject(tag).AsObservable();

        public void post<T>(ITag<T> tag, T data) => _subject(tag).OnNext(data);
    }
}
