/*
 * Defines the contract for an algorithmic order and the vocabulary for its lifecycle:
 * AlgoOrderStatus runs from Inactive through working, pending and terminal states, and
 * AlgoOrderCancelReason names the causes of cancellation. The order is placed synchronously, while
 * cancel and replace return tasks. Market bars are pushed in through on_bar_close and
 * on_bar_update, run_one returns a sequence of tasks, and changes are reported through
 * on_order_changed.
 */
#nullable enable

using briribex.api.core;
using briribex.api.orderman;
using spark_test.System.Tsys.MarketData;
using spark_test.System.Tsys.OrderRouter;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace spark_test.System.Tsys.AlgoOrder
{
    public enum AlgoOrderCancelReason
    {
        Error,
        BarMissed,
        NoCondition,
        ChildNotFilled,
        ExternalCancel,
        ChildRejected
    }

    public enum AlgoOrderStatus
    {
        Inactive,       // new
        Working,        // Working      => API HasOpenOrders 
        PendingReplace, // Modifying
        PendingCancel,  // Canceling
        WaitingForFill, // when algo didn't get any response from OrderRouter
        Completed,      // Filled
        Canceled,       // Canceled
        Error           // something bad happened
    }

    public interface IAlgoOrder : IDisposable
    {
        Response place();
        Task<Response> cancel();
        Task<Response> replace(AlgoReplacementInfo repl);

        string AlgoName { get; set; }
        string ClOrdId { get; set; }

        IInstrument Security { get; }
        double Price { get; }       // order price
        long Size { get; }          // order size
        briribex.api.Side Side { get; }
        AlgoOrderStatus Status { get; }

        AlgoExecutionInfo Execution { get; }
        AlgoOrderDefinition OrderDefinition { get; set; }

        IEnumerable<Task> run_one();
        Task on_bar_close(Bar bar);
        Task on_bar_update(Bar bar);
        event EventHandler<AlgoOrderChangedEventArgs> on_order_changed;
    }
}
