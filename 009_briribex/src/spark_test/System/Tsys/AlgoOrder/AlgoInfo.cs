/*
 * Plain data carriers passed between a strategy and its algo orders. AlgoPlacementInfo configures
 * a new algo, AlgoReplacementInfo holds a requested price or size change, AlgoExecutionInfo
 * carries a status report inside AlgoOrderChangedEventArgs, and Response holds a result keyed by
 * client order id. NaN and -1 defaults keep unset values apart from real ones.
 */
using System;
using System.Collections.Generic;
using briribex.api;
using spark_test.System.Tsys.MarketData;
using spark_test.System.Tsys.OrderRouter;
using spark_test.System.Tsys.Strategy;
using static spark_test.System.Tsys.Strategy.StrategyConfig.AlgoOrderDef;

namespace spark_test.System.Tsys.AlgoOrder;

public class AlgoOrderChangedEventArgs : EventArgs
{
    public AlgoExecutionInfo execution {get; set;}

}

public class AlgoPlacementInfo
{
    public AlgoOrderTypeEnum? order_type {get; set;}
    public IOrderRouter order_router {get; set;}
    public IInstrument security {get; set;}
    public StrategyFactory.StrategyOptions credentials {get; set;}
    public string cl_ord_id {get; set;} = string.Empty;
    public Side side {get; set;}
    public double price {get; set;} = double.NaN;
    /// <summary>
    /// -1 marks an unset size, and AlgoOrderBase copies it into Size unchanged.
    /// </summary>
    public long size {get; set;} = -1;
    public AlgoOrderDefinition order_definition {get; set;} = new AlgoOrderDefinition();
}


public class AlgoReplacementInfo
{
    public double price {get; set;} = double.NaN;
    public long size {get; set;} = -1;
}

public class AlgoExecutionInfo
{
    /// <summary>
    /// MaxValue marks a report that has not been stamped yet; prepare_cancel_report stamps it with
    /// UtcNow.
    /// </summary>
    public DateTime timestamp {get; set;} = DateTime.MaxValue;
    public string cl_order_id  {get; set;} = string.Empty;
    public AlgoOrderStatus status {get; set;}
    public Side side {get; set;}
    public IInstrument security {get; set;}
    public double price {get; set;} = double.NaN;
    public long quantity {get; set;}
    public long filled_quantity {get; set;}
    public double avg_price  {get; set;}
    public ExecutionDetails execution_details {get; set;} = new ExecutionDetails();
}

public class Response
{
    public string key {get; set;} = string.Empty;
    public bool success {get; set;} = false;
    public AlgoOrderStatus status {get; set;} = AlgoOrderStatus.Inactive;
    public string msg {get; set;} = string.Empty;
}

public class AlgoOrderDefinition
{
    /// <summary>
    /// Loose parameter bag: AlgoOrderBase reads keys such as bar_range, bar_index, bars_to_wait,
    /// quarevia_symbol and child_type from it and converts each value.
    /// </summary>
    public Dictionary<string, object> values  {get; set;} = new Dictionary<string, object>();
}

public class ExecutionDetails
{
    public Dictionary<string, object> values {get; set;} =  new Dictionary<string, object>();
}
