/*
 * Base classes for behaviours that follow a FrameworkElement's lifetime, plus property-changed
 * callbacks that swap them. Initialize subscribes to Loaded and Unloaded and runs the hooks, and
 * Dispose unsubscribes. Derived classes override OnInitialized, OnLoaded, OnUnloaded and
 * OnDisposed. The helper callbacks let a dependency property holding a behaviour dispose the old
 * value and initialize the new one.
 */
using System;
using System.Windows;

namespace pelvario.ui
{
    /// <summary>
    /// A behaviour that lives with an element: once initialized it follows the element's Loaded and
    /// Unloaded until it is disposed.
    /// </summary>
    public abstract class FrameworkElementLifeDependency : IDisposable
    {
        readonly FrameworkElement _root;

        protected FrameworkElementLifeDependency(FrameworkElement root)
        {
            _root = root;
        }

        /// <summary>
        /// An element that is already loaded gets OnLoaded at once.
        /// </summary>
        public void Initialize()
        {
            // Subscribing here makes OnLoaded also run on every later Loaded, including reloads
            // after Unloaded.
            _root.Loaded += loaded;
            _root.Unloaded += unloaded;
            OnInitialized();
            if (_root.IsLoaded) OnLoaded();
        }

        public void Dispose()
        {
            _root.Loaded -= loaded;
            _root.Unloaded -= unloaded;
            // OnUnloaded is not called here, even for an element that is still loaded.
            OnDisposed();
        }

        void loaded(object sender, RoutedEventArgs e) => OnLoaded();

        void unloaded(object sender, RoutedEventArgs e) => OnUnloaded();

        protected virtual void OnInitialized() { }
        protected virtual void OnLoaded() { }
        protected virtual void OnUnloaded() { }
        protected virtual void OnDisposed() { }
    }

    public abstract class FrameworkElementLifeDependency<T> : FrameworkElementLifeDependency
        where T : FrameworkElement
    {
        protected readonly T Target;

        protected FrameworkElementLifeDependency(T target) : base(target)
        {
            Target = target;
        }
    }

    public static class FrameworkElementLifeDependencyHelper
    {
        public static void DisposeOldInitializeNew(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var old_behavior = e.OldValue as FrameworkElementLifeDependency;
            var new_behavior = e.NewValue as FrameworkElementLifeDependency;

            // The old behaviour is disposed before the new one is initialized, so the two are
            // never attached at once.
            if (old_behavior != null)
            {
                old_behavior.Dispose();
            }

            if (new_behavior != null)
            {
                new_behavior.Initialize();
            }
        }

        /// <summary>
        /// Only disposes; suits properties holding any IDisposable that needs no initialization.
        /// </summary>
        public static void DisposeOld(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var old_behavior = e.OldValue as IDisposable;
            if (old_behavior != null)
            {
                old_behavior.Dispose();
            }
        }
    }
}
