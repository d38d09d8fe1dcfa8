/*
 * Exposes a market replay simulator to Excel through static state shared by every function.
 * spark_sim_init creates the order sink and replay driver once. The push functions then feed
 * securities, books, trades and order-by-order updates, time is set or advanced explicitly, and
 * algos are registered by name, launched into handles, updated and canceled. Fills and order
 * statuses stream back from the sink as RTD observables. Functions that need the driver return
 * false, -1 or an empty string before init has run, and spark_sim_destroy disposes both objects
 * and clears the algo tables.
 */
using static briribex.history.Display;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using briribex.api.core;
using briribex.api;
using briribex.co2;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using ExcelDna.Integration;
using Newtonsoft.Json;
using briribex.excel.extensions;
using System.Dynamic;
using Newtonsoft.Json.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ExcelDna.Registration;

namespace briribex.excel
{
  public class XLSimulator
  {
    #region Simulator
    static briribex.history.NativeOrderSink _sink;
    static briribex.history.NativeReplayDriver _replay_driver;
    /// <summary>
    /// Subscribers get the latest value at once, and a new time each time init creates a driver.
    /// </summary>
    static BehaviorSubject<DateTime> _initsub = new BehaviorSubject<DateTime>(DateTime.Now);

    [ExcelFunction]
    public static IObservable<DateTime> spark_sim_init()
    {
      // Further calls while a driver exists return the same subject without creating anything.
      if (_replay_driver == null)
      {
        // It's up to the caller to make sure that pushing configs and everything are ok and then
        // call reset. Otherwise we get bad handling in the excel interface. 

        _sink = new briribex.history.NativeOrderSink(0, 0, briribex.history.FillModel.Cross);
        _replay_driver = new briribex.history.NativeReplayDriver(_sink, false);

        _initsub.OnNext(DateTime.Now);
      }

      return _initsub; 
    }

    [ExcelFunction]
    public static bool spark_sim_destroy()
    {
      // The driver, which was built on the sink, is disposed before the sink; _trash is not
      // cleared here.
      _replay_driver?.Dispose();

      _replay_driver = null;
      _handles.Clear();
      _algos.Clear();
      _sink?.Dispose();
      _sink = null;

      return true; 
    }
     
    [ExcelFunction]
    public static int spark_sim_push_security(string Security_Json, object dependency)
    {
      // The JSON is parsed before the driver check, so malformed input throws even without a
      // driver. On success the security's Id is returned as an int.
      var sec = JsonParser.Default.Parse<Security>(Security_Json); 
      if(_replay_driver != null)
      {
        _replay_driver.push_security(sec);
        return (int)sec.Id;
      }
      return -1; 
    }

    [ExcelFunction]
    public static string spark_sim_get_security_from_replay(string security_desc_regex)
    {
      if(_replay_driver != null)
      {
        return _replay_driver.get_security_from_replay_json(security_desc_regex); 
      } 
      return string.Empty; 
    }

    [ExcelFunction]
    public static bool spark_sim_replay_until(string security_desc_regex, SecurityType sectype, DateTime? min_date, DateTime? max_date)
    {
      // A null pattern becomes empty text, and null bounds widen to the full date range.
      security_desc_regex = security_desc_regex ?? string.Empty;
      min_date = min_date ?? DateTime.MinValue;
      max_date = max_date ?? DateTime.MaxValue;
      if(_replay_driver != null)
      {
        _replay_driver.run(security_desc_regex, sectype, min_date, max_date);
        return true;
      }
      return false; 
    }
    
    /// <summary>
    /// Holds algos that a later registration under the same name replaced.
    /// </summary>
    static ConcurrentBag<briribex.history.AlgoBase> _trash = new ConcurrentBag<briribex.history.AlgoBase>();
    static ConcurrentDictionary<string, briribex.history.AlgoBase> _algos = new ConcurrentDictionary<string, briribex.history.AlgoBase>();
    /// <summary>
    /// One handle per launched algo name. While a name has a handle, launching it again returns the
    /// name without a new launch.
    /// </summary>
    static ConcurrentDictionary<string, briribex.history.AlgoBase.Handle> _handles = new ConcurrentDictionary<string, briribex.history.AlgoBase.Handle>();

    [ExcelMapArrayFunction]
    public static bool spark_sim_push_book(int security_id, [ExcelMapPropertiesToColumnHeaders]IEnumerable<briribex.md.PriceLevel> PriceLevels)
    {
      // All rows form a single book message, which is built even when no driver exists.
      var book_message = briribex.md.MDBook.levels_to_book(PriceLevels);
      if (_replay_driver != null)
      {
        _replay_driver.push_book((uint)security_id, book_message);
        return true;
      }
      return false; 
    }

    [ExcelMapArrayFunction]
    public static bool spark_sim_push_trade(int security_id, [ExcelMapPropertiesToColumnHeaders]IEnumerable<briribex.md.MDLast> trade)
    {
      if (_replay_driver != null)
      {
        // Each trade row is pushed as its own message, in row order.
        foreach (var item in trade)
        {
          var trade_message = briribex.md.MDLast.trade_to_trademessage(item); 
          _replay_driver.push_ticker((uint)security_id, trade_message); 
        }
        return true;
      }
      return false;
    }

    [ExcelMapArrayFunction]
    public static bool spark_sim_push_mbo(int security_id, [ExcelMapPropertiesToColumnHeaders]IEnumerable<MBOOrderUpdate> mbo, string bid_ask, string new_change_del = null)
    {
      if(String.IsNullOrEmpty(new_change_del))
      {
        new_change_del = MBOOrderUpdate.Types.ActionType.New.ToString(); 
      }
      if(_replay_driver != null)
      {
        foreach(var item in mbo)
        {
          // bid_ask and new_change_del are parsed case-insensitively and overwrite the side and
          // action of every row; an unknown name throws.
          item.Type = (MBOOrderUpdate.Types.EntryType)Enum.Parse(typeof(MBOOrderUpdate.Types.EntryType), bid_ask, true);
          item.Action = (MBOOrderUpdate.Types.ActionType)Enum.Parse(typeof(MBOOrderUpdate.Types.ActionType), new_change_del, true);
          _replay_driver?.push_mbo((uint)security_id, item);
        }
        return true; 
      }

      return false; 
    }

    [ExcelFunction]
    public static bool spark_sim_push_config(string config, object dependency)
    {
      // Runs whether or not a driver exists.
      pelvario.config.Configuration.initialize_for_test(config); 
      return true;
    }

    [ExcelFunction]
    public static string spark_sim_algo_load(string algo_name, object dependency)
    { 
      var defs = briribex.history.NativeAlgoWrapper.config_algo_defs();
      // Matches the name case-insensitively and returns the first hit's JSON definition, or an
      // empty string when nothing matches.
      var found = defs.Where(x => x.Name.ToLowerInvariant() == algo_name.ToLowerInvariant()).FirstOrDefault();
      if (found != null)
        return found.JsonDefinition; 
      return string.Empty; 
    }


    [ExcelFunction]
    public static string spark_sim_algo_register(string algo_name, string Json_Algo_Definition)
    {
      if (_replay_driver == null)
        return string.Empty;

      var algo = new briribex.history.NativeAlgoWrapper(_replay_driver, _sink);
      try
      {
        // An ArgumentException from setting the name is ignored, and registration continues.
        algo.algo_name = algo_name; 
      }
      catch (ArgumentException)
      {
      }
      try
      {
        // Any failure from here, including rejected parameters, returns an empty string and leaves
        // the name's earlier algo in place. On success the earlier algo moves to _trash.
        algo.json_parameters = Json_Algo_Definition;
        if (_algos.TryGetValue(algo_name, out var existing))
        {
          _trash.Add(existing); 
        }
        _algos[algo_name] = algo; 
        return algo_name;
      }
      catch
      {
        return string.Empty;
      }
    }

    [ExcelFunction]
    public static object spark_sim_algo_launch(string name, string security_desc, bool is_buy, double price, long size)
    {
      if (_replay_driver == null)
        return string.Empty;

      if (_algos.TryGetValue(name, out var existing))
      {
        if(_handles.TryGetValue(name, out var _)) 
        {
          return name;  
        }
         
        // is_buy picks the side, and the single security description is passed as a one-element
        // array.
        var new_handle = briribex.history.AlgoFactory.launch(existing, new string[] { security_desc },
          is_buy ? Side.Buy : Side.Sell, price, size);
        if(new_handle.algo is briribex.history.INativeAlgo nativeAlgo)
        {
          // The handle is stored before did_launch is checked, so a failed launch still blocks
          // relaunching this name. A name with no registered algo, or an algo that is not native,
          // gives #NAME?.
          _handles[name] = new_handle;
          if(nativeAlgo.did_launch)
          {
            return name;
          }
        } 
      }
      return ExcelError.ExcelErrorName; 
    }

    [ExcelFunction]
    public static void spark_sim_algo_update(string name, double price, long size = 0)
    {
      // Names with no launched handle are ignored.
      if (_handles.TryGetValue(name, out var handle))
      {
        handle.update(price, size); 
      }
    }

    [ExcelFunction]
    public static void spark_sim_clear_logs()
    {
      _sink?.clear_fill_and_status_lists();
    }
     
    [ExcelFunction]
    public static bool spark_sim_algo_cancel(string name)
    {
      bool canceled = false;
      if (_handles.TryGetValue(name, out var handle))
      {
        handle.cancel();
        var os = handle.algo.order_status();
        // Counts as canceled only if the status after cancel is terminal or Inactive. Only then is
        // the handle removed, which lets the name be launched again.
        canceled = briribex.history.AlgoTestNativeMethods.state_is_terminal(os) || os == api.orderman.OrderStatus.Inactive;

        if(canceled)
        {
          _handles.TryRemove(name, out var _);
        }
      }
      return canceled; 
    }

    [ExcelFunction]
    public static bool spark_sim_set_time(DateTime? time)
    {
      // A null time means the current local clock.
      var time2 = time ?? DateTime.Now; 
      var ret = false; 
      if(_replay_driver != null)
      {
        _replay_driver.set_time(time2);
        ret = true; 
      }
      return ret; 
    }

    [ExcelFunction]
    public static bool spark_sim_do_work(params object[] deps)
    {
      var ret = false;
      if (_replay_driver != null)
      {
        // deps are never read; only the driver's pending work runs.
        _replay_driver.do_work();
        ret = true;
      }
      return ret;
    }

    [ExcelFunction]
    public static bool spark_sim_advance_time(int mics, params object[] deps)
    {
      var ret = false; 
      if (_replay_driver != null)
      {
        // mics is cast to uint without a check, so -1 becomes 4294967295.
        _replay_driver?.advance_time((uint)mics);
        ret = true; 
      }
      return ret; 
    }

    [ExcelMapArrayFunction][return: ExcelMapPropertiesToColumnHeaders]
    public static IEnumerable<FillDisplay> spark_sim_subscribe_fills()
    {
      object[] args = new object[] { };
      if (_sink == null || _sink.fill_observable == null) 
        return null;

      // The function name and args identify the RTD stream. When the returned object is not a
      // FillDisplay sequence, null is returned.
      var o = ExcelDna.Registration.Utils.ObservableRtdUtil.Observe("spark_sim_subscribe_fills", args,
        () => _sink.fill_observable.Select(data => data.Select(x => new FillDisplay(x)))
      );
      if (o is IEnumerable<FillDisplay> dat)
      {
        return dat;
      }
      return null;
    }

    /// <summary>
    /// Run this after an algo launches to pull orders.
    /// </summary>
    [ExcelMapArrayFunction][return: ExcelMapPropertiesToColumnHeaders]
    public static IEnumerable<OrderDisplay> spark_sim_subscribe_order_status(bool? native_only)
    {
      // native_only only enters the RTD key; the stream itself is the sink's status observable,
      // unfiltered.
      object[] args = new object[] { native_only ?? default(bool) };
      if (_sink == null || _sink.fill_observable == null)
        return null;

      var o = ExcelDna.Registration.Utils.ObservableRtdUtil.Observe("spark_sim_subscribe_order_status", args,
        () => _sink.status_observable.Select(data => data.Select(x => new OrderDisplay(x)))
      );
      if (o is IEnumerable<OrderDisplay> dat)
      {
        return dat;
      }
      return null;
    }

    [ExcelFunction]
    public static string spark_sim_algo_driver_state(string name)
    {
      if (_handles.TryGetValue(name, out var handle))
      {
        // Only handles whose algo is a NativeAlgo report a driver state; anything else gives "Not
        // found".
        if(handle.algo is briribex.history.NativeAlgo algo)
        {
          return algo.algo_driver_state().ToString(); 
        } 
      }
      return "Not found"; 
    }
    #endregion
  }
}
