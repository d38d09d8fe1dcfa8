/*
 * Builds the WPF pieces of an order book grid and the view models behind order editing. The column
 * classes create cell views whose bindings and key gestures route edits to the row's modify and
 * revert commands, and the popup content hosts an algo editor with OK/Cancel buttons. RenderUtils
 * supplies shared bindings and converters for row background, foreground and font weight.
 * CustomStateSynchronizer fills the owner's current_algo_custom_state list from a selected row or
 * one of its visible descendants. OrderParamsVM holds account, price, size and algo-definition
 * state and merges their dirty and valid signals into single observable flags.
 */
using briribex;
using briribex.api;
using briribex.api.orderman;
using pelvario.config;
using briribex.config;
using pelvario.ui;
using pelvario.ui.converters;
using pelvario.ui.controls;
using static pelvario.ui.controls.DIYGrid;
using pelvario.ui.shell;
using pelvario.ui.spark;
using pelvario.ui.spark.converters;
using pelvario.ui.utilities;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

using Brush = System.Windows.Media.Brush;
using TextBox = System.Windows.Controls.TextBox;

namespace pelvario.spark
{
	internal partial class OrderBookVM : DisposableViewModelBase, IHandleRowSelection, IHandleGridSorting, IRequestRowSelection
	{
 #region Custom row templates
		public partial class UpdateColumn : FrameworkElementColumnBase<OrderBookGridView.ColumnKeys>
		{
			/// <summary>
			/// Builds the popup body: an algo editor in a star-sized top row and an OK/Cancel strip
			/// in an auto-sized bottom row. The editor's DataContext is order_mod_vm on the nearest
			/// ancestor Popup's DataContext, and its other bindings read algo_vm, algo_params and
			/// read_only from that object, all of which OrderParamsVM below exposes.
			/// </summary>
			FrameworkElement _make_content(Popup popup)
			{
				var algo_grid =
					new AlgoEditorGridView
					{
						Margin = new Thickness(6),
						CanUserChangeAlgoRoot = false
					}
					.bind_propertyvalue(FrameworkElement.DataContextProperty, WPFHelper.join_binding_paths("DataContext", "order_mod_vm"), RelativeSource: new RelativeSource(RelativeSourceMode.FindAncestor, typeof(Popup), 1))
					.bind_propertyvalue(AlgoEditorGridView.AlgoRootsProperty, WPFHelper.join_binding_paths("algo_vm", "algo_roots"))
					.bind_propertyvalue(AlgoEditorGridView.SelectedAlgoRootProperty, WPFHelper.join_binding_paths("algo_vm", "algo_root"))
					.bind_propertyvalue(AlgoEditorGridView.AlgoParamsProperty, "algo_params")
					.bind_propertyvalue(AlgoEditorGridView.IsReadOnlyProperty, "read_only");

				// The first style resource found wins; if none of the three exists, style is null
				// and the styles derived from it below simply have no base style.
				var style =
					Application.Current.TryFindResource("DialogSkirtButtonStyle") as Style
					?? Application.Current.TryFindResource("CommonButton") as Style
					?? Application.Current.TryFindResource(typeof(Button)) as Style;

				// The command comes from the Popup's DataContext, and the converter is given an
				// action that closes the popup, so the OK button is tied to both sending the
				// modification and dismissing the popup.
				var send_binding =
					new Binding(WPFHelper.join_binding_paths("DataContext", "modify_selected_orders_cmd"))
					{
						Converter = CommandWithActionWrapper.mk_wrap_converter(() => popup.IsOpen = false),
						RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(Popup), 1)
					};

				var send_style =
					new Style(typeof(Button), style)
					.combine(new Setter(Button.CommandProperty, send_binding));

				// These keys must match the third argument of the DialogSkirtItems below; the OK
				// item is built with a null command, so its command comes only from the Setter in
				// send_style.
				var style_sel = new KeyedStyleSelector
				{
					Map =
					{
					   new StyleSelectorKeyValue { Key = "SendAttachButtonStyleKey", Value = send_style },
					   new StyleSelectorKeyValue { Key = "CancelButtonStyleKey", Value = new Style(typeof(Button), style) }
					}
				};

				var right_items = new DialogSkirt
				{
					RightItems = new[]
					{
						new DialogSkirtItem("OK", null, "SendAttachButtonStyleKey") { is_default = true },
						new DialogSkirtItem("Cancel", new DelegateCommand(() => popup.IsOpen = false), "CancelButtonStyleKey") { is_cancel = true }
					},
					RightItemContainerStyleSelector = style_sel
				};

				// Places the button strip in the auto-height second row, leaving the editor in the
				// first row to take the remaining space.
				right_items.SetValue(Grid.RowProperty, 1);

				var g =
					new Grid { RowDefinitions = { new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
												  new RowDefinition { Height = GridLength.Auto } } }
					.add(algo_grid)
					.add(right_items);

				return
					new Border
					{
						Background = BRIRIBEXColors.common_background_brush,
						BorderThickness = new Thickness(1),

						// just to identify it in Snoop
						Name = "update_border",

						Child = g
					};
			}
		}

		public class EditableQtyColumn : FrameworkElementColumnBase<OrderBookGridView.ColumnKeys>
		{
			/// <summary>
			/// A fixed 40-wide column whose id is the enum key's name, shared by each row's
			/// quantity editor.
			/// </summary>
			public EditableQtyColumn() : base(OrderBookGridView.ColumnKeys.EditableQty)
			{
				this.id = key.ToString();
				this.Header = "Qty";
				this.Width = 40;
			}

			public override FrameworkElement view_factory()
			{
				// Each cell edits the row's prospective_quantity; Enter and the control's own
				// commit both run modify_order_quantity_andor_price, while Escape runs the revert
				// command to drop the typed value.
				var p = new TickUpDownNullableUIntCommit();

				p.SetBinding(TickUpDownNullableUIntCommit.SourceValueProperty, "prospective_quantity");
				p.SetBinding(TickUpDownNullableUIntCommit.OnCommitProperty, "modify_order_quantity_andor_price");
				p.InputBindings.Add(_create_keyinput_binding(Key.Return, "modify_order_quantity_andor_price"));
				p.InputBindings.Add(_create_keyinput_binding(Key.Escape, "revert_prospective_order_quantity_andor_price"));

				return p;
			}
		}

		public class EditablePriceColumn : FrameworkElementColumnBase<OrderBookGridView.ColumnKeys>
		{
			public EditablePriceColumn() : base(OrderBookGridView.ColumnKeys.EditablePrice)
			{
				this.id = key.ToString();
				this.Header = "Price";
				this.Width = 64;
			}

			public override FrameworkElement view_factory()
			{
				var p = new PriceEntryCommitControl();

				// the price display will bound to the "price" property on this (unless the user's being adventurous and changing the templates)
				p.SetBinding(PriceEntryCommitControl.RealPriceProperty, new Binding("price"));

				// this is where the display's current typed/editing value will go, once the user enters something.  Unencumbered by price-crossing logic.
				p.SetBinding(PriceEntryCommitControl.SourceValueProperty, "prospective_price");

				// feed it the top-level defined quote spec, so we can look up tick format functions
				p.SetBinding(PriceEntryCommitControl.SourceContractSpecProperty, "contract_spec");

				// command to execute when the user hits [enter] as a "just take my edits" action
				p.SetBinding(PriceEntryCommitControl.OnCommitProperty, "modify_order_quantity_andor_price");

				// Enter is bound here as well as through OnCommit, and Escape reverts the
				// prospective values, matching the quantity column so both cells behave the same.
				p.InputBindings.Add(_create_keyinput_binding(Key.Return, "modify_order_quantity_andor_price"));
				p.InputBindings.Add(_create_keyinput_binding(Key.Escape, "revert_prospective_order_quantity_andor_price"));

				return p;
			}
		}

		public class CommitColumn : FrameworkElementColumnBase<OrderBookGridView.ColumnKeys>
		{
			/// <summary>
			/// A 20-wide column with no header that holds only the commit button.
			/// </summary>
			public CommitColumn() : base(OrderBookGridView.ColumnKeys.Commit)
			{
				this.id = key.ToString();
				this.Width = 20;
			}

			public override FrameworkElement view_factory()
			{
				return
					new Grid
					{
						HorizontalAlignment = HorizontalAlignment.Center,
						VerticalAlignment = VerticalAlignment.Center,
						Width = 20,
						Height = 20,

						Children =
						{
							new Button
							{
								// The button runs the same modify command as Enter in the editable
								// cells, so the command's can-execute state decides whether the
								// button is enabled.
								Name = "commit_button",
								Content = "✔",
								HorizontalAlignment = HorizontalAlignment.Stretch,
								VerticalAlignment = VerticalAlignment.Stretch,
								Style =
									new Style(typeof(Button))
									{
										Triggers =
										{
											new Trigger
											{
												// The green background and white foreground apply
												// only while the button is enabled; a disabled
												// button falls back to the default look. The brushes
												// are frozen so one instance can be shared by every
												// row.
												Property = Button.IsEnabledProperty,
												Value = true,
												Setters =
												{
													new Setter(Button.BackgroundProperty, WPFExtensions.frozen(new SolidColorBrush(Colors.Green))),
													new Setter(Button.ForegroundProperty, WPFExtensions.frozen(new SolidColorBrush(Colors.White)))
												}
											}
										}
									},

								}
									.bind_propertyvalue(Button.CommandProperty, "modify_order_quantity_andor_price")
						}
					};
			}
		}

		#endregion

		#region colors/etc state

		static class RenderUtils
		{
			/// <summary>
			/// Combines the enclosing ListBoxItem's IsSelected with the row's status. For example,
			/// an unselected Working row gets the working-order brush, while a selected Working row
			/// or any non-Working row gets Transparent, so selection highlighting shows through.
			/// </summary>
			public static BindingBase _get_background_binding()
				=> new MultiBinding
				   {
					   Converter = _background_converter,
					   Bindings =
					   {
						   new Binding("IsSelected")
						   {
							   RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ListBoxItem), 1)
						   },
						   new Binding("status")
					   }
				   };

			/// <summary>
			/// When child-row animation is off, this returns the column's own font_brush binding
			/// unchanged; otherwise is_child and that brush go through _foreground_converter, which
			/// dims child rows.
			/// </summary>
			public static BindingBase get_foreground_binding(ColumnBase col)
			{
				var alt_fg_bind = new Binding("font_brush") { Source = col };

				if (!_animate_child_order_rows)
					return alt_fg_bind;

				return new MultiBinding
				{
					Converter = _foreground_converter,
					Bindings =
					{
						new Binding("is_child"),
						alt_fg_bind
					}
				};
			}

			/// <summary>
			/// Buy uses the bid color; every other side value uses the ask color, and the result is
			/// then dimmed for child rows the same way as other foregrounds.
			/// </summary>
			public static Brush get_side_brush(OrderBookRowVM r) => get_foreground(r, r.side == Side.Buy ? BRIRIBEXColors.MarketData.bid : BRIRIBEXColors.MarketData.ask);
			public static BindingBase get_font_weight_binding() => new Binding("is_child") { Converter = _font_weight_converter };
			/// <summary>
			/// Applies child dimming only when the configuration option is on, so callers can pass
			/// a brush without checking the option themselves.
			/// </summary>
			public static Brush get_foreground(OrderBookRowVM row, Brush brush) => _animate_child_order_rows ? _get_foreground(row.is_child, brush) : brush;

			private static Brush _get_foreground(bool is_child, Brush brush)
			{
				if (is_child)
				{
					// The brush is cloned before changing its opacity, so the shared color brush
					// passed in is left untouched and child rows get their own copy at 0.75
					// opacity.
					brush = brush.Clone();
					brush.Opacity = .75;
				}

				return brush;
			}

			/// <summary>
			/// Both weights are Normal, so _font_weight_converter currently yields the same weight
			/// for child and root rows; since these are mutable statics, assigning them changes
			/// later conversions.
			/// </summary>
			public static FontWeight root_font_weight = FontWeights.Normal;
			public static FontWeight child_font_weight = FontWeights.Normal;

			static readonly IMultiValueConverter _foreground_converter = ValueConverter.create<bool, Brush, Brush>(_get_foreground);

			public static double font_size = 11;

			public static readonly IValueConverter _sub_type_text_converter = new OrderSubTypeDisplayTextConverter();

			public static readonly IValueConverter _side_brush_converter = new AnonymousValueConverter<Side, Brush>((Side s) => s == Side.Buy ? BRIRIBEXColors.MarketData.bid : BRIRIBEXColors.MarketData.ask);

			public static readonly IValueConverter _font_weight_converter = new AnonymousValueConverter<bool, FontWeight>((is_child) => is_child ? child_font_weight : root_font_weight);

			public static readonly IMultiValueConverter _price_text_converter = new TickDisplayConverter();

			public static readonly IMultiValueConverter _background_converter = new AnonymousMultiValueConverter<bool, OrderStatus, Brush>
			((selected, status) =>
				!selected && status == OrderStatus.Working ? (Brush)BRIRIBEXColors.Orders.working_order_background_brush :
					Brushes.Transparent);

			/// <summary>
			/// Read once when the class is initialized, so a configuration change afterwards does
			/// not switch the rendering mode.
			/// </summary>
			static readonly bool _animate_child_order_rows = Configuration.get<OrderBookOptions>().animate_child_order_rows;
		}
		#endregion

		#region Syncing "custom" algo state based on what was selected

		partial class CustomStateSynchronizer
		{
			private readonly OrderBookVM _vm;
			/// <summary>
			/// The row whose state is mirrored; when it is null, _refresh leaves the custom-state
			/// list empty.
			/// </summary>
			private OrderBookRowVM _synced_row;

			public CustomStateSynchronizer(OrderBookVM vm)
			{
				_vm = vm;
			}

			// sync off the SERVER->CLIENT value, the last value it told us it was running internally.
			// so, AFTER the user edits the algo params, it doesn't change until a modify comes back that successfully changes the algo.
			void _refresh()
			{
				// Clears first so that a null row, or a row tree without any state, ends with an
				// empty list rather than stale entries.
				_vm.current_algo_custom_state.Clear();

				if (_synced_row == null)
					return;

				var sync =
					_synced_row.order.dynamic_custom_state();

				// if the row itself doesn't have state (e.g. a child), check to see if any of its children does...
				if (sync.is_null_or_empty())
					foreach (var child_row in
						_vm._row_collection.get_descendent_rows(_synced_row.order_key)
							.Where(child => _vm._row_collection.filter?.Invoke(child.order_tuple) ?? true))
					{
						// Takes the first descendant that passes the row filter (all descendants
						// when there is no filter) and has non-empty state; if none has any, sync
						// keeps the last value checked, which empty_if_null treats as empty.
						sync = child_row.order.dynamic_custom_state();

						if (!sync.is_null_or_empty())
							break;
					}

				// Entries are sorted by key so the displayed list has a stable order whatever
				// order the state arrives in.
				foreach (var kv in sync.empty_if_null().OrderBy(kv => kv.Key))
					_vm.current_algo_custom_state.Add(new NamedValueVM(kv.Key, fmt_param(kv.Value)));
			}

			/// <summary>
			/// Turns one parameter into display text: null becomes null, arrays are formatted
			/// recursively and joined, so an array of Int32 1 and 2 gives "1, 2", and an unhandled
			/// case shows its case name in parentheses. Numbers use ToString, so they follow the
			/// current culture.
			/// </summary>
			static string fmt_param(DynamicOrderParam dyn_param)
			{
				switch (dyn_param?.ValueCase)
				{
					case null: return null;
					case DynamicOrderParam.ValueOneofCase.AsArray: return string.Join(", ", dyn_param.AsArray.Element.Select(fmt_param));
					case DynamicOrderParam.ValueOneofCase.AsBool: return dyn_param.AsBool.ToString();
					case DynamicOrderParam.ValueOneofCase.AsDouble: return dyn_param.AsDouble.ToString();
					case DynamicOrderParam.ValueOneofCase.AsEnumerated: return dyn_param.AsEnumerated.EnumValue;
					case DynamicOrderParam.ValueOneofCase.AsInt32: return dyn_param.AsInt32.ToString();
					case DynamicOrderParam.ValueOneofCase.AsQuantity: return dyn_param.AsQuantity.ToString();
					case DynamicOrderParam.ValueOneofCase.AsString: return dyn_param.AsString;
					default: return $"({dyn_param.ValueCase})";
				}
			}
		}

		#endregion

		#region order params stuff (new, replace etc)

		public partial class OrderParamsVM : DisposableViewModelBase
		{
			private readonly SelectorProperty<AccountTuple, AccountTuple?>	_accounts;
			private readonly OrderBookVM									_owner;
			private readonly Property<bool>									_is_dirty;
			private readonly Property<bool>									_is_dirty_algo;
			private readonly Property<bool>									_is_valid;
			/// <summary>
			/// Fed by the price and size parameters' change events; each is combined with the
			/// matching algo_vm stream to produce is_dirty and is_valid.
			/// </summary>
			private readonly Subject<bool>									_is_dirty_price_size;
			private readonly Subject<bool>									_is_valid_price_size;
			private PriceParamVM											_price_param;
			private SizeParamVM												_size_param;

			public OrderParamsVM(
				OrderBookVM owner,
				AlgoFormats init_format,
				AlgoEditingPermissions init_permissions)
			{
				_owner = owner;
				// The algo view model starts from empty algo data with the initial format and
				// permissions; on_algos loads a real definition later.
				algo_vm = AlgoDefinitionVM.create(_model, AlgoData.empty, init_format, init_permissions);

				// The item list comes from the factory's account subscription. A default is taken
				// from the first account-tuple list that is not empty, its first element only, and
				// only once because of Take(1). The last lambda falls back to the first listed
				// account, or null when there are none.
				_accounts = backing(
								nameof(selected_account),
								_model.factory.subscribe_account_tuples(),
								_model.admin_model
										.on_account_tuples
										.Where  (ts => ts.Count > 0)
										.Select (ts => new InlineUserProperty<AccountTuple>(ts[0]))
										.Take   (1),
								(AccountTuple a)			=> (AccountTuple?)a,
								()							=> accounts.Cast<AccountTuple?>().FirstOrDefault());

				bbo = new BBOVM { security_md = security_md };

				// Both pay-up commands share one can-execute check, and the security_md setter
				// re-queries both when the market data changes.
				_payup_bid_cmd = new DelegateCommand<int>(on_payup_bid,		_all_payup_can_execute);
				_payup_ask_cmd = new DelegateCommand<int>(on_payup_ask,		_all_payup_can_execute);

				_is_dirty_price_size = new Subject<bool>();
				_is_valid_price_size = new Subject<bool>();

				// CombineLatest emits only after both sides have emitted. For example, price/size
				// clean with the algo dirty gives true, and price/size valid with the algo invalid
				// gives is_valid false.
				var is_dirty = _is_dirty_price_size.CombineLatest(algo_vm.subscribe_is_definition_dirty(), (a, b) => a || b);
				var is_valid = _is_valid_price_size.CombineLatest(algo_vm.subscribe_is_valid(), (a, b) => a && b);

				// Until the combined streams first emit, all three flags read false.
				_is_dirty		= backing(nameof(is_dirty),			is_dirty,							false);
				_is_dirty_algo	= backing(nameof(is_dirty_algo),	algo_vm.subscribe_is_definition_dirty(),	false);
				_is_valid		= backing(nameof(is_valid),			is_valid,							false);

				_size_param	= new SizeParamVM();
				_price_param = new PriceParamVM
				{
					spec = spec
				};

				// Keeps has_value in step with the price: a NaN value means no price has been
				// given.
				_price_param.value_changed +=
					(old, @new) => _price_param.has_value = !double.IsNaN(@new);

				// The event argument is ignored; dirtiness is recomputed from both parameters, so
				// either one being dirty makes the price/size side dirty.
				Action<bool> on_dirty_changed =
					(_) => _is_dirty_price_size.OnNext(_price_param.is_dirty || _size_param.is_dirty);

				_price_param   .is_dirty_changed += on_dirty_changed;
				_size_param    .is_dirty_changed += on_dirty_changed;

				Action<bool> on_valid_changed =
					(_) => _is_valid_price_size.OnNext(_price_param.is_valid && _size_param.is_valid);

				_price_param  .is_valid_changed += on_valid_changed;
				_size_param   .is_valid_changed += on_valid_changed;

				// to kick off the defaults
				on_valid_changed(true);

				// Only the BBO and algo view models are disposed through this composite.
				_dispose = new System.Reactive.Disposables.CompositeDisposable(bbo, algo_vm);
			}

			public bool is_dirty		=> _is_dirty.Value;
			public bool is_dirty_algo	=> _is_dirty_algo.Value;
			public bool is_valid		=> _is_valid.Value;

			public ReadOnlyObservableCollection<AccountTuple>	accounts		=> _accounts.items;
			public AccountTuple?								selected_account{ get => _accounts.selected_item; set => _accounts.selected_item = value; }

			#region specialized quote params

			public SecurityImmutable? security => _owner._selected_params_mon.security;

			private SecurityMD? _security_md;
			public  SecurityMD? security_md
			{
				get => _security_md;
				set
				{
					// Set returns true only when the value actually changes, and only then are the
					// dependent spec, price parameter, BBO and pay-up commands updated.
					if (Set(ref this._security_md, value))
					{
						RaisePropertyChanged(nameof(security),
											 nameof(spec));

						if (_price_param != null)
							_price_param.spec = spec;

						bbo.security_md = value;

						_payup_bid_cmd.RaiseCanExecuteChanged();
						_payup_ask_cmd.RaiseCanExecuteChanged();
					}
				}
			}

			public	ContractSpecificationImmutable? spec => security?.ContractSpec;

			public double price
			{
				// Reads NaN while no price parameter exists, and writes are ignored in that case.
				get => _price_param?.value ?? double.NaN;
				set { if (_price_param != null) _price_param.value = value; }
			}

			public long? size
			{
				get => _size_param?.value;
				set { if (_size_param != null) _size_param.value = value; }
			}

			#endregion

			public AlgoDefinitionVM								algo_vm			{ get; }
			private readonly ObservableCollection<AlgoParamsGroupVM>	_algo_params = new ObservableCollection<AlgoParamsGroupVM>();
			public ObservableCollection<AlgoParamsGroupVM>		algo_params		=> _algo_params;

			public BBOVM										bbo				{ get; }

			public ICommand send_order { get; }

			private readonly IRaiseCanExecuteChangedCommand	_payup_bid_cmd,
															_payup_ask_cmd;
			public ICommand payup_bid_cmd => _payup_bid_cmd;
			public ICommand payup_ask_cmd => _payup_ask_cmd;

			private OrdersModel _model => _owner._model;

			/// <summary>
			/// Algo values can be edited only when every selected order is active; otherwise
			/// editing is turned off entirely.
			/// </summary>
			private AlgoEditingPermissions _algo_permissions
				=> _owner._selected_params_mon.all_active ?
						AlgoEditingPermissions.AllowEditValues :
						AlgoEditingPermissions.None;

			public bool read_only => !_owner._selected_params_mon.all_active;

			public void on_common_price(double price)
			{
				if (_price_param == null)
					return;

				// Sets the value and then marks it committed, unlike the plain price setter, so a
				// value pushed in from the selection becomes the parameter's committed value.
				_price_param.value = price;
				_price_param.mark_committed();
			}

			public void on_common_size(long? size)
			{
				if (_size_param == null)
					return;

				_size_param.value = size;
				_size_param.mark_committed();
			}

			/// <summary>
			/// Applies the new permission mask; when not all selected orders are active, revert
			/// drops any pending edits because they could not be sent anyway. read_only is then
			/// re-notified since it depends on the same flag.
			/// </summary>
			public void on_all_active_changed()
			{
				algo_vm.editing_permissions_mask = _algo_permissions;

				if (!_owner._selected_params_mon.all_active)
					// refresh
					revert();

				RaisePropertyChanged(nameof(read_only));
			}

			public void on_algos(IEnumerable<Newtonsoft.Json.Linq.JObject> json_defs)
			{
				_algo_params.Clear();

				// Only exactly one definition is loaded. It gets a bold "Order" group holding
				// price and size, and algo_vm then adds its own groups after it; zero or several
				// definitions leave algo_params empty and clear algo_root. json_defs may be
				// enumerated twice, by Count and by First.
				if (json_defs.Count() == 1)
				{
					algo_vm.load(json_defs.First());

					_algo_params.Add(
						new AlgoParamsGroupVM("Order")
						{
							font_weight = FontWeights.Bold,
							items = 
							{
								_price_param,
								_size_param
							}
						});

					algo_vm.get_algo_params(_algo_params);
				}
				else
					// no single selected definition, clear
					algo_vm.algo_root = null;
			}

			public void revert()
			{
				// Restores the committed algo definition first, then the price and size values,
				// each of which is skipped if not yet created.
				algo_vm.load_committed();

				_price_param?.revert();
				_size_param? .revert();
			}

			#region Misc subscriptions

			public IObservable<bool> subscribe_is_dirty() => _is_dirty.observe_current(true);
			public IObservable<bool> subscribe_is_valid() => _is_valid.observe_current(true);

			#endregion
		}

		#endregion
	}
}
