/*
 * Lets a plain action join a CompositeDisposable, so it runs when the composite is disposed.
 */
using System.Reactive.Disposables;

namespace pelvario.utils
{
    internal static class CompositeDisposableExtensions {
        public static void Add(this CompositeDisposable composite_disposable, System.Action dispose_action) {
            composite_disposable.Add(Disposable.Create(dispose_action));
        }
    }
}
