/*
 * Hosts a contract picker whose selection and filter criteria are kept in step between dependency
 * properties on the popup and a ContractPickerModel owned by an inner controller. The key,
 * security and metadata properties write through to the model and then realign one another from
 * the cached security map. Criteria flow both ways between SelectedCriteria and the model's clause
 * collection, with a handler detached or suspended during each push to stop echoes. The model
 * receives the security map through an observable that, when IsLazy is set, emits only while the
 * popup is open, and the model's OK and Cancel actions can close the popup.
 */
using briribex.api;
using briribex.api.core;
using pelvario.spark;
using pelvario.ui.converters;
using pelvario.ui.spark;
using pelvario.ui.utility;
using pelvario.ui.shell;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace pelvario.ui.controls
{
    internal partial class ContractPickerPopup : PopupControl
    {
        /// <summary>
        /// Shared by the key, security and metadata callbacks: each writes to the model outside the
        /// gate, and only the realignment runs through try_update, since that step sets the other
        /// two properties and so fires their callbacks in turn.
        /// </summary>
        private readonly PropertyUpdateGate _selection_sync_gate = new PropertyUpdateGate("Already updating property.");

        /// <summary>
        /// Pushes the popup's current SelectedCriteria to its binding source, doing nothing when
        /// the sender is not a ContractPickerPopup or the property has no binding; the next two
        /// handlers do the same for the key and the security.
        /// </summary>
        public static readonly EventHandler FlushSelectedCriteriaHandler = (s, e) =>
        {
            (s as ContractPickerPopup)?.GetBindingExpression(SelectedCriteriaProperty)?.UpdateSource();
        };

        public static readonly EventHandler FlushSelectedSecurityKeyHandler = (s, e) =>
        {
            (s as ContractPickerPopup)?.GetBindingExpression(SelectedSecurityKeyProperty)?.UpdateSource();
        };

        public static readonly EventHandler FlushSelectedSecurityHandler = (s, e) =>
        {
            (s as ContractPickerPopup)?.GetBindingExpression(SelectedSecurityProperty)?.UpdateSource();
        };

        /// <summary>
        /// Last map seen by the SecurityMap callback; the selection sync looks metadata up here and
        /// the lazy observable emits it.
        /// </summary>
        IReadOnlyDictionary<uint, SecurityMD> _cached_security_map = DictionaryHelper.empty<uint, SecurityMD>();

        /// <summary>
        /// Joins the PrettyName of each clause with a comma and space, so two clauses A and B give
        /// "A, B"; criteria that are not defined show "(None)".
        /// </summary>
        public static IValueConverter SecurityCriteriaTextConverter = ValueConverter.create<SecurityCriteria, string>(s => s.is_defined() ? string.Join(", ", s.clauses?.Select(x => x.PrettyName)) : "(None)");

        public static readonly DependencyProperty ShowDialogSkirtProperty = WPFHelper.create_dp<bool, ContractPickerPopup>("ShowDialogSkirt", false);

        /// <summary>
        /// Map used to harness security meta data for filter combo control.
        /// </summary>
        public static readonly DependencyProperty SecurityMapProperty = WPFHelper.create_dp<IReadOnlyDictionary<uint, SecurityMD>, ContractPickerPopup>("SecurityMap",
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            (o, v) =>
            {
                // Cached before the event fires because its subscribers ignore the argument and
                // emit _cached_security_map instead.
                o._cached_security_map = v;
                o._security_map_changed?.Invoke(v);
            },
            (o, v) => { return v ?? new Dictionary<uint, SecurityMD>(); });

        /// <summary>
        /// Used to specify the source of the service contex
        /// </summary>
        public static readonly DependencyProperty ServiceContextProperty = DependencyProperty.Register("ServiceContext", typeof(ServiceContext), typeof(ContractPickerPopup));

        public static readonly DependencyProperty SelectedSecurityKeyProperty = WPFHelper.create_dp<uint?, ContractPickerPopup>("SelectedSecurityKey",
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            (o, v) =>
            {
                // This model write sits outside the gate, so it happens for every change,
                // including ones made from inside a realignment.
                o.Controller.model.selected_security_key = v;

                o._selection_sync_gate.try_update(() =>
                { o._sync_selection_props(o.SelectedSecurityMD, o.SelectedSecurity, v, v); });
            });

        /// <summary>
        /// For a security the target key is its Id, so null clears the key, the metadata and the
        /// criteria.
        /// </summary>
        public static readonly DependencyProperty SelectedSecurityProperty = WPFHelper.create_dp<SecurityImmutable?, ContractPickerPopup>("SelectedSecurity",
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            (o, v) =>
            {
                o.Controller.model.selected_security = v;

                o._selection_sync_gate.try_update(() =>
                { o._sync_selection_props(o.SelectedSecurityMD, v, o.SelectedSecurityKey, v?.Id); });
            });

        /// <summary>
        /// For metadata the target key is the Id of the security it wraps.
        /// </summary>
        public static readonly DependencyProperty SelectedSecurityMDProperty = WPFHelper.create_dp<SecurityMD?, ContractPickerPopup>("SelectedSecurityMD",
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            (o, v) =>
            {
                o.Controller.model.selected_security_md = v;

                o._selection_sync_gate.try_update(() =>
                { o._sync_selection_props(v, o.SelectedSecurity, o.SelectedSecurityKey, v?.security.Id); });
            });

        /// <summary>
        /// Aligns key, metadata and security to target_sec_key, using the cached map. Example: key
        /// 3 and its metadata are selected, then SelectedSecurity is set to Id 5. The key becomes
        /// 5. The metadata (3, not 5) is replaced by map entry 5, or null if 5 is absent. The
        /// security, already 5, is left alone.
        /// </summary>
        private void _sync_selection_props(SecurityMD? curr_sec_md, SecurityImmutable? curr_sec, uint? curr_sec_key, uint? target_sec_key)
        {
            if (curr_sec_key != target_sec_key)
            {
                SetCurrentValue(SelectedSecurityKeyProperty, target_sec_key);
            }

            var b1 = target_sec_key != curr_sec_md?.security.Id;
            var b2 = target_sec_key != curr_sec?.Id;

            if (b1 || b2)
            {
                // A key missing from the map yields null, so a mismatched security is cleared
                // rather than kept.
                curr_sec_md = target_sec_key.HasValue && _cached_security_map.TryGetValue(target_sec_key.Value, out var curr_md) ? curr_md : null;

                if (b1)
                {
                    SetCurrentValue(SelectedSecurityMDProperty, curr_sec_md);
                }

                if (b2)
                {
                    SetCurrentValue(SelectedSecurityProperty, curr_sec_md?.security);
                }
            }

            // When "IsEditMode" is set to "true", the selected criteria is not updated from the selected security
            if (!IsEditMode)
            {
                // Outside edit mode the criteria collapse to one built from the selected key
                // alone, or null when nothing is selected.
                SetCurrentValue(SelectedCriteriaProperty, target_sec_key.HasValue ? SecurityCriteria.from_keys(new[] { target_sec_key.Value }) : null);
            }
        }

        public SecurityImmutable? SelectedSecurity
        {
            get { return GetValue(SelectedSecurityProperty) as SecurityImmutable?; }
            set { SetValue(SelectedSecurityProperty, value); }
        }

        public SecurityMD? SelectedSecurityMD
        {
            get { return GetValue(SelectedSecurityMDProperty) as SecurityMD?; }
            set { SetValue(SelectedSecurityMDProperty, value); }
        }

        public SecurityCriteria SelectedCriteria
        {
            get { return GetValue(SelectedCriteriaProperty) as SecurityCriteria; }
            set { SetValue(SelectedCriteriaProperty, value); }
        }

        public static readonly DependencyProperty SelectedCriteriaProperty = WPFHelper.create_dp<SecurityCriteria, ContractPickerPopup>("SelectedCriteria", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
          (o, v) =>
          {
              o._selected_criteria_changed?.Invoke(v);
          });

        public static readonly DependencyProperty CloseOnOKProperty = WPFHelper.create_dp<bool, ContractPickerPopup>("CloseOnOK",
            (o, oldval, newval) =>
            {
                // The old value's subscription is removed before the new one is added, so _close
                // is attached at most once and is detached when the property turns false.
                if (oldval)
                {
                    o.Controller.model.ok_action -= o._close;
                }

                if (newval)
                {
                    o.Controller.model.ok_action += o._close;
                }
            }, false);

        /// <summary>
        /// Same pattern as CloseOnOK, applied to the model's cancel action.
        /// </summary>
        public static readonly DependencyProperty CloseOnCancelProperty = WPFHelper.create_dp<bool, ContractPickerPopup>("CloseOnCancel",
            (o, oldval, newval) =>
            {
                if (oldval)
                {
                    o.Controller.model.cancel_action -= o._close;
                }

                if (newval)
                {
                    o.Controller.model.cancel_action += o._close;
                }
            }, false);

        public bool CloseOnOK
        {
            get { return (bool)GetValue(CloseOnOKProperty); }
            set { SetValue(CloseOnOKProperty, value); }
        }

        public bool CloseOnCancel
        {
            get { return (bool)GetValue(CloseOnCancelProperty); }
            set { SetValue(CloseOnCancelProperty, value); }
        }

        public event EventHandler OKClick;
        public event EventHandler CancelClick;

        /// <summary>
        /// Private events that carry property changes to the controller and to the lazy map
        /// observable.
        /// </summary>
        private event Action<IReadOnlyDictionary<uint, SecurityMD>> _security_map_changed;
        private event Action<SecurityCriteria> _selected_criteria_changed;
        private event Action<bool> _allow_empty_changed;
        private event Action<bool> _is_lazy_changed;

        public bool ShowDialogSkirt
        {
            get { return (bool)GetValue(ShowDialogSkirtProperty); }
            set { SetValue(ShowDialogSkirtProperty, value); }
        }

        public IReadOnlyDictionary<uint, SecurityMD> SecurityMap
        {
            get { return GetValue(SecurityMapProperty) as IReadOnlyDictionary<uint, SecurityMD>; }
            set { SetValue(SecurityMapProperty, value); }
        }

        public ServiceContext ServiceContext
        {
            get { return GetValue(ServiceContextProperty) as ServiceContext; }
            set { SetValue(ServiceContextProperty, value); }
        }

        public uint? SelectedSecurityKey
        {
            get { return GetValue(SelectedSecurityKeyProperty) as uint?; }
            set { SetValue(SelectedSecurityKeyProperty, value); }
        }

        private enum SecurityProp
        {
            Security = 0,
            SecurityMD = 1,
            ID = 2,
        }

        public ContractPickerPopupController Controller => _controller;
        ContractPickerPopupController _controller;

        /// <summary>
        /// Owns the ContractPickerModel and mirrors its result criteria into a Property that
        /// SelectedCriteria follows.
        /// </summary>
        public class ContractPickerPopupController
            : DisposableViewModelBase
        {
            readonly ContractPickerPopup owner;

            public ContractPickerPopupController(ContractPickerPopup owner, ContractPickerModel model)
            {
                this.owner = owner;

                _selected_criteria = backing<SecurityCriteria>("selected_criteria");
                // Only seeds the model; later AllowEmpty changes arrive through
                // _allow_empty_changed.
                model.allow_empty = owner._allow_empty;

                // react to further model mutation events and propagate off for updates
                model.security_criteria_clauses.CollectionChanged += _security_criteria_clauses_changed;

                model.ok_action += _ok_impl;
                // The model's edit is cancelled before CancelClick is raised.
                model.cancel_action += () =>
                {
                    model.CancelEdit();
                    owner.CancelClick?.Invoke(owner, EventArgs.Empty);
                };

                owner._allow_empty_changed += (value) => model.allow_empty = value;

                owner._selected_criteria_changed += _selected_criteria_changed;

                // register for cleanup
                _dispose = this.model = model;
            }

            private void _security_criteria_clauses_changed(object sender, NotifyCollectionChangedEventArgs e)
            {
                // Detached so that pushing SelectedCriteria does not run
                // _selected_criteria_changed and rebuild the very clause collection whose change
                // is being reported; reattached once the push is done.
                owner._selected_criteria_changed -= this._selected_criteria_changed;

                _selected_criteria.set(model.result_criteria);

                owner.set_current_if_changed(ContractPickerPopup.SelectedCriteriaProperty, selected_criteria);

                owner._selected_criteria_changed += this._selected_criteria_changed;
            }

            /// <summary>
            /// Clauses are rebuilt only when the incoming criteria differ from the model's result,
            /// so a value the model just produced does not clear and refill its own list.
            /// </summary>
            private void _selected_criteria_changed(SecurityCriteria criteria)
            {
                if (!model.result_criteria.safe_equals(criteria))
                {
                    // The clauses handler is suspended so Clear and AddRange do not push partial
                    // criteria back into SelectedCriteria.
                    using (model.security_criteria_clauses.SuspendHandler(_security_criteria_clauses_changed))
                    {
                        model.security_criteria_clauses.Clear();

                        if (criteria != null)
                        {
                            // Null clauses inside non-null criteria count as an empty list.
                            model.security_criteria_clauses.AddRange(criteria.clauses.empty_if_null());
                        }
                    }
                }

                // Null criteria are stored as an empty SecurityCriteria, so selected_criteria is
                // not null after this runs.
                _selected_criteria.set(criteria ?? new SecurityCriteria());
            }

            public ContractPickerModel model { get; }

            public SecurityCriteria selected_criteria
            {
                get { return _selected_criteria.Value; }
            }

            readonly Property<SecurityCriteria> _selected_criteria;

            void _ok_impl()
            {
                // The edit is ended before values are read back from the model, and OKClick is
                // raised last so its handlers see the updated key and criteria.
                model.EndEdit();

                _sync_model_with_ui();

                owner.OKClick?.Invoke(owner, EventArgs.Empty);
            }

            void _sync_model_with_ui()
            {
                // Order matters: pushing the key runs the selection sync, which may set criteria
                // from the key alone. The model's result criteria are read before that and pushed
                // second so they win.
                var result_criteria = owner.Controller.model.result_criteria;
                owner.set_current_if_changed(ContractPickerPopup.SelectedSecurityKeyProperty, owner.Controller.model.selected_security_key);
                owner.set_current_if_changed(ContractPickerPopup.SelectedCriteriaProperty, result_criteria);
            }
        }

        public bool AllowEmpty
        {
            get { return _allow_empty; }
            set
            {
                // The event fires only on a real change, which the controller uses to update the
                // model.
                if (_allow_empty != value)
                {
                    _allow_empty = value;

                    _allow_empty_changed?.Invoke(value);
                }
            }
        }
        bool _allow_empty;

        public bool IsLazy
        {
            get => _is_lazy;
            set
            {
                // A change reruns the update of each map-observable subscription, so turning
                // laziness off while closed emits the current map at once.
                if (_is_lazy != value)
                {
                    _is_lazy = value;

                    _is_lazy_changed?.Invoke(value);
                }
            }
        }
        private bool _is_lazy;

        public ContractPickerPopup()
        {
            // initialize the SecurityMap property with something valid and empty
            SetCurrentValue(SecurityMapProperty, new Dictionary<uint, SecurityMD>(0));

            // Each subscription emits the cached map once at subscribe time and again on map
            // changes, laziness changes, Opened and Closed, and unhooks all four handlers when
            // disposed.
            var lazy_sec_context = Observable.Create<IReadOnlyDictionary<uint, SecurityMD>>(o =>
            {
                void sec_map_changed(IReadOnlyDictionary<uint, SecurityMD> value)
                {
                    _update();
                }

                void is_lazy_changed(bool value)
                {
                    _update();
                }

                void opened(object sender, RoutedEventArgs e)
                {
                    // try to update at the time the overlay is opened - first use-case this is trying to
                    // handle is everything is already initialized
                    if(DataContext is LegSpreaderParamsTuple)
                    {
                        // The model's ServiceContext is taken from a LegSpreaderParamsTuple data
                        // context before the map is emitted.
                        _controller.model.ServiceContext = ((DataContext as LegSpreaderParamsTuple).service_context);
                    }

                    _update();
                }

                void closed(object sender, RoutedEventArgs e)
                {
                    _update();
                }

                _update();

                _security_map_changed += sec_map_changed;
                _is_lazy_changed += is_lazy_changed;

                Opened += opened;
                Closed += closed;

                void _update()
                {
                    // Emits unless lazy and closed. Example: with IsLazy true, map changes while
                    // closed emit nothing and the next Opened emits the latest cached map; with
                    // IsLazy false every trigger emits.
                    if (!(IsLazy && !IsOpen))
                    {
                        o.OnNext(_cached_security_map);
                    }
                }

                return Disposable.Create(() =>
                {
                    _security_map_changed -= sec_map_changed;
                    _is_lazy_changed -= is_lazy_changed;

                    Opened -= opened;
                    Closed -= closed;
                });
            });

            // Built before InitializeComponent because the property callbacks that markup may
            // trigger, such as CloseOnOK's, dereference Controller.model; ServiceContext is read
            // at this point, before markup has run.
            _controller = new ContractPickerPopupController(this, new ContractPickerModel(lazy_sec_context, true, null, ServiceContext, null));

            InitializeComponent();

            // properly dispose of model when possible
            DataContextChanged += (s, e) =>
            {
                // Only a data context that reports its disposal is tracked, and the previous one
                // is unhooked only when the new one is also of that kind.
                if (e.NewValue is IWillLetYouKnowWhenIDispose new_disposer)
                {
                    if (e.OldValue is IWillLetYouKnowWhenIDispose old_disposer)
                    {
                        old_disposer.OnDisposed -= _on_dispose;
                    }

                    new_disposer.OnDisposed += _on_dispose;
                }
            };
        }

        private void _on_dispose(bool obj)
        {
            // Disposes the controller, which registered the model for cleanup.
            Disposable.dispose(ref _controller);
        }

        /// <summary>
        /// Forwards to the model; while true, _sync_selection_props leaves SelectedCriteria
        /// untouched.
        /// </summary>
        public bool IsEditMode { get => _controller.model.is_edit_mode; set => _controller.model.is_edit_mode = value; }

        /// <summary>
        /// Updated W/ adding this override to close d/m skirt when popup is closed
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // With the skirt shown, closing cancels the edit that OnOpened began.
            if (ShowDialogSkirt)
            {
                _controller.model.CancelEdit();
            }
        }

        /// <summary>
        /// Updated W/ adding this override to close d/m skirt when popup is open
        /// </summary>
        protected override void OnOpened(EventArgs e)
        {
            // Begins the edit that OK ends or that OnClosed cancels.
            if (ShowDialogSkirt)
            {
                _controller.model.BeginEdit();
            }
        }
        private void _close()
        {
            // SetCurrentValue leaves any binding on IsOpen in place instead of replacing it with a
            // local value.
            SetCurrentValue(IsOpenProperty, false);
        }
    }
}
