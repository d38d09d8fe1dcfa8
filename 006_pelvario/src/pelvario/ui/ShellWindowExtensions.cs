using System;
using System.ComponentModel;
using System.Reactive.Linq;
using System.Threading.Tasks;
using pelvario.ui.shell;

namespace pelvario.ui
{
    static class ShellWindowExtensions
    {
        /// <summary>The title the user sees (ShellWindowVM.Title: the tab's own name when it is renamed, else the window's Title).</summary>
        public static IObservable<string> literal_title_source(this IShellWindow window, ShellWindowVM shell_window_vm) =>
            Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
                    h => shell_window_vm.PropertyChanged += h, h => shell_window_vm.PropertyChanged -= h)
                .Where(e => e.EventArgs.PropertyName == nameof(ShellWindowVM.Title))
                .Select(_ => shell_window_vm.Title)
                .StartWith(shell_window_vm.Title)
                .DistinctUntilChanged();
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
