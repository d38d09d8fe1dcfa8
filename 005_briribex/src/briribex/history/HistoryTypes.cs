using System;
using System.Collections.Generic;
using System.IO;
using Google.Protobuf;
using briribex.api;
using briribex.api.orderman;

namespace briribex.history
{
    // Interfaces and enums of briribex.history, written from their callers in this folder.

    /// <summary>A sink that takes orders and reports their states and fills.</summary>
    public interface IOrderSink : IDisposable
    {
        IntPtr native_sink { get; }
        event Action<OrderRecord> on_status;
        event Action<Fill> on_fill;
    }

    public interface IFillModel { }

    public interface ISecurityOracle
    {
        SecurityImmutable? get_security(uint key);
        SecurityImmutable? find_security(string security_desc);
        List<SecurityImmutable> get_securities();
    }

    public interface IReplayDriver : ISecurityOracle, IDisposable
    {
        IntPtr native_driver { get; }
        string replay_path { get; set; }
        event Action<SecurityImmutable> on_new_security;
        void unsubscribe_securities();
        void register_algo(INativeAlgo algo);
    }

    public interface IAlgo { }

    public interface INativeAlgo : IAlgo
    {
        IntPtr native_algo { get; }
        bool did_launch { get; }
    }

    interface IAnalyzer
    {
        void pre_analyze(MarketDataIncrementalRefresh md, string debug_fix = null);
        void analyze(MarketDataIncrementalRefresh md, string debug_fix = null);
    }

    /// <summary>Reads messages of type T, each with the text it came from, from a stream.</summary>
    interface IParser : IDisposable
    {
        void init(Stream stream);
        IEnumerable<Tuple<T, string>> next<T>(string msgtype = null, Func<T, bool> pred = null, Func<string, bool> pre_pred = null) where T : IMessage, new();
    }

    /// <summary>The fill models of the simulated order sink; the numbers are the native ones.</summary>
    public enum FillModel { UNKNOWN_FILLMODEL = 0, Base = 1, Cross = 2 }

    public enum QuoteSide { Bid, Ask }

    /// <summary>
    /// Moves of a best level: before it, then after it (UpDown: up, then down). None is 0 and the
    /// others 1 to 4, as the transition matrices index them. UD, DU, UU and DD are the same values,
    /// named as Probability's up/down chains spell them.
    /// </summary>
    public enum LevelType { None = 0, UpDown = 1, DownUp = 2, UpUp = 3, DownDown = 4, UD = UpDown, DU = DownUp, UU = UpUp, DD = DownDown }

    public enum SourceType { Mbo, Mbp, Trd }

    public enum SplineType { Cub, Sma, Klm }

    public enum PredictionType { None, Up, Down }

    public enum TimerangeIntersection { LEFT_NOINTERSECTION, RIGHT_NOINTERSECTION, INTERSECTION }
}
