/*
 * Edits a nullable TimeSpan through a templated text box and a TickUpDown part, with the value
 * kept in a dependency property that binds two-way by default. OnApplyTemplate builds a private
 * TimeSpanVM around the text box, binds its text two-way, and wires the up/down commands and arrow
 * keys. The view model parses typed text into result; its result changes flow back to the
 * dependency property through _vm_PropertyChanged. Outside changes to the dependency property flow
 * into the view model through the property callback. _suspend_notify_vm stops the view model's own
 * update from being written back into it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace pelvario.ui.controls
{
    internal class TimeSpanControl : Control
    {
        TimeSpanVM _vm;
        /// <summary>
        /// True only while _vm_PropertyChanged is copying the view model's result into TimeSpan.
        /// </summary>
        bool _suspend_notify_vm = false;

        public static readonly DependencyProperty TimeSpanProperty;

        static readonly TimeSpan _one_hr=System.TimeSpan.FromHours(1), 
            _one_min=System.TimeSpan.FromMinutes(1), 
            _one_sec=System.TimeSpan.FromSeconds(1);

        static TimeSpanControl()
        {
            TimeSpanProperty = WPFHelper.create_dp<TimeSpan?, TimeSpanControl>("TimeSpan",
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (o, val) =>
                {
                    // Before a template is applied there is no view model; OnApplyTemplate then
                    // picks up the current value itself.
                    if (!o._suspend_notify_vm && o._vm != null)
                    {
                        o._vm.result = val;
                    }
                },
                default(TimeSpan?));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeSpanControl),
                new FrameworkPropertyMetadata(typeof(TimeSpanControl)));
        }

        public TimeSpan? TimeSpan
        {
            get { return GetValue(TimeSpanProperty) as TimeSpan?; }
            set { SetValue(TimeSpanProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            // Detaches the previous view model when the template is re-applied, so a stale one can
            // no longer write into TimeSpan.
            if (null != _vm)
            {
                _vm.PropertyChanged -= _vm_PropertyChanged;
            }

            var tick = this.assert_template_child<TickUpDown>("PART_TickUpDown");
            var tb = this.assert_template_child<System.Windows.Controls.TextBox>("PART_TextBox");

            // Seeding result also fills text, so the box shows the current value, for example
            // 01:30:00.
            _vm = new TimeSpanVM(tb) { result = TimeSpan };
            _vm.PropertyChanged += _vm_PropertyChanged;

            tick.TickUpCommand = _vm.tick_up;
            tick.TickDownCommand = _vm.tick_down;
            tb.SetBinding(System.Windows.Controls.TextBox.TextProperty,
                new Binding() {Source = _vm, Path = new PropertyPath(nameof(TimeSpanVM.text)), Mode = BindingMode.TwoWay});

            // Clearing first leaves only the two arrow-key bindings on the text box.
            tb.InputBindings.Clear();
            tb.InputBindings.Add(new KeyBinding(_vm.tick_up, Key.Up, ModifierKeys.None));
            tb.InputBindings.Add(new KeyBinding(_vm.tick_down, Key.Down, ModifierKeys.None));
        }

        void _vm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(TimeSpanVM.result))
            {
                // Without the flag, this assignment would trigger the property callback and write
                // the same value back into _vm.result.
                _suspend_notify_vm = true;
                TimeSpan = _vm.result;
                _suspend_notify_vm = false;
            }
        }

        class TimeSpanVM : pelvario.ui.shell.ViewModelBase
        {
            readonly System.Windows.Controls.TextBox _text_box;
            TimeSpan? _result;
            string _text;
            /// <summary>
            /// Ticks step from this value, so they still work while the typed text fails to parse.
            /// </summary>
            TimeSpan _last_well_formed_value = System.TimeSpan.Zero;

            public TimeSpanVM(System.Windows.Controls.TextBox text_box)
            {
                _text_box = text_box;

                tick_up = new DelegateCommand(() =>
                {
                    var crt = text_box.CaretIndex;
                    if (crt <= 0)
                    {
                        result = _last_well_formed_value.Add(_one_min);
                    }
                    else
                    {
                        // The unit depends on how many colons come before the caret. For
                        // "01:30:00" with the caret at 4, "01:3" holds one colon, so the step is
                        // one minute and the result is 01:31:00. No colon gives hours, two or more
                        // give seconds, and a caret at 0 gives minutes.
                        switch (_text.Take(crt).Count(c => c == ':'))
                        {
                            case 0:
                                result = _last_well_formed_value.Add(_one_hr);
                                break;
                            case 1:
                                result = _last_well_formed_value.Add(_one_min);
                                break;
                            default:
                                result = _last_well_formed_value.Add(_one_sec);
                                break;
                        }
                    }
                    // Setting result rewrites the bound text, so the caret is put back where it
                    // was. Result is raised here because its setter raises only text.
                    text_box.CaretIndex = crt;
                    RaisePropertyChanged(nameof(result));
                });

                tick_down = new DelegateCommand(() =>
                {
                    var crt = text_box.CaretIndex;
                    TimeSpan res;
                    if (crt <= 0)
                    {
                        res = _last_well_formed_value.Subtract(_one_min);
                    }
                    else
                    {
                        switch (_text.Take(crt).Count(c => c == ':'))
                        {
                            case 0:
                                res = _last_well_formed_value.Subtract(_one_hr);
                                break;
                            case 1:
                                res = _last_well_formed_value.Subtract(_one_min);
                                break;
                            default:
                                res = _last_well_formed_value.Subtract(_one_sec);
                                break;
                        }
                    }
                    // Stepping down never goes below zero: 00:00:30 minus one minute gives
                    // 00:00:00.
                    result = res > System.TimeSpan.Zero ? res : System.TimeSpan.Zero;
                    text_box.CaretIndex = crt;
                    RaisePropertyChanged(nameof(result));
                });
            }

            public string text
            {
                get { return _text; }
                set
                {
                    _text = value;
                    TimeSpan res;
                    // Unparseable text sets result to null, and raising result then pushes null
                    // into the control's TimeSpan.
                    if (System.TimeSpan.TryParse(_text, out res))
                    {
                        _result = _last_well_formed_value = res;
                    }
                    else
                    {
                        _result = null;
                    }

                    RaisePropertyChanged(nameof(result));
                }
            }

            public TimeSpan? result
            {
                get { return _result; }
                set
                {
                    if (value.HasValue)
                    {
                        _result = value;
                        // The text is reformatted with TimeSpan.ToString, which yields the
                        // constant "c" format.
                        _text = (_last_well_formed_value = value.Value).ToString();
                        RaisePropertyChanged(nameof(text));
                    }
                    else
                    {
                        // A null result leaves _text as the user typed it; text is raised only
                        // when the value was previously set.
                        if (_result.HasValue)
                        {
                            _result = null;
                            RaisePropertyChanged(nameof(text));
                        }
                    }
                }
            }

            public ICommand tick_up { get; }

            public ICommand tick_down { get; }
        }
    }
}
