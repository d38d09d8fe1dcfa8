/*
 * Turns WPF callbacks into awaitable tasks. RunAsync completes when a storyboard raises Completed,
 * and FromEvent completes with the first two arguments of a named event. Each method subscribes
 * before starting or waiting and unsubscribes in finally, so the handler is detached once the task
 * ends.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Animation;

namespace pelvario.ui
{
    public static class AsyncExtensions
    {
        public static async Task RunAsync(this Storyboard sb)
        {
            var tcs = new TaskCompletionSource<object?>();

            EventHandler handler = (s, e) => tcs.TrySetResult(null);

            try
            {
                // Subscribing before Begin ensures the task still completes for a storyboard that
                // finishes immediately.
                sb.Completed += handler;
                sb.Begin();

                await tcs.Task;
            }
            finally
            {
                sb.Completed -= handler;
            }
        }

        public static async Task<Tuple<T1, T2>> FromEvent<T1, T2>(this DependencyObject target, string event_name)
        {
            // The event is looked up by name on the runtime type, and an unknown name yields null,
            // which makes the next line throw.
            var evt = target.GetType().GetEvent(event_name);
            var evt_type = evt.EventHandlerType;

            var tcs = new TaskCompletionSource<Tuple<T1, T2>>();
            Action<T1, T2> callback = (a, b) => tcs.TrySetResult(Tuple.Create(a, b));
            // Builds a delegate of the event's own handler type that targets the callback's Invoke
            // method, so the handler must take exactly (T1, T2) or CreateDelegate throws.
            var handler = Delegate.CreateDelegate(evt_type, callback, nameof(Action<T1, T2>.Invoke));
            try
            {
                evt.AddEventHandler(target, handler);
                await tcs.Task;
                return tcs.Task.Result;
            }
            finally
            {
                evt.RemoveEventHandler(target, handler);
            }
        }
    }
}
