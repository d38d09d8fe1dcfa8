using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using pelvario.ui.shell;

namespace pelvario.ui
{
    static class ShellWindowExtensions
    {
        /// <summary>The title the user sees: the tab's own name when it is renamed, else the window's Title.</summary>
        public static IObservable<string> literal_title_source(this IShellWindow window, ShellWindowVM shell_window_vm) =>
            Observable.Create<string>(o =>
            {
                Action push = () => o.OnNext(shell_window_vm?.HasCustomTitle == true ? shell_window_vm.TitleOverride : window.Title);
                Action<string> on_override = _ => push();
                window.TitleChanged += push;
                if (shell_window_vm != null) shell_window_vm.TitleOverrideChanged += on_override;
                push();
                return () =>
                {
                    window.TitleChanged -= push;
                    if (shell_window_vm != null) shell_window_vm.TitleOverrideChanged -= on_override;
                };
            }).DistinctUntilChanged();
    }

    static class Wait
    {
        /// <summary>Polls condition every poll_ms until it holds or timeout passes; returns whether it held.</summary>
        public static async Task<bool> until_true(Func<bool> condition, TimeSpan timeout, int poll_ms)
        {
            var end = DateTime.UtcNow + timeout;
            while (!condition())
            {
                if (DateTime.UtcNow >= end) return false;
                await Task.Delay(poll_ms);
            }
            return true;
        }
    }
}
