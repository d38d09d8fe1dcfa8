/*
 * Shared engine for algo orders that work one child order at a time through an order router. The
 * constructor reads bar and child-order parameters from the definition and subscribes to the
 * router's OrderChanged event. That handler only queues events; run_one later drains the queue and
 * then runs check_pending_states, so state changes happen on whatever thread calls run_one.
 * place_child, replace_child and cancel_child send requests and, when they succeed, move
 * _algo_state.child_state into a pending value. Subclasses override report_cancel_once and the
 * completion and cancel hooks to publish results through on_order_changed.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Concurrent;
using briribex.api;
using briribex.api.orderman;
using briribex.tests;
using spark_test.System.Tsys.MarketData;
using spark_test.System.Tsys.OrderRouter;
using spark_test.System.Tsys.Strategy;
using static spark_test.System.Tsys.Strategy.StrategyConfig.ChildOrderDef;
using System.Collections.Generic;

namespace spark_test.System.Tsys.AlgoOrder
{
public partial class AlgoOrderBase : IAlgoOrder, IDisposable
{
    /// <summary>
    /// Per-algo working state: the current child order and its lifecycle, plus the filled quantity
    /// and the running price total used for the average fill price.
    /// </summary>
    protected class AlgoState
    {
        public double price {get; set;} = double.NaN;
        public Bar? bar {set; get;}
        public bool bar_is_closed {set; get;} = false;
        public IOrder? working_child {set; get;}
        public ChildOrderStatus child_state {set; get;} = ChildOrderStatus.None;
        public long filled_qty {set; get;} = 0;
        /// <summary>
        /// prepare_cancel_report divides this by filled_qty to get the average fill price.
        /// </summary>
        public double total_price {set; get;} = 0;
    }

    private class RequestInfo
    {
        public OrderTypeEnum order_type {set; get;} = OrderTypeEnum.Unknown;
        public string cl_ord_id {set; get;} = string.Empty;
    }

    protected class Trade
    {
        public DateTime timestamp {set; get;}

        public double price   {set; get;}

        public long size  {set; get;}
    }

    /// <summary>
    /// place_child, replace_child and cancel_child set the Pending values after a successful
    /// request; check_pending_states acts only on None and Working.
    /// </summary>
    protected enum ChildOrderStatus
    {
        None,
        PendingWorking,
        Working,
        PendingReplace,
        PendingCancel
    }

    // specific states of the algorithms
    protected readonly briribex.Logger _logger = briribex.Log.Testing;
    protected string _algo_name = string.Empty;
    protected readonly double _tick_size;
    protected readonly Response _response;
    protected OrderTypeEnum _child_order_type = OrderTypeEnum.Unknown;
    protected briribex.api.orderman.OrderDefinition _child_order_def = new briribex.api.orderman.OrderDefinition();

    /// <summary>
    /// These readonly parameters are set only in the constructor, and each one stays zero if its
    /// key, or an earlier key, is missing.
    /// </summary>
    protected readonly int _bar_range;
    protected readonly int _bar_index;
    protected readonly int _bars_to_wait;
    protected int _tick_offset;
    /// <summary>
    /// Subclasses' report_cancel_once checks and sets this so that a cancel is reported at most
    /// once.
    /// </summary>
    protected bool _order_reported;

    protected AlgoOrderBase.AlgoState _algo_state = new AlgoState();

    protected readonly ConcurrentQueue<Trade> _trades = new ConcurrentQueue<Trade>();

    // Keep track of child order requests.
    // Inidicate the order type of an outstanding working order request when
    // a child order has any execution.
    // Remove request entry (action key, request info) after a request is handled
    // either working request accepted or rejected.
    // Keep a seperate dicitoanry for each algorithm instance. Do not make this dictionary static.
    private readonly ConcurrentDictionary<string, RequestInfo> _order_requests = 
            new ConcurrentDictionary<string, RequestInfo>();

    /// <summary>
    /// Stays empty when the quarevia_symbol key is absent.
    /// </summary>
    protected readonly string _quarevia_symbol  = string.Empty;

    // high resolution event queue for order router events (order changed, and briribex.api.orderman executed)
    private readonly ConcurrentQueue<OrderChangedEventArgs> _event_args = 
            new ConcurrentQueue<OrderChangedEventArgs>();

    // for pending states

    private readonly global::System.Timers.Timer _pending_timer = new global::System.Timers.Timer(PendingWaitMilliseconds);
    /// <summary>
    /// Price change requested by the algo itself; check_pending_states applies it to a Working
    /// child while Status is Working, then clears it.
    /// </summary>
    protected AlgoReplacementInfo? _pending_internal_replace = null;
    /// <summary>
    /// Change requested from outside; check_pending_states takes it once while Status is
    /// PendingReplace.
    /// </summary>
    private AlgoReplacementInfo? _pending_external_replace = null;

    // for Log and Console Logging
    private const bool WriteToConsole = false;
    private const double PendingWaitMilliseconds = 3000;

    private uint _request_counter = 0;
       
    private readonly IOrderRouter _order_router;

    public string AlgoName {get; set;}
    public string ClOrdId {get; set;}
    public virtual event EventHandler<AlgoOrderChangedEventArgs>? on_order_changed;

    public IInstrument Security {get;}

    public double Price {get; protected set;}

    public long Size {get; private set;}

    public Side Side {get;}

    public AlgoOrderStatus Status {get; protected set;}

    public AlgoExecutionInfo Execution {get;}

    public AlgoOrderDefinition OrderDefinition {get; set;}

    /// <summary>
    /// Security and order_router are required and throw when null. Parameters are read in a fixed
    /// order, and at the first missing key the message goes into _response.msg and the constructor
    /// returns, leaving later fields at their defaults and the timer handler unattached. For
    /// example, a definition with bar_range and bar_index but no bars_to_wait leaves _bars_to_wait
    /// at 0 and never reads child_type.
    /// </summary>
    protected AlgoOrderBase(AlgoPlacementInfo placement_info)
    {
        AlgoName = string.Empty;
        Security = placement_info.security ?? throw new global::System.IO.InvalidDataException("Security must not be null");
        Price = double.NaN;
        Size = placement_info.size ;
        Side = placement_info.side;
        OrderDefinition = placement_info.order_definition;
        Status = AlgoOrderStatus.Inactive;
        Execution = new AlgoExecutionInfo();

        ClOrdId = placement_info.cl_ord_id;

        _order_router = placement_info.order_router ?? throw new global::System.InvalidOperationException();

        // Subscribed before any parameter check, so router events reach this instance even when
        // the constructor returns early.
        _order_router.OrderChanged += on_native_order_changed;

        _tick_size = Security.TickSize;
        // The response starts with the current Status, which is Inactive, and uses the client
        // order id as its key.
        _response = new Response
        {
            key = ClOrdId,
            status = Status
        };


        // get parameters

        if (!OrderDefinition.values.TryGetValue("bar_range", out object? bar_range))
        {
            _response.msg = "Bar range undefined";
            _logger.error(AlgoName + ", " + _response.msg);
            return;
        }

        _bar_range = Convert.ToInt32(bar_range);

        if (!OrderDefinition.values.TryGetValue("bar_index", out object? bar_index))
        {
            _response.msg = "Bar index undefined.";
            _logger.error(AlgoName + ", " + _response.msg);
            return;
        }

        _bar_index = Convert.ToInt32(bar_index);

        if (!OrderDefinition.values.TryGetValue("bars_to_wait", out object? bars_to_wait))
        {
            _response.msg = "Number of bars to wait order execution is not set.";
            _logger.error(AlgoName + ", " + _response.msg);
            return;
        }

        _bars_to_wait = Convert.ToInt32(bars_to_wait);

        if (!OrderDefinition.values.TryGetValue("quarevia_symbol", out object? quarevia_symbol))
        {
            _response.msg = "QUAREVIA symbol undefined";
            return;
        }
        _quarevia_symbol = quarevia_symbol.ToString();

        if (!OrderDefinition.values.TryGetValue("child_type", out object? child_order_type))
        {
            _response.msg = "Child type is not defined";
            _logger.error(AlgoName + ", " + _response.msg);
            return;
        }
        _child_order_type = (OrderTypeEnum)Convert.ChangeType(child_order_type, typeof(OrderTypeEnum));

        // Attached only when every parameter was found.
        _pending_timer.Elapsed += timer_elapsed;
    }

    public virtual Task on_bar_close(Bar bar)
    {
        return Task.CompletedTask;
    }

    public virtual Task on_bar_update(Bar bar)
    {
        return Task.CompletedTask;
    }
       
    /// <summary>
    /// The client id is AlgoName plus the next counter value, so a name A with the counter at 7
    /// gives A7. The current _child_order_def is used. A null result throws; otherwise the child
    /// becomes the working child in PendingWorking.
    /// </summary>
    protected async Task place_child(double price, long size)
    {
        IOrder child_order = await place_spark_order(price, size, AlgoName + get_next_request_counter(), _child_order_def);

        if (child_order == null)
            throw new InvalidOperationException();

        _algo_state.working_child = child_order;
        _algo_state.child_state = ChildOrderStatus.PendingWorking;
    }

    private uint get_next_request_counter()
    {
        // note this will wrap around to 0 when it reaches max
        return ++_request_counter;
    }

    /// <summary>
    /// The state moves to PendingReplace only when the router accepts; on failure it is left as it
    /// was.
    /// </summary>
    protected async Task replace_child(IOrder child_order, double price)
    {
        bool success = await replace_spark_order(child_order, price);

        if (success)
            _algo_state.child_state = ChildOrderStatus.PendingReplace;
   }

    /// <summary>
    /// Cancel keys come from the same counter as placements, so every request key differs until the
    /// counter wraps.
    /// </summary>
    protected async Task cancel_child(IOrder child_order)
    {
        bool success = await child_order.cancel(new CancelRequest{key = AlgoName + get_next_request_counter()});
        if (success)
            _algo_state.child_state = ChildOrderStatus.PendingCancel;
    }

    /// <summary>
    /// Sends an AddRequest for the instrument's account and this algo's side, then picks the order
    /// to return by execution type. WorkBeforeExecute and WorkAfterReject return the placed order,
    /// while ExecuteBeforeWork returns the order made by submit_order_to_execute. Both record the
    /// child's client id and order type in _order_requests, replacing any earlier entry. Primary,
    /// other types and failed adds give null.
    /// </summary>
    private async Task<IOrder?> place_spark_order(double price, long size, string cl_ord_id, OrderDefinition order_def)
    {
        var order = await _order_router.add(new AddRequest
        {
            security = Security,
            account = Security.Account,
            side = Side,
            price = price,
            quantity = size,
            cl_ord_id = cl_ord_id,
            order_definition = order_def
        });

        switch (order_def.execution_type)
        {
            case ExecutionType.Primary:
                // no response required (yet), wait for order changed, should be OrderStatus.Working
                break;
            case ExecutionType.WorkBeforeExecute:
            case ExecutionType.WorkAfterReject:
                // The result must also hold an IOrder, so a success without an order object is
                // logged as a failure.
                if (order.success && order.order is IOrder placed_order)
                {
                    _order_requests.AddOrUpdate(placed_order.ClOrdId,
                                                new RequestInfo{order_type = order_def.order_type},
                                                (key, value) => new RequestInfo{order_type = order_def.order_type});
                    return placed_order;
                }
                else
                    _logger.error("Placing child work order failed.", "Algo Class " + 
                                   GetType().ToString());

                break;
            case ExecutionType.ExecuteBeforeWork:
                // ignore the WorkingOrder and send the executable order
                if (order.success && order.order is IOrder prior_order)
                {
                    // prior_order is not tracked; only the order it submits is recorded and
                    // returned.
                    var subsequent_order = prior_order.submit_order_to_execute();

                    if (subsequent_order != null)
                    {
                        _order_requests.AddOrUpdate(subsequent_order.ClOrdId,
                                                    new RequestInfo{order_type = order_def.order_type},
                                                    (key, value) => new RequestInfo{order_type = order_def.order_type});
                        return subsequent_order;
                    }
                    else
                        _logger.error("Child order does not have the execution option can be submitted.", 
                                      "Class " + GetType().ToString());
                }
                break;
            default:
                break;
        }

        return null;
    }

    /// <summary>
    /// A size of -1 keeps the order's current quantity, so replace_child changes only the price.
    /// </summary>
    private async Task<bool> replace_spark_order(IOrder order, double price, long size = -1)
    {
        var result = await order.replace(new ReplaceRequest
        {
            key = AlgoName + get_next_request_counter(),
            price = price,
            quantity = (size != -1) ? size : order.Quantity,
            order_definition = order.OrderDefinition
        });
        return result.success;
    }

    /// <summary>
    /// Pending cancel: marks the algo Canceled when no child is live, or cancels a Working child
    /// and blocks until the request returns. Pending replace: takes the external replacement and
    /// clears it before applying it. Working: drops an internal replacement when no child exists,
    /// or applies its price to a Working child; a child still in a pending state keeps the request
    /// for a later pass.
    /// </summary>
    private Task check_pending_states()
    {

        if (Status == AlgoOrderStatus.PendingCancel)
        {
            if (_algo_state.child_state == ChildOrderStatus.None)
            {
                Status = AlgoOrderStatus.Canceled;
                report_cancel_once(AlgoOrderCancelReason.ExternalCancel);
            }
            else if (_algo_state.child_state == ChildOrderStatus.Working && _algo_state.working_child != null)
            {
                cancel_child(_algo_state.working_child).Wait();
            }
            return Task.CompletedTask;
        }

        if (Status == AlgoOrderStatus.PendingReplace)
        {
            if (_pending_external_replace != null)
            {
                AlgoReplacementInfo pending_replace = _pending_external_replace;
                // Cleared before use, so later passes cannot apply the same request twice.
                _pending_external_replace = null;
                change_algo_size_or_cancel_child(pending_replace);
            }
        }

        if (Status == AlgoOrderStatus.Working)
        {
            if (_pending_internal_replace != null)
            {
                if (_algo_state.child_state == ChildOrderStatus.None)
                {
                    _pending_internal_replace = null;
                }
                else
                {
                    // Only the checks use the copied reference; replace_child reads working_child
                    // from _algo_state again.
                    AlgoState _algo_state_snapshot = _algo_state;
                    if (_algo_state_snapshot != null && 
                        _algo_state_snapshot.child_state == ChildOrderStatus.Working && 
                        _algo_state_snapshot.working_child != null)
                    {
                        replace_child(_algo_state.working_child, _pending_internal_replace.price).Wait();
                        _pending_internal_replace = null;
                    }
                }
            }
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Does nothing here; subclasses override it to send one cancel report through their own event.
    /// </summary>
    protected virtual void report_cancel_once(AlgoOrderCancelReason cancel_reason)
    {
    }


    // for order change by strategy

    protected AlgoExecutionInfo prepare_cancel_report(AlgoOrderCancelReason cancel_reason)
    {
        // The cancel reason travels in execution_details.
        ExecutionDetails details = new ExecutionDetails
        {
            values = new Dictionary<string, object>{["cancel_reason"] = cancel_reason}
        };

        // The average is total_price over filled_qty, so 250000 over 100 gives 2500; it stays NaN
        // when nothing has filled, which avoids dividing by zero.
        double avg_price = double.NaN;
        if (_algo_state.filled_qty > 0)
        {
            avg_price = _algo_state.total_price / _algo_state.filled_qty;
        }

        return new AlgoExecutionInfo
        {
            timestamp = DateTime.UtcNow,
            status = Status,
            cl_order_id = ClOrdId,
            security = Security,
            price = Price,
            quantity = Size,
            side = Side,
            avg_price = avg_price,
            filled_quantity = _algo_state.filled_qty,
            execution_details = details
        };
    }

    /// <summary>
    /// When display_msg is true, writes a UTC round-trip ("o") timestamp followed by the message;
    /// otherwise does nothing.
    /// </summary>
    protected static void show_info(string log_message, bool display_msg = false)
    {
        // send to Console
        if (display_msg) Console.WriteLine($"{DateTime.UtcNow:o}|{log_message}");
    }

    // called from OrderRouter callback
    private void on_native_order_changed(object sender, OrderChangedEventArgs local_event_args)
    {
        // Only queues the event, so processing happens later in run_one and not inside the
        // router's callback.
        _event_args.Enqueue(local_event_args);
    }

    protected virtual void on_spark_order_completed(OrderRecordImmutable order)
    {
    }
    protected virtual void on_spark_order_canceled(OrderRecordImmutable order)
    {
    }

    /// <summary>
    /// Every queued router event becomes a processing task, including events queued while the loop
    /// runs, and the pending-state check is started after all of them. The caller is expected to
    /// await the returned tasks.
    /// </summary>
    public IEnumerable<Task> run_one() 
    {
        // apparently, we have to "create" the tasks, even if already complete (e.g. Task.CompletedTask) since we need the collection

        List<Task> tasks = new List<Task>();

        while (_event_args.TryDequeue(out OrderChangedEventArgs? local_event_args))
        {
            tasks.Add(process_on_spark_order_changed(local_event_args));
        }
        
        tasks.Add(check_pending_states());
        
        return tasks;

    }




    /// <summary>
    /// Stops the pending timer before disposing it.
    /// </summary>
    public void Dispose()
    {
        _pending_timer.Stop();
        _pending_timer.Dispose();
    }
}
}
