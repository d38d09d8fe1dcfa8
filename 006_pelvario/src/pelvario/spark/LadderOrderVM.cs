/*
 * Backs one order badge on a price ladder: it collects the orders sitting at one price, collapses
 * them to their distinct root orders through the owning ladder, and derives side colours, totals,
 * border, algo abbreviation and badge text from those roots. Callers feed it through add_order and
 * remove_order and then call update to recompute what is shown, while each badge-style emission
 * re-renders the text. It also cancels every root order, shows a phantom price while a price
 * change is in flight, and builds a mini order book filtered to this price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using briribex.api;
using briribex.api.orderman;
using pelvario;
using pelvario.spark;
using pelvario.spark.filters;
using pelvario.persist;
using pelvario.ui;
using pelvario.ui.shell;
using pelvario.ui.utility.text;
using NLog;
using System.IO;
using briribex.shell.orderbook;

namespace pelvario.spark { 
    internal class LadderOrderVM : DisposableViewModelBase {
        private readonly LadderVM _owner;
        private readonly IBus _bus;
        private readonly Property<FontFamily> _font_family;
        private readonly Property<FontWeight> _font_weight;
        private readonly Property<double> _font_size;
        private readonly Property<double> _grid_row_height;
        private readonly Property<Brush> _foreground;
        private readonly Property<Brush> _background;
        private readonly Property<Brush> _hoverbackground;
        private readonly Property<Brush> _border;
        private readonly Property<bool> _has_multiple_orders_at_same_level;
        private readonly Property<bool> _is_hedge_order;
        private readonly Property<string> _algo_type;
        private readonly Property<string> _algo_studio_abbreviation;
        private IObservable<LadderSettings.BadgeStyle> _bs;
        private LadderSettings.BadgeStyle _current_badge_style;
        private long filled;
        private long quantity;
        private uint num_root_orders;
        private long working_quantity;
        /// <summary>
        /// Starts at uint.MaxValue, so the first order carrying a piq value always replaces it and
        /// fires piq_changed.
        /// </summary>
        private uint? _min_piq = uint.MaxValue;
        /// <summary>
        /// Keyed by each order's own Key, so adding the same key again overwrites its tuple; Item2
        /// is the piq value, while Item3 and Item4 feed the algo abbreviation and badge colour in
        /// update.
        /// </summary>
        private readonly Dictionary<uint, ValueTuple<OrderRecordImmutable, uint?, AlgoData?, AlgoDefinitionMetadata?>> _orders = new Dictionary<uint, ValueTuple<OrderRecordImmutable, uint?, AlgoData?, AlgoDefinitionMetadata?>>();

        private LadderModel model => _owner.model;

        public LadderOrderVM(ValueTuple<OrderRecordImmutable, uint?, AlgoData?, AlgoDefinitionMetadata?> op, double real_price, LadderVM owner, IBus bus, IObservable<LadderSettings.BadgeStyle> bs) {
            _owner = owner;
            _bus = bus;
            _bs = bs;
            _real_price = real_price;

            var defaults = UserSettings.factory_defaults.ladder;
            // Display properties are built from owner.settings through each selector, with the
            // matching UserSettings factory default passed alongside.
            _font_family = backing<FontFamily, LadderSettings>(nameof(font_family), owner.settings, s=>new FontFamily(s.orders_column.font_family), defaults.orders_column.font_family.Apply(f=> new FontFamily(f)));
            _font_weight = backing<FontWeight, LadderSettings>(nameof(font_weight), owner.settings, s => s.orders_column.font_weight.from_open_type_weight_safe(), defaults.orders_column.font_weight.from_open_type_weight_safe());
            _font_size = backing<double, LadderSettings>(nameof(font_size), owner.settings, s=>s.orders_column.font_size, defaults.orders_column.font_size);
            _foreground = backing<Brush, LadderSettings>(nameof(foreground), owner.settings, s=>s.orders_column.foreground.rgb_brush(), defaults.orders_column.foreground.rgb_brush());
            _grid_row_height = backing<double, LadderSettings>(nameof(grid_row_height), owner.settings, s=>s.row_height, defaults.row_height);
            _background = backing<Brush>(nameof(background), _color_bg_brush);
            _hoverbackground = backing<Brush>(nameof(hoverbackground), _color_bg_brush);
            _border = backing<Brush>(nameof(border), _color_bg_brush);
            _has_multiple_orders_at_same_level = backing<bool>(nameof(has_multiple_orders_at_same_level), false);
            _is_hedge_order = backing<bool>(nameof(is_hedge_order), false);
            _algo_type = backing<string>(nameof(algo_type), "");
            _algo_studio_abbreviation = backing(nameof(algo_studio_abbreviation), string.Empty);
                    
            // Seeds _orders and min_piq before subscribing; the badge text reads quantity and
            // filled, which only update recomputes.
            add_order(op);
            // _dispose holds the badge-style subscription; each emission caches the style and
            // re-formats text_lines.
            _dispose = Disposable.Create(
                _bs.Subscribe(badge => {
                    _current_badge_style = badge;
                    _set_badge_text();
                })
            );
        }
        
        private void _set_badge_text() {
            // text_lines has a private setter with no change notification of its own, hence the
            // explicit RaisePropertyChanged after formatting from side, totals and style.
            text_lines = BadgeRender.format(side, quantity, filled, _current_badge_style);
            RaisePropertyChanged(nameof(text_lines));
        }

        private double _real_price;
        /// <summary>
        /// NaN means no price change is pending, so price falls back to _real_price.
        /// </summary>
        private double _phantom_price = double.NaN;
        public void update() {
            Color dark;
            // Anything other than Buy or Sell, such as Undefined for roots on mixed sides, uses
            // the blended colour.
            switch (side) {
                case Side.Buy:
                    dark = BRIRIBEXColors.MarketData.bid_alt;
                    break;
                case Side.Sell:
                    dark = BRIRIBEXColors.MarketData.ask_alt;
                    break;
                default:
                    dark = BRIRIBEXColors.MarketData.bid_ask_alt_blend;
                    break;
            }

            var darker2 = BRIRIBEXColor.darken2(dark.R, dark.G, dark.B, 0.75);
            var color_darkbg = new Color() { A = 0xFF, R = darker2.Item1, G = darker2.Item2, B = darker2.Item3 };
            var darkbg = new SolidColorBrush(dark);
            darkbg.Freeze();
            background = darkbg;
            // With pct_complete 0 the first colour occupies no width and _darkbg runs from 0 to 1,
            // so the hover brush renders as solid _darkbg.
            hoverbackground = mkbrush(color_darkbg, _darkbg, 0);

            // Totals are reset and rebuilt from the distinct roots, so several stored orders
            // sharing one root count that root only once.
            quantity = filled = 0;
            num_root_orders = 0U;
            working_quantity = 0;
            foreach (var o in _root_nodes()) {
                num_root_orders++;
                filled += o.filled();
                working_quantity += o.working_quantity();
                quantity += o.quantity();
            }

            // Border and algo fields are derived only for exactly one root: the gateway metadata
            // colour is used, overridden by the algo badge colour when the metadata has one.
            if (num_root_orders == 1) {
                var order_key = _root_nodes().First();
                var metadata = _owner.model.order_gateway.factory.get_metadata(order_key);
                border = metadata.Color.rgb_brush();

                ValueTuple<OrderRecordImmutable, uint?, AlgoData?, AlgoDefinitionMetadata?> algo_order;
                // Looks up by the root's key, so this only hits when the root record itself was
                // added to _orders.
                if (_orders.TryGetValue(order_key.Key, out algo_order)) {
                    // A null or empty metadata abbreviation falls back to one generated from the
                    // algo name.
                    var algo_abbreviation = (algo_order.Item4?.abbreviation == string.Empty || algo_order.Item4?.abbreviation == null) ? 
                        GenerateAbbreviation(algo_order.Item3) : algo_order.Item4?.abbreviation;
                    algo_studio_abbreviation = sanitize_abbreviation(algo_abbreviation);
                    border = algo_order.Item4?.badge_color?.rgb_color().rgb_brush() ?? border;
                }

                if (OrderUtils.is_algo_order(order_key.order_type()))
                    algo_type = order_key.order_type();
                else
                    algo_type = "";
            } else
                border = new SolidColorBrush(dark);

            has_multiple_orders_at_same_level = num_root_orders > 1;
            // True if any root is a hedging leg, even when several roots share the level.
            is_hedge_order = _root_nodes().Any(o => o.sub_type() == OrderSubType.HedgingLeg);
            
            // generate an abbreviation given an algo
            string GenerateAbbreviation(AlgoData? algo) {
                // A single-word name yields the whole word and two or more words yield the first
                // letters of the first two, e.g. "Iceberg Slicer Pro" gives "IS"; no algo data
                // gives an empty string.
                char[] _delimiters = { ' ' };
                string abbreviation = string.Empty;
                
                if(algo.HasValue) {
                    string[] token = algo.Value.name.Split(_delimiters);
                    if (token.Count() == 1) {    
                        if (token[0].Count() > 1)
                            abbreviation = token[0];
                        else
                            abbreviation = token[0];
                    } else
                        abbreviation = GlobalExtensions.list_string(token.Take(2).Select(bs => bs.Substring(0, 1)), string.Empty);
                }

                return abbreviation.ToUpper();
            }

            // ensures we can only have 2 characters for our abbreviation
            string sanitize_abbreviation(string ab) {
                // Keeps at most two characters and upper-cases, e.g. a generated "SNIPER" becomes
                // "SN".
                string res = ab;
                if (ab.Length > 2)
                    res = res.Substring(0, 2);

                return res.ToUpper();
            }
            // Runs last so the text uses the totals and side just recomputed.
            _set_badge_text();
        }

        /// <summary>
        /// Left-to-right gradient at mid-height that is solid color up to pct_complete and solid
        /// endcolor after it, e.g. 0.4 paints the first 40% in color with a hard edge.
        /// </summary>
        private static Brush mkbrush(Color color, Color endcolor, double pct_complete) => new LinearGradientBrush(
            new GradientStopCollection{
                new GradientStop(color, 0),
                new GradientStop(color, pct_complete),
                new GradientStop(endcolor, pct_complete),
                new GradientStop(endcolor, 1)}) {
            StartPoint = new Point(0, 0.5),
            EndPoint = new Point(1, 0.5),
        };

        private static readonly Color _colorbg = Colors.White;

        private static readonly Color _darkbg = Color.FromRgb(0xBF, 0xBF, 0xBF);

        private static readonly Brush _color_bg_brush = _colorbg.rgb_color().rgb_brush();

        public event Action piq_changed;

        /// <summary>
        /// Overwrites any entry with the same key. A piq value replaces min_piq when this is the
        /// only order or when it is lower, e.g. piqs 5, then 3, then 7 leave min_piq at 3; orders
        /// without piq leave it unchanged.
        /// </summary>
        public void add_order(ValueTuple<OrderRecordImmutable, uint?, AlgoData?, AlgoDefinitionMetadata?> new_op) {
            _orders[new_op.Item1.Key] = new_op;
            if (new_op.Item2 != null) {
                if (_orders.Count == 1 && new_op.Item2.Value != min_piq)
                    min_piq = new_op.Item2.Value;
                else if (new_op.Item2.Value < min_piq)
                    min_piq = new_op.Item2.Value;
            }
        }

        /// <summary>
        /// Min over nullable values gives null when no remaining order has a piq, and comparing
        /// with null is false, so min_piq is kept; it only ever rises here, e.g. removing the piq-3
        /// order from 3, 5, 7 moves it to 5.
        /// </summary>
        public void remove_order(uint order_key) {
            _orders.Remove(order_key);
            var lowest_piq = _orders.Select(op => op.Value.Item2).Where(piq => piq.HasValue).Min();
            if (lowest_piq > min_piq)
                min_piq = lowest_piq;
        }

        public uint security_key => _owner.security.Id;
        /// <summary>
        /// Shows the phantom price while a price change is pending, otherwise the real price.
        /// </summary>
        public double price => double.IsNaN(_phantom_price) ? _real_price : _phantom_price;
        public double real_price => _real_price;

        /// <summary>
        /// Mixed sides give Undefined. With no roots, FirstOrDefault returns the enum default.
        /// </summary>
        public Side side => _root_nodes().Select(o => o.side()).Distinct().Apply(sides => {
            if (sides.Count() > 1) return Side.Undefined;
            return sides.FirstOrDefault();
        });

        /// <summary>
        /// Maps each stored order to its root at this price through the owner, then keeps one
        /// record per key chosen by OrderUtils.RecordKeySelector.
        /// </summary>
        private IEnumerable<OrderRecordImmutable> _root_nodes() => _orders.Values.Select(_owner.get_root_at_price)
            .DistinctOn(OrderUtils.RecordKeySelector);

        public IReadOnlyList<string> text_lines {get; private set;}
        public bool has_phantom_price => !double.IsNaN(_phantom_price);

        /// <summary>
        /// Each read builds a new command; running it cancels every root order and then raises
        /// command_executed.
        /// </summary>
        public ICommand cancel_command => new DelegateCommand(() => _execute_command(_cancel_order));

        public event Action command_executed;
        private void _execute_command(Action action) {
            action();
            command_executed?.Invoke();
        }

        public FontFamily font_family => _font_family.Value;
        public FontWeight font_weight => _font_weight.Value;
        public double font_size => _font_size.Value;
        public double grid_row_height => _grid_row_height.Value;
        public Brush foreground => _foreground.Value;

        public Brush background { get { return _background.Value; } private set { _background.Value = value; } }
        public Brush hoverbackground { get { return _hoverbackground.Value; } private set { _hoverbackground.Value = value; } }
        public Brush border { get { return _border.Value; } private set { _border.Value = value; } }

        public string summary => _root_nodes().Any() ? 
                "Badge containing root orders: " + string.Join(",", _root_nodes().Select(o => o.Key)) 
                : String.Empty;

        /// <summary>
        /// Set reports whether the value changed, and only then is piq_changed raised.
        /// </summary>
        public uint? min_piq { get { return _min_piq; } set { if(Set(ref _min_piq, value)) piq_changed?.Invoke(); } }
        public bool has_multiple_orders_at_same_level { get { return _has_multiple_orders_at_same_level.Value; } private set { _has_multiple_orders_at_same_level.Value = value; } }
        public bool is_hedge_order { get { return _is_hedge_order.Value; } private set { _is_hedge_order.Value = value; } }
        public string algo_type { get { return _algo_type.Value; } private set { _algo_type.Value = value; } }
        public string algo_studio_abbreviation { get { return _algo_studio_abbreviation.Value; } private set { _algo_studio_abbreviation.Value = value; } }
        public IReadOnlyList<uint> order_keys => _orders.Keys.ToReadOnlyList();
        public IEnumerable<OrderRecordImmutable> root_orders => _root_nodes();

        private void _cancel_order() {
            foreach (var rn in _root_nodes()) {
                // The gateway result is passed to ignore and not awaited, so the loop does not
                // wait for each cancellation.
                _owner.model.order_gateway.cancel_order(rn).ignore();
            }
        }

        /// <summary>
        /// Orders with no working quantity are skipped. The new price shows at once as a phantom,
        /// and a counter of in-flight changes keeps it until the last one finishes, so overlapping
        /// changes don't clear each other's phantom; on success it stays 3 more seconds. The
        /// order's current quantity is resent as size.
        /// </summary>
        public async void try_set_price(OrderRecordImmutable order, double new_price) {
            if (order.working_quantity() <= 0) return;
            _phantom_price = new_price;
            RaisePropertyChanged(nameof(price));
            _n_active_price_change_ops++;
            if (await _owner.model.order_gateway.update_order(order, price: new_price, size: order.State.Quantity))
                await Task.Delay(3000);
            --_n_active_price_change_ops;
            if (_n_active_price_change_ops == 0) {
                _phantom_price = double.NaN;
                RaisePropertyChanged(nameof(price));
            }
        }

        private int _n_active_price_change_ops;

        public OrderBookVM create_orderbook_vm() {
            // Minimum and maximum both equal real_price, which narrows the mini book to this
            // level, combined with working status and every algo order type known to the gateway
            // factory.
            var filter_state = new DoubleMinMaxState {
                minimum = { value = real_price },
                maximum = { value = real_price }
            };

            var startup_data = new OrderBookStartupData(new FilterStates { 
                security_criteria = new SecurityCriteria(_owner.security), 
                price = filter_state, 
                statuses = new[] { OrderStatus.Working },
                order_types = _owner.model.order_gateway.factory.all_algo_orders().Select(o => AlgoID.from_algo_key(AlgoKey.from_order_type(o.Value.order_type))).ToArray(),
            }, OrderBookStartupData.default_mini_grid.with(_owner.current_settings.mini_ob.value), false);
            
            // Seeded from the startup grid; the subscription below pushes later mini_ob changes
            // from the ladder settings into it.
            var settings_man = new WindowSettingsManager<OrderBookGridSettings>.DisconnectedImpl(startup_data.orderbook_grid);
                
            var ob_vm = new OrderBookVM(_owner.bus, null, _owner.model.order_gateway, settings_man, true);
            _owner.settings.Subscribe(s => { settings_man.instance_settings = settings_man.instance_settings.with(s.mini_ob.value); });

            // Each Insert(0) pushes earlier inserts right, and insert_front adds the check column
            // last, so the final order is Check, Cancel, Update, EditableQty, EditablePrice,
            // Commit, Detach, then the existing columns.
            ob_vm.columns.Insert(0, new OrderBookVM.DetachColumn(typeof(MiniOrderBookView)));
            ob_vm.columns.Insert(0, new OrderBookVM.CommitColumn());
            ob_vm.columns.Insert(0, new OrderBookVM.EditablePriceColumn());
            ob_vm.columns.Insert(0, new OrderBookVM.EditableQtyColumn());
            ob_vm.columns.Insert(0, new OrderBookVM.UpdateColumn(typeof(MiniOrderBookView)));
            ob_vm.columns.Insert(0, new OrderBookVM.CancelColumn(nameof(cancel_command)));
            ob_vm.columns.insert_front(new OrderBookVM.CheckColumn("is_selected"));
            ob_vm.load_from(startup_data);
            
            return ob_vm;
        }

        public override string ToString() => $"Price: {price} Order Count: {_orders.Values.Count()} Root Order Count: {_root_nodes().Count()} PIQ: {(min_piq != null ? min_piq.Value.ToString() : "")}";
    }
}
