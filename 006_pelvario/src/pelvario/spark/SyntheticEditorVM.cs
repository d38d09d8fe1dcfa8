using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using briribex.api;
using pelvario.ui;
using pelvario.ui.shell;
using pelvario.ui.utility;

namespace pelvario.spark
{
    /// <summary>
    /// The synthetic editor (SyntheticEditorView): the name, legs and pricing of a new synthetic
    /// security, made from chosen securities or cloned from another synthetic, and created with
    /// SyntheticSecurityService (SpreaderModel.create_synthetic) on Create. The name must be set and
    /// unused by another synthetic; a synthetic needs two legs or more.
    /// </summary>
    internal partial class SyntheticEditorVM : ViewModelBaseWithValidation, IRequestViewClose
    {
        readonly IBus _bus;
        readonly OrdersModel _model;
        readonly SecurityImmutable _synthetic;
        string _name;
        SyntheticContract.Types.PriceCalc _price_calc;
        bool _is_busy;

        public SyntheticEditorVM(IBus bus, OrdersModel model, SecurityImmutable synthetic, bool is_clone)
        {
            _bus = bus;
            _model = model;
            _synthetic = synthetic;
            this.is_clone = is_clone;
            var contract = synthetic.Synthetic.CloneToMutable();
            legs = new ObservableCollection<ContractLeg>(contract.Legs);
            _name = contract.Name;
            _price_calc = contract.PriceCalc;
            legs.CollectionChanged += (s, e) => _validate_legs();
            remove_leg_cmd = new DelegateCommand<ContractLeg>(l => legs.Remove(l));
            create_cmd = new DelegateCommand(_create, () => !_is_busy && !HasErrors);
            cancel_cmd = new DelegateCommand(() => RequestClose?.Invoke(this, EventArgs.Empty));
            ErrorsChanged += (s, e) => RaisePropertyChanged(nameof(AllErrors));
            _validate_legs();
            _validate_name();
        }

        public event EventHandler RequestClose;

        /// <summary>
        /// True when the synthetic was cloned from another one rather than made from securities.
        /// </summary>
        public bool is_clone { get; }

        public string title => is_clone ? "Clone Synthetic" : "Create Synthetic";

        public string name
        {
            get => _name;
            set
            {
                if (Set(ref _name, value))
                    _validate_name();
            }
        }

        public SyntheticContract.Types.PriceCalc price_calc
        {
            get => _price_calc;
            set => Set(ref _price_calc, value);
        }

        public IEnumerable<SyntheticContract.Types.PriceCalc> price_calcs => EnumHelper.get_values<SyntheticContract.Types.PriceCalc>();

        /// <summary>
        /// The legs: each a security with its side, quantity and price multiplier.
        /// </summary>
        public ObservableCollection<ContractLeg> legs { get; }

        public IEnumerable<string> AllErrors =>
            new[] { nameof(name), "leg_count" }.SelectMany(p => GetErrors(p).Cast<string>());

        public ICommand remove_leg_cmd { get; }
        public ICommand create_cmd { get; }
        public ICommand cancel_cmd { get; }

        /// <summary>
        /// The synthetic as it stands in the editor.
        /// </summary>
        public SecurityImmutable create_security()
        {
            var security = _synthetic.CloneToMutable();
            security.Id = 0;
            security.Synthetic.Name = name?.Trim() ?? "";
            security.Synthetic.PriceCalc = price_calc;
            security.Synthetic.Legs.Clear();
            security.Synthetic.Legs.AddRange(legs.Select(l => l.Clone()));
            return new SecurityImmutable(security);
        }

        async void _create()
        {
            _set_busy(true);
            try
            {
                if (!await _model.spreader.verify_name_is_unique(name))
                {
                    set_error(nameof(name), $"A synthetic named {name} exists");
                    return;
                }
                var key = await _model.spreader.create_synthetic(create_security());
                if (key.HasValue)
                    RequestClose?.Invoke(this, EventArgs.Empty);
            }
            finally
            {
                _set_busy(false);
            }
        }

        void _set_busy(bool busy)
        {
            _is_busy = busy;
            ((DelegateCommand)create_cmd).RaiseCanExecuteChanged();
        }

        void _validate_name()
        {
            if (string.IsNullOrWhiteSpace(name)) set_error(nameof(name), "The synthetic needs a name");
            else clear_error(nameof(name));
            ((DelegateCommand)create_cmd)?.RaiseCanExecuteChanged();
        }

        void _validate_legs()
        {
            if (legs.Count < 2) set_error("leg_count", "A synthetic needs two legs or more");
            else clear_error("leg_count");
            ((DelegateCommand)create_cmd)?.RaiseCanExecuteChanged();
        }
    }
}
