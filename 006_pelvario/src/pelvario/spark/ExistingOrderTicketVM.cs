/*
 * Builds the view model for modifying a live order. A stream of order updates, each optionally
 * paired with security market data, feeds read-only "current" properties, the best bid/offer view
 * model and a properties editor. Each editable value is compared with its current counterpart to
 * get a dirty flag. The modify command uses the price and size flags to choose an update call on
 * the model and then asks the view to close. The order key, the initial price and the initial size
 * come from the first order update, so the command does nothing until an update has arrived.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;

using pelvario;
using pelvario.ui;
using pelvario.ui.shell;

using briribex;
using briribex.api;
using briribex.api.orderman;

namespace pelvario.spark
{
// Order modification view model
class ExistingOrderTicketVM : DisposableViewModelBase, IRequestViewClose
{
    public ExistingOrderTicketVM(OrdersModel model,
        IObservable<(SecurityMD?, OrderRecordImmutable)> order_source,
        IObservable<int[]> calculator_buttons)
    {
        // Only updates that carry security market data reach the security, the properties editor
        // and the best bid/offer view; updates without it still drive the order fields below.
        var smd_src =
            order_source
            .Where(ot => ot.Item1.HasValue)
            .Select(ot => ot.Item1.Value);

        _security = backing(nameof(security),
            smd_src.Select(smd => smd.security),
            SecurityDataHelper.Defaults.SecurityImmutable);

        properties_vm = new OrderPropertiesEditorVM(model,
            smd_src,
            order_source.Select(ot => new InlineOrderProperties(model, ot.Item2.Def)));

        // Starts as NaN to mean "not set yet"; the order subscription below fills it from the
        // order's price only while it is still NaN or infinite, so a user's edit is not replaced
        // by later order updates.
        _price = backing(nameof(price), double.NaN);
        size_calculator = new CalculatorLogic(null, calculator_buttons);

        _current_price = backing(nameof(current_price),
            order_source.Select(ort => ort.Item2.State.Price),
            0.0);

        _current_size = backing(nameof(current_size),
            order_source.Select(ort => ort.Item2.State.Quantity),
            0L);

        _current_account = backing(nameof(current_account),
            order_source.Select(ort => new AccountTuple(ort.Item2.Def.AccountId, ort.Item2.Def.Account)));

        _current_time_in_force = backing(nameof(current_time_in_force),
            order_source.Select(ort => ort.Item2.Def.TimeInForce));

        _current_order_type = backing(nameof(current_order_type),
            order_source.Select(ort => AlgoOrderSchema.get_order_type(ort.Item2.Def.Algo)));

        // NaN never counts as a change; with current price 10.5, an edit to 10.5 is not dirty and
        // an edit to 10.75 is.
        _price_dirty = backing(nameof(price_dirty),
            _price.observe_current(true)
            .CombineLatest(_current_price.observe_current(true),
                (val, curr) => !double.IsNaN(val) && val != curr));

        // An empty calculator (no value) never counts as a change in size.
        _size_dirty = backing(nameof(size_dirty),
            size_calculator.observe_current(true)
            .CombineLatest(_current_size.observe_current(true),
                (val, curr) => val.HasValue && val.Value != curr));

        _account_dirty = backing(nameof(account_dirty),
            properties_vm.observe_account(true)
            .CombineLatest(_current_account.observe_current(true),
                (val, curr) => val != curr));

        _time_in_force_dirty = backing(nameof(time_in_force_dirty),
            properties_vm.observe_time_in_force(true)
            .CombineLatest(_current_time_in_force.observe_current(true),
                (val, curr) => val != curr));

        // No selected order type counts as no change, even though the current order type may be
        // set.
        _order_type_dirty = backing(nameof(order_type_dirty),
            properties_vm.observe_order_type(true)
            .CombineLatest(_current_order_type.observe_current(true),
                (val, curr) => val != null && val.order_type != curr));

        // Captured by the command and set on each order update; while it is null the command
        // returns without doing anything.
        uint? key = null;

        var modify_order = new ObservantCommand(() =>
        {
            if (key == null)
                return;

            // When both price and size have changed, one combined update is sent; otherwise only
            // the changed field is sent.
            if (_price_dirty.Value)
            {
                if (_size_dirty.Value)
                {
                    model.update_order(key.Value, price, size_calculator.value.Value).ignore();
                }
                else
                    model.update_order_price(key.Value, price).ignore();
            }
            else if (_size_dirty.Value)
                model.update_order_size(key.Value, size_calculator.value.Value).ignore();
            else
            {
                // Nothing changed, so both inputs flash an error and the ticket stays open.
                size_calculator.flash_error();
                flash_error(nameof(price)).ignore();
                return;
            }

            // Closing is requested once the update call has been issued; its outcome is discarded
            // through ignore().
            RequestClose?.Invoke(this, new EventArgs());
        });

        bbo = new BBOVM();

        // Each subscription and owned child is held in this one disposable, so disposing it stops
        // every update made by the constructor.
        _dispose = Disposable.Create(size_calculator, this.properties_vm,
            smd_src.OnDispatcher().Subscribe(smd => bbo.security_md = smd),
            bbo,
            order_source.OnDispatcher().Subscribe(ort =>
            {
                // The latest order key is kept, so a modify targets the order as of its most
                // recent update.
                key = ort.Item2.Key;
                if (DoubleHelper.IsNaNOrInfinity(price))
                    price = ort.Item2.State.Price;

                // set size if it's not set yet OR if the value setter was never called
                // (if the value setter is called then we leave the user's value alone)
                if(size_calculator.value == null || !size_calculator.value_setter_called)
                    size_calculator.bypass_value_setter(ort.Item2.State.Quantity);
            }),
            Observable.Merge(
                _price_dirty,
                _size_dirty,
                _account_dirty,
                _time_in_force_dirty,
                _order_type_dirty)
            .OnDispatcher()
            .Subscribe(_ =>
            {
                // Any change to any dirty flag refreshes the summary text.
                RaisePropertyChanged(nameof(dirty_items_text));
            }),

            _price_dirty.observe_current(true)
            .CombineLatest(
                _size_dirty.observe_current(true),
                (pd, sd) => pd || sd)
            .DistinctUntilChanged()
            .OnDispatcher()
            .Subscribe(modify_order)
        );

        // Price presets from the view write the backing property directly, which also makes the
        // price dirty when it differs from the current price.
        set_price_command = new DelegateCommand<double>(p => _price.set(p));

        this.modify_order = modify_order;
    }

    public event EventHandler RequestClose;

    public SecurityImmutable security
    { get => _security.Value; }

    public double price
    {
        get => _price.Value;
        set => _price.Value = value;
    }

    public CalculatorLogic size_calculator { get; }

    public double current_price
    { get => _current_price.Value; }

    public long current_size
    { get => _current_size.Value; }

    public AccountTuple current_account
    { get => _current_account.Value; }

    public TimeInForce current_time_in_force
    { get => _current_time_in_force.Value; }

    public string current_order_type
    { get => _current_order_type.Value; }

    public bool price_dirty
    { get => _price_dirty.Value; }

    public bool size_dirty
    { get => _size_dirty.Value; }

    public bool account_dirty
    { get => _account_dirty.Value; }

    public bool time_in_force_dirty
    { get => _time_in_force_dirty.Value; }

    public bool order_type_dirty
    { get => _order_type_dirty.Value; }

    public bool can_change_account { get; }

    public bool can_change_time_in_force { get; }

    public bool can_change_order_type { get; }

    /// <summary>
    /// With only price and size dirty this reads "change price, size"; with nothing dirty it reads
    /// "(no changes)".
    /// </summary>
    public string dirty_items_text
    {
        get
        {
            var items = _dirty_items().ToList();
            if (items.Count == 0)
                return "(no changes)";

            return "change " + string.Join(", ", items);
        }
    }

    public BBOVM bbo { get; }

    public OrderPropertiesEditorVM properties_vm { get; }

    public ICommand modify_order { get; }

    public ICommand set_price_command { get; }

    /// <summary>
    /// Items are yielded in a fixed order: price, size, account, tif, type.
    /// </summary>
    IEnumerable<string> _dirty_items()
    {
        if (_price_dirty.Value)
            yield return "price";

        if (_size_dirty.Value)
            yield return "size";

        if (_account_dirty.Value)
            yield return "account";

        if (_time_in_force_dirty.Value)
            yield return "tif";

        if (_order_type_dirty.Value)
            yield return "type";
    }

    ViewModelBase.Property<SecurityImmutable> _security;
    ViewModelBase.Property<double> _price;

    ViewModelBase.Property<double> _current_price;
    ViewModelBase.Property<long> _current_size;
    ViewModelBase.Property<AccountTuple> _current_account;
    ViewModelBase.Property<TimeInForce> _current_time_in_force;
    ViewModelBase.Property<string> _current_order_type;

    ViewModelBase.Property<bool> _price_dirty;
    ViewModelBase.Property<bool> _size_dirty;
    ViewModelBase.Property<bool> _account_dirty;
    ViewModelBase.Property<bool> _time_in_force_dirty;
    ViewModelBase.Property<bool> _order_type_dirty;
}
}
