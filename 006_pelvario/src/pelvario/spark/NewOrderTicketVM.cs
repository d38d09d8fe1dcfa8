/*
 * Backs a new-order ticket that holds a price, a size calculator, an order-properties editor and a
 * best-bid/offer view for one security. Incoming security data and ticket properties arrive as
 * observables. Each security update refreshes the BBO view, and each properties update may seed
 * price and size. The send command validates price, size and both error sets before passing the
 * order to the model, and can then ask the view to close.
 */
using briribex.api.orderman;
using pelvario.ui;
using pelvario.ui.shell;
using System;
using briribex.api;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using briribex.settings;
using System.Reactive.Subjects;
using pelvario.spark.utilities;
using briribex.utils;
using System.Collections.Immutable;
using Newtonsoft.Json.Linq;

namespace pelvario.spark
{
    class NewOrderTicketVM : DisposableViewModelBase, IRequestViewClose
    {
        private readonly Property<SecurityImmutable> _security;
        public SecurityImmutable security { get { return _security.Value; } }

        /// <summary>
        /// NaN means no price has been entered; set_props and _validate_price treat NaN or infinity
        /// as empty.
        /// </summary>
        public double price { get; set; } = double.NaN;

        public CalculatorLogic size_calculator { get; }

        public OrderPropertiesEditorVM properties_vm { get; }

        public BBOVM bbo { get; }

        public bool close_on_send { get; set; }

        public ICommand send_order { get; }

        public ICommand set_price_command { get; }

        /// <summary>
        /// Wraps the single market-data value and the initial properties in one-shot observables
        /// for the main constructor.
        /// </summary>
        public NewOrderTicketVM(
            OrdersModel model,
            SecurityMD security_md,
            OrderDefinitionImmutable def,
            double price,
            long size,
            IObservable<int[]> calculator_buttons)

            : this(model,
              Observable.Return(security_md),
              Observable.Return(new InlineOrderTicketProperties(model, def, price, size)),
              calculator_buttons)
        {
        }

        /// <summary>
        /// Every settings emission builds fresh ticket properties and calculator buttons, so later
        /// settings changes reach the ticket too.
        /// </summary>
        public NewOrderTicketVM(
            OrdersModel model,
            SecurityMD security_md,
            IObservable<LadderSettings> settings)

            : this(model,
              Observable.Return(security_md),
              settings.Select(s => new InlineOrderTicketProperties(model, s)),
              settings.Select(s => s.calculator_buttons))
        {

        }

        public NewOrderTicketVM(
            OrdersModel model,
            IObservable<SecurityMD> security_md_source,
            IObservable<InlineOrderTicketProperties> props_source,
            IObservable<int[]> calculator_buttons)
        {
            // Until the first market data arrives, security reads the helper's default security.
            _security = backing(nameof(security), security_md_source.Select(smd => smd.security), SecurityDataHelper.Defaults.SecurityImmutable);
            properties_vm = new OrderPropertiesEditorVM(model, security_md_source, props_source.Select(p => p.order_props));
            bbo = new BBOVM();
            // Both validations run before the combined check, so an invalid price and an invalid
            // size are each flagged in the same click.
            send_order = new DelegateCommand<Side>(side => {
                bool is_price_valid = _validate_price();
                bool is_size_valid = size_calculator.validate();

                if (is_price_valid && is_size_valid && !HasErrors && !properties_vm.HasErrors)
                {
                    var def = properties_vm.create(side);
                    // The returned task is ignored, so send failures are not handled here, and the
                    // ticket may close before the model finishes.
                    model.send_order(security, def, price, size_calculator.value.Value).ignore();

                    if (close_on_send)
                        RequestClose?.Invoke(this, new EventArgs());
                }
            });

            set_price_command = new DelegateCommand<double>(price => { this.price = price; RaisePropertyChanged(nameof(price)); });

            // Arguments are evaluated left to right, so size_calculator is assigned before the
            // props subscription is created and set_props can use it.
            _dispose = Disposable.Create(
                bbo,
                security_md_source.OnDispatcher().Subscribe(smd => bbo.security_md = smd),
                size_calculator = new CalculatorLogic(0, calculator_buttons),
                props_source.OnDispatcher().Subscribe(p => set_props(p.price, p.size)));
        }

        /// <summary>
        /// A value from the source replaces the current one only when it is forced or the field is
        /// still empty. Example: with price 101.5 already typed, an unforced price of 100 is
        /// dropped, while a forced one replaces it.
        /// </summary>
        private void set_props(InlineUserProperty<double> price_prop, InlineUserProperty<long> size_prop)
        {
            if (price_prop.has_value && (price_prop.force_override || price.IsNaNOrInfinity()))
            {
                price = price_prop.value;
                RaisePropertyChanged(nameof(price));
            }

            // Size counts as empty when the calculator holds zero.
            if (size_prop.has_value && (size_prop.force_override || size_calculator.value == 0))
                size_calculator.value = size_prop.value;
        }

        private bool _validate_price()
        {
            if (price.IsNaNOrInfinity())
            {
                // The flash task is not awaited; the method returns false at once.
                flash_error(nameof(price)).ignore();

                return false;
            }

            return true;
        }

        #region IRequestViewClose

        /// <summary>
        /// Raised after a successful send when close_on_send is set.
        /// </summary>
        public event EventHandler RequestClose;

        #endregion
    }
}
