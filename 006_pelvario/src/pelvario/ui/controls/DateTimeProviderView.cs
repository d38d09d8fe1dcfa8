/*
 * Keeps a DateTimeProvider value as a dependency property and exposes it to the template through
 * the nested DTPController, whose mode and time_text_tuple getters read directly from the owner's
 * current provider. Setting either controller property builds a new provider with `with` and
 * writes it back to the dependency property. A change to the dependency property in turn pushes
 * the new date and mode into the controller. Both directions run their writes through the one
 * _update_gate owned by the view.
 */
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using briribex.proto;
using pelvario.ui.shell;
using pelvario.ui.utility;

namespace pelvario.ui.controls
{
    class DateTimeProviderView : Control
    {
        /// <summary>
        /// A single gate per view, used both by the controller setters and by the DateTimeProvider
        /// change callback registered in the static constructor.
        /// </summary>
        readonly PropertyUpdateGate _update_gate = new PropertyUpdateGate("Already updating property.");

        public DateTimeProviderView()
        {
            Controller = new DTPController(this);
        }
        public DTPController Controller { get; }

        public class DTPController : ViewModelBase
        {
            readonly Property<TimeTextTuple> _time_text_tuple;
            readonly Property<DateTimeProviderMode> _mode;
            readonly DateTimeProviderView _owner;

            public DTPController(DateTimeProviderView owner)
            {
                _owner = owner;
                _time_text_tuple = backing(nameof(time_text_tuple), default(TimeTextTuple));
                _mode = backing(nameof(mode), DateTimeProviderMode.Explicit);
            }

            public DateTimeProviderMode mode
            {
                get
                {
                    return _owner.DateTimeProvider.mode;
                }
                set
                {
                    // The provider is replaced by the copy that `with` returns rather than changed
                    // in place. PropertyChanged is raised after the gated call whatever that call
                    // did.
                    _owner._update_gate.try_update(() => _owner.DateTimeProvider =
                        _owner.DateTimeProvider.with(value));
                    RaisePropertyChanged(nameof(mode));
                }
            }

            public TimeTextTuple time_text_tuple
            {
                get
                {
                    // A provider with no explicit_date reads as default(DateTime) here.
                    return TimeTextTuple.FromDateTime(_owner.DateTimeProvider.explicit_date.GetValueOrDefault());
                }
                set
                {
                    _owner._update_gate.try_update(() => _owner.DateTimeProvider =
                        _owner.DateTimeProvider.with(value.result));
                    RaisePropertyChanged(nameof(time_text_tuple));
                }
            }
        }

        public DateTimeProvider DateTimeProvider
        {
            get { return (DateTimeProvider)GetValue(DateTimeProviderProperty); }
            set { SetValue(DateTimeProviderProperty, value); }
        }

        // Using a DependencyProperty as the backing store for DateTimeProvider.  This enables animation, styling, binding, etc...
        public static DependencyProperty DateTimeProviderProperty;

        static DateTimeProviderView()
        {
            // The callback receives the view and the new provider, and it is registered with a
            // default(DateTimeProvider) initial value.
            DateTimeProviderProperty = WPFHelper.create_dp<briribex.proto.DateTimeProvider, DateTimeProviderView>(
                "DateTimeProvider",
                (o,v) =>
                {
                    // update the VM on changes
                    o._update_gate.try_update(() =>
                    {
                        // These assignments run the controller setters, which call the gate again
                        // and raise PropertyChanged for anything bound to the controller.
                        o.Controller.time_text_tuple =
                            TimeTextTuple.FromDateTime(v.explicit_date.GetValueOrDefault());
                        o.Controller.mode = v.mode;
                    });
                },
                default(briribex.proto.DateTimeProvider));

            WPFHelper.override_metadata<DateTimeProviderView>(FrameworkElement.DefaultStyleKeyProperty);
        }
    }
}
