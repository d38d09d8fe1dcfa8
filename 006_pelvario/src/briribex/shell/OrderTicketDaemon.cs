/*
 * Background shell service that opens order-ticket and modify-order windows when their bus
 * commands arrive, and forwards cancel and update commands to the orders model. Its constructor
 * caches the latest orders table and security map in fields, and the window handlers look up
 * securities and orders in those caches. Each window gets the algo model's dynamic resources and a
 * live "Securities" resource, and that subscription ends when the window closes. All subscriptions
 * are combined into one disposable, which Dispose releases.
 */
using System;
using System.Reactive.Linq;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.spark;
using pelvario;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.spark;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Collections.Generic;

namespace briribex.shell
{
	/// <summary>
	/// Listens for show-order-ticket commands and creates that window, not tied to any async load
	/// </summary>
	[Export (typeof(IShellDaemon))]
	internal class OrderTicketDaemon : IShellDaemon
	{
		readonly ErrorReporter _error_reporter;
		readonly IBus _bus;
		readonly OrdersModel _model;
		readonly bool _close_on_send;
		/// <summary>
		/// The latest security map from the securities tag, replaced whole on each message.
		/// </summary>
		IReadOnlyDictionary<uint, SecurityMD> _md_map;
		/// <summary>
		/// The latest orders table from the orders model, used to find orders for modification.
		/// </summary>
		TableUpdate<(SecurityImmutable? security, OrderRecordImmutable order), uint> _orders;
		IDisposable _dispose;

		[ImportingConstructor]
		public OrderTicketDaemon(IBus bus, OrdersModel model, ErrorReporter error_reporter) : this(bus, model, error_reporter, pelvario.config.Configuration.get<briribex.config.OrderTicketOptions>().close_on_send)
		{
		}

		public OrderTicketDaemon(IBus bus, OrdersModel model, ErrorReporter error_reporter, 
		                         bool close_on_send)
		{
			_bus = bus;
			_model = model;
			_error_reporter = error_reporter;
			_close_on_send = close_on_send;
			// Cache and window subscriptions are observed on the dispatcher, so the fields are
			// written and windows created on the UI thread.
			_dispose = Disposable.Create(
				model.on_orders
				     .OnDispatcher()
				     .Subscribe(o => {
						     _orders = o;
					     }),
				
				bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag)
				   .OnDispatcher()
				   .Subscribe(m => {
						   _md_map = m;
					   }),

				bus.subscribe<SecurityMD>(SparkTags.ShowOrderTicketFromSecurityTag).OnDispatcher().Subscribe(_show_order_ticket),

				bus.subscribe<(OrderDefinitionImmutable ct, double price, long size)> (SparkTags.ShowOrderTicketTag).OnDispatcher()
				   .Subscribe(_show_order_ticket),
				   
				bus.subscribe<IImmutableSet<uint>> (SparkTags.ShowOrderTicketAutoLookupTag).OnDispatcher()
				   .Subscribe(_show_order_tickets),

				bus.subscribe<uint> (SparkTags.ShowModifyOrderTag).OnDispatcher()
				   .Subscribe(_show_modify_order),

				// The order book's cancel and modify go straight to the orders model.
				bus.subscribe<IEnumerable<uint>> (SparkTags.CancelOrders)
				   .Subscribe(ids => { foreach (var id in ids) _model.cancel_order(id).ignore(); }),

				bus.subscribe<(uint id, double price, long size)> (SparkTags.UpdateOrder)
				   .Subscribe(u => _model.update_order(u.id, u.price, u.size).ignore())
			);
		}

		public void Dispose()
		{
			Disposable.dispose(ref _dispose);
		}

		void _show_order_window(System.Windows.Window window)
		{
			// Resources are copied in before the window is shown, so its bindings find them when
			// it opens.
			foreach (var kv in AlgoStudioModelUtils.get_dynamic_resources(_model.algo_model.ui_configuration))
			{
				window.Resources[kv.Key] = kv.Value;
			}
			// Each window gets its own subscription, so its "Securities" resource follows every
			// later map update.
			IDisposable sub = _bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>> (SparkTags.SecuritiesTag)
			                      .OnDispatcher().Subscribe(sec_map => {
					window.Resources["Securities"] = sec_map;
				});
			// Disposing on Closed ends the subscription, so a closed window stops receiving map
			// updates.
			window.Closed += (s, e) => {
				Disposable.dispose(ref sub);
			};

			window.Show(-200, -160);
		}
		
		void _show_order_ticket(SecurityMD smd)
		{
			var window = new OrderTicket();
			// A ticket opened from a security alone uses the default ladder settings and no preset
			// order.
			window.DataContext = new NewOrderTicketVM(_model, smd, Observable.Return(pelvario.spark.LadderSettings.Default))
			{
				close_on_send = _close_on_send
			};
			_show_order_window(window);
		}

		void _show_order_ticket((OrderDefinitionImmutable ct, double price, long size) ops)
		{
			// If the order's security key is not in the cached map, no window opens and the
			// command is dropped.
			if(_md_map.TryGetValue(ops.ct.SecurityKey, out SecurityMD smd))
			{
				var window = new OrderTicket();
				window.DataContext = new NewOrderTicketVM(_model, smd, ops.ct, ops.price, ops.size, Observable.Return(pelvario.spark.LadderSettings.Default.calculator_buttons))
				{
					close_on_send = _close_on_send
				};
				_show_order_window(window);
			}
		}

		void _show_order_tickets(IImmutableSet<uint> securities)
		{
			// Each security key opens its own ticket, and keys missing from the cached map are
			// skipped.
			foreach(var sk in securities.empty_if_null())
			{
				if(_md_map.TryGetValue(sk, out SecurityMD smd))
				{
					_show_order_ticket(smd);
				}	
			}
		}

		void _show_modify_order(uint order_key)
		{
			// Only orders present in the latest table with a known security get a dialog; any
			// other key is ignored.
			if(_orders.state.TryGetValue(order_key, out var order_kv))
			{
				if(order_kv.security != null)
				{
					// The market data is looked up by the security key taken from the order
					// itself.
					var sec_mdo = _md_map.TryGetValue(OrderUtils.security_key(order_kv.order));
					var window = new OrderModificationDialog();
					window.DataContext = new ExistingOrderTicketVM(_model, Observable.Return((sec_mdo, order_kv.order)), Observable.Return(pelvario.spark.LadderSettings.Default.calculator_buttons));
					_show_order_window(window);
				}
			}
		}

	}
}
