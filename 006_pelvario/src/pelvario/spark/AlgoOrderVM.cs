/*
 * Models one algorithmic order type as an editable view model. It resolves the order type's
 * schema, falling back to a stub schema when none is registered. It builds a parameter tree from
 * the schema root and writes that tree back out as JSON tagged with the order type. Parameter
 * changes and most of its own property changes go through one deferrable notifier that raises
 * definition_changed; loads and security updates run inside that notifier's defer_execution scope.
 * It also observes market data, security and editing-permission streams, merging the two security
 * inputs in SecurityInput. AlgoParamsGroupVM holds one titled heading of parameters produced when
 * the tree is flattened.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Input;
using briribex.api;
using briribex.collections;
using briribex.spark;
using briribex.utils;
using pelvario.spark.utilities;
using pelvario.ui;
using pelvario.ui.shell;
using pelvario.ui.utility;
using pelvario.utils;
using Newtonsoft.Json.Linq;
using MessageBox = System.Windows.MessageBox;

namespace pelvario.spark
{
    internal class AlgoOrderVM : DisposableViewModelBase,
                                 IAlgoVM,
                                 IObserver<SecurityMD?>,
                                 IObserver<SecurityImmutable?>,
                                 IObserver<AlgoEditingPermissions>
    {
        /// <summary>
        /// Reads the order type from the JSON, resolves its schema or a stub, and loads the values.
        /// The result is expanded only when the caller asks for it and the schema has fields.
        /// </summary>
        public static IAlgoVM create_from_json(JObject json_def, JsonParamVMFactory factory, bool is_expanded = false)
        {
            string algo_order_type = AlgoOrderSchema.get_order_type(json_def);
            var vm = new AlgoOrderVM(factory.orders_model.algo_model.lookup_algo_order_scheme(algo_order_type)
                                     ?? AlgoOrderSchema.make_stub_schema(algo_order_type, null), factory);
            vm.load_from(json_def);
            vm.is_expanded = (is_expanded) && vm.can_expand;

            return vm;
        }

        /// <summary>
        /// Unlike create_from_json, this always expands when the schema has any fields.
        /// </summary>
        public static IAlgoVM create_empty(             string order_type, JsonParamVMFactory factory)
        {
            var vm = new AlgoOrderVM(factory.orders_model.algo_model.lookup_algo_order_scheme(order_type) ??
                                     AlgoOrderSchema.make_stub_schema(order_type, null), factory);
            vm.is_expanded = vm.can_expand;

            return vm;
        }

        /// <summary>
        /// Builds an empty view model, then fills it with the schema defaults through the root
        /// group's make_default.
        /// </summary>
        public static IAlgoVM create_default(string order_type, JsonParamVMFactory factory)
        {
            var vm = (IAlgoVM) create_empty(order_type, factory);
            vm.load_default_values();

            return vm;
        }
        
        private AlgoOrderVM(AlgoOrderSchema schema, JsonParamVMFactory factory)
        {
            _schema             = schema;
            _definition         = _schema.make_definition();

            // When this schema is the default order type for the factory's algo formats, a new
            // factory using AlgoFormats.Exchange is built, keeping the same orders model and
            // editing permissions; otherwise the given factory is shared.
            _factory = OrderDataHelper.default_order_type(factory.algo_formats) == _schema.name ? 
                new JsonParamVMFactory(factory.orders_model, AlgoFormats.Exchange, factory.editing_permissions)
               :factory;
            _model              = _factory.orders_model;
            _algo_oracle        = _model.algo_model;
            _editing_permissions= _factory.editing_permissions;

            _is_expanded        = backing("is_expanded", false);

            _def_change_notifier= new DeferrableActionWrapper(notify_definition_changed);
            PropertyChanged    += on_own_property_changed;

            _algo_params_root   = new GroupJsonParamVM(_schema.root, "", _factory);
            // Exposes the root's fields cast to IAlgoParamVM, so any field of another type throws
            // InvalidCastException.
            _algo_params        = new ObservableAutoWrapper<IAlgoParamVM, IJsonParamVM>(_algo_params_root.fields, x => (IAlgoParamVM) x);
            _algo_params_root.PropertyChanged += on_param_prop_changed;

            // Registering the detach in _resources lets Dispose unhook the root's PropertyChanged
            // handler.
            _resources.Add(
                Disposable.Create(detach_params_root));

            // Validity is computed here and afterwards only in _raise_definition_changed.
            _refersh_is_valid();
        }

        /// <summary>
        /// Adds nothing when the root has no fields. Otherwise it adds a bold heading titled with
        /// the order type, prefixed by the parent title and a colon when one is given: parent
        /// "Outer" with type "Inner" gives "Outer:Inner". Each field then flattens itself into dst
        /// under that heading.
        /// </summary>
        public void get_algo_params(string parent_title, ObservableCollection<AlgoParamsGroupVM> dst)
        {
            if (_algo_params_root != null && _algo_params_root.fields.Count > 0)
            {
                var vm = new AlgoParamsGroupVM(parent_title == "" ? order_type : parent_title + ":" + order_type);
                vm.font_weight = FontWeights.Bold;
                dst.Add(vm);
                foreach (var field in _algo_params_root.fields)
                    field.flatten(dst, vm);
            }
        }

        public void set_legs_number(int nlegs)
        {
            _algo_params_root?.set_legs_number(nlegs);
        }

        public event Action definition_changed;
        #region IAlgoVM implementation
        public string order_type
        {
            get { return _schema.name; }
        }

        public virtual AlgoDisplayGroup group
        {
            // Outright schemas belong to the Exchange group; all other schemas belong to BRIRIBEX.
            get { return _schema.is_outright ? AlgoDisplayGroup.Exchange : AlgoDisplayGroup.BRIRIBEX; }
        }

        public virtual OrderMetadata meta
        {
            get { return OrderTypes.get_metadata(order_type); }
        }

        public AlgoEditingPermissions editing_permissions
        {
            get { return _editing_permissions; }
            private set { Set(ref _editing_permissions, value); }
        }
        
        public virtual bool can_expand
        {
            get { return _schema.fields.Count() > 0; }
        }

        public virtual bool is_expanded
        {
            get { return _is_expanded.Value; }
            set
            {
                _is_expanded.Value = value;
            }
        }

        public string display_name
        {
            get { return _schema.display_name; }
        }

        public string abbreviation
        {
            get { return _schema.abbreviation; }
        }

        public string description
        {
            get { return _schema.description; }
        }

        public JObject json_definition
        {
            // Each read rewrites the cached _definition from the current parameters and returns
            // that same JObject instance, so a reference kept by a caller changes on later reads.
            get { assign_to(_definition); return _definition; }
        }

        public bool is_valid
        {
            get { return _is_valid; }
        }
        #endregion

        public ObservableCollection<IAlgoParamVM> algo_params
        {
            get { return _algo_params; }
        }

        protected SecurityMD? security_md
        {
            get { return _security_input.security_md; }
        }

        protected SecurityImmutable? security
        {
            get { return _security_input.security; }
        }

        private event Action<SecurityImmutable?> _security_changed;

        public void load_default_values()
        {
            _algo_params_root.make_default();
        }

        public void assign_to(JObject dst)
        {
            // Clears dst first, so anything already in it is lost, then writes the order type and
            // merges in the parameter JSON.
            dst.RemoveAll();
            dst[AlgoOrderSchema.Constants.order_type] = order_type;
            dst.Merge(_algo_params_root.to_json());
        }

        public bool key_match(KeyEventArgs key)
        {
            // Maps the first character of the display name to a key by its offset from Key.A; for
            // a name starting with 'T' the offset is 19, giving Key.T. Only uppercase first
            // letters line up with letter keys.
            return display_name != null && display_name.Length != 0 && key.Key == Key.A + display_name[0] - 'A';
        }

        public void load_from(JObject json_def)
        {
            // JSON for a different order type is ignored unless the schema name is empty, in which
            // case any JSON is loaded.
            if (_schema.name != ""                               &&
                AlgoOrderSchema.get_order_type(json_def) != _schema.name)
                return;

            using (_def_change_notifier.defer_execution())
            {
                Disposable.dispose(ref _pending_load);
                _algo_params_root.from_json(json_def);
            }
        }

        /// <summary>
        /// Validity is refreshed before notifying, so definition_changed handlers see the updated
        /// is_valid.
        /// </summary>
        protected void _raise_definition_changed()
        {
            _refersh_is_valid();
            _def_change_notifier.execute();
        }

        protected override void Dispose(bool disposing)
        {
            Disposable.dispose(ref _resources);
        }

        /// <summary>
        /// Any property change anywhere under the root counts as a definition change.
        /// </summary>
        void on_param_prop_changed(object sender, PropertyChangedEventArgs e)
        {
                _raise_definition_changed();
        }

        void _refersh_is_valid()
        {
            // All returns true on an empty list, so an order type with no parameters is valid.
            _is_valid =
                _algo_params
                   .All(pvm => pvm.is_valid)   ;
        }

        IJsonParamVM mk_param_vm(AlgoOrderSchema.IField descriptor)
        {
            return _factory.create(descriptor, "");
        }
        #region Security observer impl
        void IObserver<SecurityMD?>.OnNext(SecurityMD? security_md)
        {
            // The inner scope snapshots the resolved security before the input is replaced and
            // raises _security_changed when it is disposed, before the outer defer scope ends.
            using (_def_change_notifier.defer_execution())
                using (_update_sec_input())
                    _security_input = _security_input.with_security_md(security_md);
        }

        void IObserver<SecurityMD?>.OnError(Exception error)
        {
        }

        void IObserver<SecurityMD?>.OnCompleted()
        {
        }

        void IObserver<SecurityImmutable?>.OnNext(SecurityImmutable? security)
        {
            using (_def_change_notifier.defer_execution())
                using (_update_sec_input())
                    _security_input = _security_input.with_security(security);
        }

        void IObserver<SecurityImmutable?>.OnError(Exception error)
        {
        }

        void IObserver<SecurityImmutable?>.OnCompleted()
        {
        }

        void IObserver<AlgoEditingPermissions>.OnNext(AlgoEditingPermissions editing_permissions)
        {
            // The setter raises PropertyChanged for editing_permissions, which
            // on_own_property_changed skips, so a permission change is not reported as a
            // definition change.
            this.editing_permissions = editing_permissions;
        }

        void IObserver<AlgoEditingPermissions>.OnError(Exception error)
        {
            
        }

        void IObserver<AlgoEditingPermissions>.OnCompleted()
        {
        }
        #endregion
        /// <summary>
        /// Captures the resolved security now and compares it on disposal, so _security_changed
        /// fires once per update and only when the resolved security changed.
        /// </summary>
        IDisposable _update_sec_input()
        {
            var old_sec        = security;

            return Disposable.Create(
                () =>
                {
                    if (security != old_sec)
                        _security_changed?.Invoke(security);
                });
        }
        
        private void notify_definition_changed()
        {
            definition_changed?.Invoke();
        }

        private void on_own_property_changed(object s, PropertyChangedEventArgs e)
        {
            var p = e.PropertyName;

            // Expansion and permission changes are UI state; every other property change of this
            // object is reported as a definition change.
            if (p is "is_expanded" || p is "editing_permissions")
                return;
            
            _def_change_notifier.execute();
        }

        private void detach_params_root()
        {
            _algo_params_root.PropertyChanged -= on_param_prop_changed;
        }
        protected CompositeDisposable _resources     = new CompositeDisposable();
        bool                          _is_valid      = true;
        readonly AlgoOrderSchema _schema;
        readonly JsonParamVMFactory _factory;
        readonly OrdersModel _model;
        readonly IAlgoOrderOracle _algo_oracle;
        GroupJsonParamVM _algo_params_root;
        ObservableCollection<IAlgoParamVM> _algo_params;
        readonly ViewModelBase.Property<bool> _is_expanded;
        readonly DeferrableActionWrapper _def_change_notifier;
        SecurityInput _security_input;
        AlgoEditingPermissions _editing_permissions;

        IDisposable _pending_load;

        JObject _definition;
    }
    
    /// <summary>
    /// Keeps the latest raw security and market data inputs, plus resolved values derived from
    /// them. Market data decides the resolved security whenever it is present. A newly received
    /// security replaces the resolved security and hides the market data when their Ids differ. For
    /// example, with market data for Id 5, receiving security Id 7 gives security 7 and null market
    /// data. The raw market data is kept, so a later security with Id 5 restores it.
    /// </summary>
    struct SecurityInput
    {
        public SecurityInput with_security(SecurityImmutable? security)
        {
            return new SecurityInput(security, _raw_security_md, security, 
                security != null && _raw_security_md != null && _raw_security_md.Value.security.Id != security.Value.Id ? null : _raw_security_md);
        }

        public SecurityInput with_security_md(SecurityMD? security_md)
        {
            // Null market data leaves the resolved security falling back to the last raw security;
            // the resolved market data is the given value either way.
            return new SecurityInput(_raw_security, security_md, security_md != null ? security_md.Value.security : _raw_security, security_md);
        }

        private SecurityInput(SecurityImmutable? raw_security, SecurityMD? raw_security_md,
                             SecurityImmutable? security,    SecurityMD? security_md)
        {
            this._raw_security = raw_security;
            this._raw_security_md = raw_security_md;
            this.security_md = security_md;
            this.security = security;
        }

        readonly SecurityMD? _raw_security_md;
        readonly SecurityImmutable? _raw_security;

        public readonly SecurityMD? security_md;
        public readonly SecurityImmutable? security;
    }

    /// <summary>
    /// Holds one heading row plus its parameters; weight and style start as Normal.
    /// </summary>
    class AlgoParamsGroupVM
    {
        public string title { get; set; }
        public FontStyle font_style { get; set; }
        public FontWeight font_weight { get; set; }
        public List<IAlgoParamVM> items { get { return _items; } }

        List<IAlgoParamVM> _items = new List<IAlgoParamVM>();

        public AlgoParamsGroupVM(string title)
        {
            this.title = title;
            font_weight = FontWeights.Normal;
            font_style = FontStyles.Normal;
        }
    }
}
