using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using briribex;
using briribex.api;
using briribex.api.orderman;
using pelvario.ui;
using pelvario.ui.shell;

namespace pelvario.spark
{
    /// <summary>
    /// The account, time in force and algo (OrderPropertiesEditorVM.Algos.cs) that the new orders of an order
    /// ticket or a ladder are made with. Starts from the properties props_source pushes: a value that is forced
    /// (force_override) replaces the user's pick, any other one only fills a property still unset.
    /// </summary>
    partial class OrderPropertiesEditorVM : DisposableViewModelBase
    {
        /// <summary>The ladder's knob: open the algo parameters popup when an algo is selected.</summary>
        public bool open_algo_popup_on_select { get; set; }
        readonly OrdersModel _model;
        readonly Property<SecurityImmutable> _security;
        readonly Property<AccountTuple?> _selected_account;
        readonly Property<TimeInForce> _selected_time_in_force;
        IReadOnlyList<AccountTuple> _accounts = Array.Empty<AccountTuple>();
        uint? _desired_account;

        public OrderPropertiesEditorVM(OrdersModel model, IObservable<SecurityMD> security_md_source, IObservable<InlineOrderProperties> props_source)
        {
            _model = model;
            _security = backing(nameof(security), security_md_source.Select(smd => smd.security), SecurityDataHelper.Defaults.SecurityImmutable);
            _selected_account = backing<AccountTuple?>(nameof(selected_account));
            _selected_time_in_force = backing(nameof(selected_time_in_force), model.factory.default_time_in_force());
            _dispose = Disposable.Create(
                model.factory.subscribe_account_tuples().OnDispatcher().Subscribe(accounts =>
                {
                    _accounts = accounts;
                    RaisePropertyChanged(nameof(accounts));
                    _select_desired_account();
                }),
                props_source.OnDispatcher().Subscribe(_on_props));
            _init_algos(security_md_source, props_source);
        }

        public SecurityImmutable security => _security.Value;

        public IReadOnlyList<AccountTuple> accounts => _accounts;

        public AccountTuple? selected_account
        {
            get => _selected_account.Value;
            set => _selected_account.Value = value;
        }

        public IEnumerable<TimeInForce> time_in_forces => _model.factory.default_time_in_forces(security);

        public TimeInForce selected_time_in_force
        {
            get => _selected_time_in_force.Value;
            set => _selected_time_in_force.Value = value;
        }

        public IObservable<AccountTuple?> observe_account(bool start_now) => _selected_account.observe_current(start_now);

        public IObservable<TimeInForce> observe_time_in_force(bool start_now) => _selected_time_in_force.observe_current(start_now);

        /// <summary>
        /// A new order of the security for the selected account, time in force and algo.
        /// </summary>
        public OrderDefinitionImmutable create(Side side)
        {
            var def = _model.factory.order(security, selected_account);
            def.Side = side;
            def.TimeInForce = selected_time_in_force;
            _apply_algo(def);
            return new OrderDefinitionImmutable(def);
        }

        void _on_props(InlineOrderProperties props)
        {
            if (props.account.has_value && (props.account.force_override || selected_account == null))
            {
                _desired_account = props.account.value;
                _select_desired_account();
            }
            if (props.time_in_force.has_value && props.time_in_force.force_override)
                selected_time_in_force = props.time_in_force.value;
            _on_algo_props(props);
        }

        /// <summary>
        /// The account asked for once it is listed; until then (or with none asked for) the user's default.
        /// </summary>
        void _select_desired_account()
        {
            if (_desired_account is uint id && _accounts.TryGetFirst(a => a.id == id, out var account))
            {
                selected_account = account;
                _desired_account = null;
            }
            else if (selected_account == null)
                selected_account = _model.admin_model.get_default_account();
        }

        partial void _init_algos(IObservable<SecurityMD> security_md_source, IObservable<InlineOrderProperties> props_source);

        partial void _on_algo_props(InlineOrderProperties props);

        partial void _apply_algo(OrderDefinition def);
    }
}
