/*
 * Defines the abstract base for commands shown in toolbars, context menus and similar places, plus
 * static factories that build its generic subclasses. The changeable display properties title,
 * group, show_in_toolbar and show_in_context_menu each raise a parameterless event only when a set
 * actually changes the value. icon and key_gesture are fixed at construction. Subclasses implement
 * execute against an IBus, may override canExecute, and call raiseCanExecuteChanged to notify
 * listeners. The create overloads differ in how the parameter is supplied: none, a fixed value, a
 * function, or an observable. All observable variants end in one SparkCommandParamObserver
 * constructor.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using briribex.api;
using briribex.proto;
using briribex.utils;
using pelvario.spark;
using NLog;

namespace briribex.spark
{
    /// <summary>
    /// This class defines the most basic all-purpose command. Notice the lack of observable
    /// properties of any kind--a command is just some abstraction that might show up in menus
    /// and ribbons and context menus and toolbars.
    /// </summary>
    public abstract class SparkCommand
    {
        /// <summary>
        /// Writes the backing fields directly, so no change events fire during construction; group
        /// starts as null.
        /// </summary>
        public SparkCommand(
            String title,
            ImageSource icon,
            Boolean show_in_toolbar = true,
            Boolean show_in_context_menu = true,
            KeyGesture key_gesture = null
            )
        {
            _title = title;
            this.icon = icon;
            _show_in_toolbar = show_in_toolbar;
            _show_in_context_menu = show_in_context_menu;
            this.key_gesture = key_gesture;
        }

        /// <summary>
        /// These events carry no arguments, so handlers must read the property again to get the new
        /// value.
        /// </summary>
        public event Action title_changed;
        public event Action show_in_toolbar_changed;
        public event Action show_in_context_menu_changed;
        public event Action group_changed;

        public   string group
        {
            get
            {
                return _group;
            }
            set
            {
                // String != compares contents, so assigning an equal string raises nothing.
                if (_group != value)
                {
                    _group = value;
                    if (this.group_changed != null) this.group_changed();
                }
            }
        }
        public String title
        {
            get
            {
                return _title;
            }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    if (this.title_changed!=null) this.title_changed();
                }
            }
        }

        public ImageSource icon { get; }

        public Boolean show_in_toolbar
        {
            get
            {
                return _show_in_toolbar;
            }
            set
            {
                if (_show_in_toolbar != value)
                {
                    _show_in_toolbar = value;
                    if (this.show_in_toolbar_changed != null) this.show_in_toolbar_changed();
                }
            }
        }

        public Boolean show_in_context_menu
        {
            get
            {
                return _show_in_context_menu;
            }
            set
            {
                if (_show_in_context_menu != value)
                {
                    _show_in_context_menu = value;
                    if (this.show_in_context_menu_changed != null) this.show_in_context_menu_changed();
                }
            }
        }
        /// <summary>
        /// Created for each instance and never replaced. Changes to nested commands are announced
        /// through the collection's own CollectionChanged event, not through the events above.
        /// </summary>
        public ObservableCollection<SparkCommand> child_items { get; } = new ObservableCollection<SparkCommand>();

        public readonly KeyGesture key_gesture;

        public abstract void execute(IBus bus);


        /// <summary>
        /// The command is enabled unless a subclass overrides this.
        /// </summary>
        public virtual Boolean canExecute()
        {
            return true;
        }



        /// <summary>
        /// Sends this as the sender with null event args. The base class never calls it, so whoever
        /// changes what canExecute returns must call it.
        /// </summary>
        public virtual void raiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this,null);
        }

        public virtual event EventHandler CanExecuteChanged;

        private String _title;
        private String _group;
        private Boolean _show_in_toolbar;
        private Boolean _show_in_context_menu;
        public static PartialCommand<T> create<T>(String title, ImageSource icon, ITag<T> tag, KeyGesture key_gesture = null)
        {
            return new PartialCommand<T>(title, icon, tag, key_gesture);
        }
        /// <summary>
        /// For a SparkTags.Nothing tag, this non-generic overload is chosen over the generic
        /// create&lt;T&gt; above. Inside this assembly, such commands therefore get a parameter
        /// function returning null and no can_execute function.
        /// </summary>
        internal static SparkCommand<SparkTags.Nothing> create(String title, ImageSource icon, ITag<SparkTags.Nothing> tag, KeyGesture key_gesture = null)
        {
            return new SparkCommand<SparkTags.Nothing>(title, icon, tag, () => null, null, key_gesture);
        }
        // add a parameter
        public static SparkCommand<T> create<T>(String title, ImageSource icon, ITag<T> tag, T parameter, KeyGesture key_gesture = null)
        {
            // Wraps the fixed value in a lambda so it can use the function-based constructor.
            return new SparkCommand<T>(title, icon, tag, () => parameter, null, key_gesture);
        }

        // add a parameter from a function
        public static SparkCommand<T> create<T>(String title, ImageSource icon, ITag<T> tag, Func<T> parameter, KeyGesture key_gesture = null)
        {
            return new SparkCommand<T>(title, icon, tag, parameter, null, key_gesture);
        }

        public static SparkCommand<T> create<T>(String title, ImageSource icon, ITag<T> tag, Func<T> parameter, Func<Boolean> can_execute, KeyGesture key_gesture = null)
        {
            return new SparkCommand<T>(title, icon, tag, parameter, can_execute, key_gesture);
        }
        

        public static SparkCommandParamObserver<T> create<T>(String title, ImageSource icon, ITag<T> tag, IObservable<T> parameter, KeyGesture key_gesture = null)
        {
            // An always-true predicate means every emitted parameter enables the command.
            return create<T>(title, icon, tag, parameter, _ => true, null, key_gesture);
        }

        
        public static SparkCommandParamObserver<T> create<T>(String title, ImageSource icon, ITag<T> tag, IObservable<T> parameter,
            Func<T,Boolean> can_execute, Func<Boolean> is_confirmation_affirmed = null, KeyGesture key_gesture = null)
        {
            // Select maps each parameter value through the predicate to build the enabled-state
            // stream. Subscribing to both streams therefore subscribes to parameter twice.
            return create<T>(title, icon, tag, parameter, parameter.Select(can_execute), is_confirmation_affirmed, key_gesture);
        }


        public static SparkCommandParamObserver<T> create<T, TSource>(String title, ImageSource icon, ITag<T> tag, IObservable<TSource> parameter_source, Func<TSource, Boolean> parameter_source_where, Func<TSource, T> parameter_selector, Func<Boolean> is_confirmation_affirmed = null, KeyGesture key_gesture = null)
        {
            // parameter_source_where goes through Select, not Where, so it filters nothing and
            // every source value reaches both streams. A source value x gives
            // parameter_selector(x) as the parameter and parameter_source_where(x) as the enabled
            // state.
            return create<T>(title, icon, tag, parameter_source.Select(parameter_selector), parameter_source.Select(parameter_source_where), is_confirmation_affirmed, key_gesture);
        }

        public static SparkCommandParamObserver<T> create<T, TSource>(String title, ImageSource icon, ITag<T> tag, IObservable<TSource> parameter_source, Func<TSource, Boolean> parameter_source_where, Func<TSource, T> parameter_selector)
        {
            // Same as the overload above, but with no confirmation check and no key gesture.
            return create<T>(title, icon, tag, parameter_source.Select(parameter_selector), parameter_source.Select(parameter_source_where));
        }


        
        public static SparkCommandParamObserver<T> create<T>(String title, ImageSource icon, ITag<T> tag, IObservable<T> parameter, IObservable<Boolean> can_execute, Func<Boolean> is_confirmation_affirmed = null, KeyGesture key_gesture = null)
        {
            // Every observable-based factory ends here.
            return new SparkCommandParamObserver<T>(title, icon, tag, parameter,  can_execute, is_confirmation_affirmed, key_gesture);
        }
    }

}
