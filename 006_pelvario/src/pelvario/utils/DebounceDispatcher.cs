using System;
using System.Windows.Threading;

namespace pelvario.utils
{
    /// <summary>
    /// Holds one pending timer per instance. Debounce and Throttle share it, so a call to either
    /// cancels the action the other scheduled.
    /// </summary>
    public class DebounceDispatcher {
        /// <summary>
        /// Starts a year back, so the first Throttle call waits the full interval.
        /// </summary>
        private DateTime timerStarted { get; set; } = DateTime.UtcNow.AddYears(-1);

        DispatcherTimer timer;

        public void Debounce(int interval, Action<object> action
                         , object param = null
                         , DispatcherPriority priority = DispatcherPriority.ApplicationIdle
                         , Dispatcher disp = null) {
            // kill pending timer and pending ticks
            timer?.Stop();
            timer = null;

            if (disp is null) {
                // CurrentDispatcher belongs to the calling thread. Call from the UI thread unless
                // a dispatcher is passed in.
                disp = Dispatcher.CurrentDispatcher;
            }

            // timer is recreated for each event and effectively
            // resets the timeout. Action only fires after timeout has fully
            // elapsed without other events firing in between
            timer = new DispatcherTimer(TimeSpan.FromMilliseconds(interval),
                                        priority,
                                        (s, e) => {

                                            // A tick arriving after the pending timer was cleared
                                            // does nothing.
                                            if (timer is null) {
                                                return;
                                            }

                                            timer?.Stop();
                                            timer = null;
                                            action.Invoke(param);
                                        }, disp);
            timer.Start();
        }

        public void Throttle(int interval, Action<object> action,
                             object param = null,
                             DispatcherPriority priority = DispatcherPriority.ApplicationIdle,
                             Dispatcher disp = null) {
            // kill pending timer and pending ticks
            timer?.Stop();
            timer = null;

            if (disp is null) {
                disp = Dispatcher.CurrentDispatcher;
            }

            var now = DateTime.UtcNow;
            // Shortens the wait by the time since the previous call. With interval 300 and a
            // previous call 100 ms ago, the timer runs for 200 ms.
            if (now.Subtract(timerStarted).TotalMilliseconds < interval) {
                interval -= (int)now.Subtract(timerStarted).TotalMilliseconds;
            }

            // timer is recreated for each event and effectively
            // resets the timeout. Action only fires after timeout has fully
            // elapsed without other events firing in between
            timer = new DispatcherTimer(TimeSpan.FromMilliseconds(interval),
                                        priority,
                                        (s, e) => {
                                            if (timer is null) {
                                                return;
                                            }

                                            timer?.Stop();
                                            timer = null;
                                            action.Invoke(param);
                                        }, disp);
            timer.Start();
            // Recorded on every call, including calls whose pending action was cancelled.
            timerStarted = now;
        }
    }
}
