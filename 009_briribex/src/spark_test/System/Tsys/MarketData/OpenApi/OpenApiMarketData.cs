/*
 * Turns range-bar requests into sets of named expressions, subscribes to them through _api, and
 * keeps each subscription's bar list in step with the expression callbacks. SubscribeOnRangeBars
 * builds the expressions, SubscribeOnExpressions reuses or creates a BarSubscription, and
 * _barRequests maps the returned expression Id to that subscription. ApiOnExpressionAdded and
 * ApiOnExpressionUpdated find the subscription by that Id, parse rows into Bar objects by column
 * position, and raise the subscription's events. Each Bars list keeps the newest bar at index 0,
 * while expression rows are numbered the other way, so the handlers convert between the two
 * orders. Instrument lookups return tasks built from the alias cache or queued per symbol in
 * _resolutionMap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using spark_test.System.Tsys.Common;
using Convert = System.Convert;
using MarketStatus = spark_test.System.Tsys.Common.ModuleStatus;

#pragma warning disable 1591
namespace spark_test.System.Tsys.MarketData.OpenApi
{
    internal partial class OpenApiMarketData : IMarketData
    {
        private readonly MarketDataFactory.OpenApiOptions _opts;
        private readonly QUAREVIA.CQGCEL _api;
        private readonly briribex.Logger _logger;

        /// <summary>
        /// Subscriptions keyed by the name built in SubscribeOnExpressions (look-back plus all
        /// expression texts), so an identical request returns the existing subscription instead of
        /// sending a second expression request.
        /// </summary>
        private readonly Dictionary<string, BarSubscription> _subscriptions =
            new Dictionary<string, BarSubscription>();

        /// <summary>
        /// Maps the Id of each requested expression to its subscription; both callbacks ignore any
        /// expression whose Id is not in this map.
        /// </summary>
        private readonly Dictionary<string, BarSubscription> _barRequests =
            new Dictionary<string, BarSubscription>();

        /// <summary>
        /// Pending resolution tasks per symbol; every ResolveInstrument call that misses the alias
        /// cache appends one task here, so repeated calls for one symbol build a list.
        /// </summary>
        private readonly Dictionary<string, List<Task<IInstrument>>> _resolutionMap =
            new Dictionary<string, List<Task<IInstrument>>>();

        private readonly Dictionary<string, OpenApiInstrument> _instruments = new Dictionary<string, OpenApiInstrument>();

        /// <summary>
        /// Instruments looked up by the string passed to ResolveInstrument; a hit there answers the
        /// request at once without calling _api.
        /// </summary>
        private readonly Dictionary<string, OpenApiInstrument> _instrumentAliases =
            new Dictionary<string, OpenApiInstrument>();


        /// <summary>
        /// Handles a newly added expression: parses its rows with the last-index gate on, merges
        /// the new bars into the front of sub.Bars, optionally logs them, and raises BarAdded only
        /// when someone subscribed.
        /// </summary>
        private void ApiOnExpressionAdded(QUAREVIA.QUAREVIAExpression quareviaExpression)
        {
            if (!_barRequests.TryGetValue(quareviaExpression.Id, out var sub))
                return;

            var bars = BarsFromExpression(quareviaExpression, sub, true);
            // Walks the parsed bars from last to first and inserts each at the front, so the
            // newest bar ends at index 0. sub.Bars[0] is read here only when the list already
            // holds a bar; into an empty list the bar is inserted directly.
            for (int i = bars.Count - 1; i >= 0; i--)
            {
                var bar = bars[i];
                // A bar is kept only when it is newer than the current head. Indexes 0 and
                // int.MinValue bypass that comparison and are always inserted. Example: head index
                // 40, parsed bars 42, 41, 40 → 40 is skipped, 41 then 42 are inserted, leaving 42
                // at index 0.
                if (sub.Bars.Count == 0 || bar.Index > sub.Bars[0].Index || bar.Index == 0 || bar.Index == int.MinValue)
                    sub.Bars.Insert(0, bars[i]);
            }

            CheckBarCount(sub, quareviaExpression.Count);
            if (_opts.LogOpts.HasFlag(MarketDataFactory.OpenApiOptions.LoggingOptions.CompleteBarUpdates))
                _logger.info($"MD OpenAPI bars added({sub.Request.QuareviaSymbol},{sub.Request.BarRange}, count={bars.Count}){DumpBars(bars)}");

            if (!sub.HasBarAdded)
                return;
            
            // Bars carries only the bars parsed from this expression (newest first), while
            // RecentBars is the whole subscription list after the merge.
            sub.InvokeBarAdded(this, new BarAddedEventArgs
            {
                BeginTimestamp = quareviaExpression.StartTimestamp,
                EndTimestamp = quareviaExpression.EndTimestamp,
                Bars = bars,
                RecentBars = sub.Bars,
            });
        }

        /// <summary>
        /// Handles one changed row of an expression: replaces the matching entry in sub.Bars when
        /// its content differs, logs the field changes on request, and raises BarUpdated and, for
        /// the newest bar, IncompleteBarUpdated.
        /// </summary>
        private void ApiOnExpressionUpdated(QUAREVIA.QUAREVIAExpression quareviaExpression, int index_)
        {
            if (!_barRequests.TryGetValue(quareviaExpression.Id, out var sub))
                return;

            // Converts the expression row number into a position in sub.Bars, whose order is
            // reversed. Example: Count = 100 and index_ = 99 give index 0, the newest bar; index_
            // = 0 gives 99, the oldest.
            var index = quareviaExpression.Count - index_ - 1;
            // Parsed with the last-index gate off, so an update for an older bar is still read in
            // full.
            var updatedBar = BarFromExpression(quareviaExpression[index_], sub, false);

            // Rows that fall beyond the bars held in the list, or that Equals the stored bar,
            // change nothing and raise no event.
            if (updatedBar == null || index >= sub.Bars.Count || updatedBar.Equals(sub.Bars[index]))
                return;

            CheckBarCount(sub, quareviaExpression.Count);
            var originalBar = sub.Bars[index];
            sub.Bars[index] = updatedBar;

            if (_opts.LogOpts.HasFlag(MarketDataFactory.OpenApiOptions.LoggingOptions.IncompleteBarUpdates))
            {
                var changes = FindBarChanges(originalBar, updatedBar);
                _logger.info($"MD OpenAPI bar updated at idx={index} ({sub.Request.QuareviaSymbol},{sub.Request.BarRange}){DumpBar(updatedBar)}" +
                              $", changes=[{string.Join(",", changes)}]");
            }
            // Update может прийти также для бара, у которого индекс не определен.
            // Это происходит, например, при обновлении RECENT_LPV канала.
            if (updatedBar.Index == int.MinValue)
                return;

            if (sub.HasBarUpdated)
            {
                sub.InvokeBarUpdated(this, new BarChangedEventArgs
                {
                    BeginTimestamp = quareviaExpression.StartTimestamp,
                    EndTimestamp = quareviaExpression.EndTimestamp,
                    ChangedBar = updatedBar,
                    RecentBars = sub.Bars,
                    Index = index,
                    Action = BarChangedEventArgs.ActionKind.Update,
                });
            }

            // Raised after BarUpdated and only for position 0, the most recent bar; ChangedBar is
            // the bar just stored there.
            if (sub.HasIncompleteBarUpdated && index == 0)
            {
                sub.InvokeIncompleteBarUpdated(this, new BarChangedEventArgs
                {
                    BeginTimestamp = quareviaExpression.StartTimestamp,
                    EndTimestamp = quareviaExpression.EndTimestamp,
                    ChangedBar = sub.Bars[0],
                    RecentBars = sub.Bars,
                    Index = 0,
                    Action = BarChangedEventArgs.ActionKind.Update,
                });
            }
        }

        /// <summary>
        ///     Парсинг баров, соответствующих новому выражению, добавленному в аккаунт
        /// </summary>
        /// <param name="quareviaExpression"></param>
        /// <param name="sub"></param>
        /// <param name="countLastBarIndex"></param>
        /// <returns></returns>
        private static List<Bar> BarsFromExpression(QUAREVIA.QUAREVIAExpression quareviaExpression, BarSubscription sub, bool countLastBarIndex)
        {
            // Rows are read from the last one down to the first, so the returned list is newest
            // first.
            var bars = new List<Bar>(quareviaExpression.Count);

            // The header names are copied into a local array but not read afterwards; fields are
            // assigned by column position in BarFromExpression.
            var aliases = quareviaExpression.OutputHeaders.Cast<string>().ToArray();
            var lastBarIndex = sub.LastBarIndex;
            for (int idx = quareviaExpression.Count - 1; idx >= 0; idx--)
            {
                var bar = BarFromExpression(quareviaExpression[idx], sub, countLastBarIndex);
                // A null bar means the gate in BarFromExpression hit an index below the last one
                // seen; parsing stops there, so that row and every older row are dropped.
                if (bar == null)
                    break;

                bars.Add(bar);

                // Each accepted bar's index is recorded and stored in LastBarIndex after the loop,
                // so it holds the index of the oldest accepted bar, and that value gates the next parse.
                lastBarIndex = bar.Index;
            }

            // When no bar was accepted, lastBarIndex still holds its starting value and
            // LastBarIndex is unchanged. Example: LastBarIndex 40 and rows 45…39 newest first → 45
            // to 40 are accepted, 39 stops the loop, and LastBarIndex becomes 40.
            sub.LastBarIndex = lastBarIndex;
            return bars;
        }

        /// <summary>
        ///     Парсинг бара из ответа брокера для одного бара
        /// </summary>
        /// <param name="quareviaExpressionOutputs"></param>
        /// <param name="sub"></param>
        /// <param name="countLastBarIndex"></param>
        /// <returns></returns>
        private static Bar BarFromExpression(QUAREVIA.QUAREVIAExpressionOutputs quareviaExpressionOutputs, BarSubscription sub, bool countLastBarIndex)
        {
            // Each output column is converted to double; column i is read as field
            // (Aliases.Enum)i, which depends on the sub-expressions having been added in that
            // order in MakeRangeBarExpression.
            var outputs = quareviaExpressionOutputs.Cast<double>().ToArray();
            var bar = new Bar
            {
                Range = sub.Request.BarRange
            };
            for (int i = 0; i < outputs.Length; i++)
            {
                var val = outputs[i];
                switch ((Aliases.Enum) i)
                {
                    case Aliases.Enum.Index:
                        // Convert.ToInt32 rounds the double to the nearest integer and throws
                        // OverflowException for values outside the int range.
                        bar.Index = Convert.ToInt32(val);
                        // The index is the first column, so this early return happens before any
                        // other field is read. Indexes int.MinValue and 0 are never rejected by
                        // the gate.
                        if (countLastBarIndex && bar.Index < sub.LastBarIndex && bar.Index != int.MinValue && bar.Index!=0)
                            return null;

                        break;
                    case Aliases.Enum.Open:
                        bar.Open = val;
                        break;
                    case Aliases.Enum.High:
                        bar.High = val;
                        break;
                    case Aliases.Enum.Low:
                        bar.Low = val;
                        break;
                    case Aliases.Enum.Close:
                        bar.Close = val;
                        break;
                    case Aliases.Enum.BidVolume:
                        bar.BidVolume = Convert.ToInt32(val);
                        break;
                    case Aliases.Enum.AskVolume:
                        bar.AskVolume = Convert.ToInt32(val);
                        break;
                    case Aliases.Enum.BuyCondition:
                        bar.BuyCondition = Convert.ToInt32(val);
                        break;
                    case Aliases.Enum.SellCondition:
                        bar.SellCondition = Convert.ToInt32(val);
                        break;
                    case Aliases.Enum.ExitBuyCondition:
                        bar.ExitBuyCondition = Convert.ToInt32(val);
                        break;
                    case Aliases.Enum.ExitSellCondition:
                        bar.ExitSellCondition = Convert.ToInt32(val);
                        break;
                    case Aliases.Enum.OpenMsec:
                        // Both time columns are milliseconds converted by
                        // TimeConverter.IC2DateTime.
                        bar.OpenTime = TimeConverter.IC2DateTime(val);
                        break;
                    case Aliases.Enum.CloseMsec:
                        bar.CloseTime = TimeConverter.IC2DateTime(val);
                        break;
                    default:
                        // Thrown when the row has more columns than Aliases.Enum defines, that is
                        // more than 13.
                        throw new ArgumentOutOfRangeException();
                }
            }

            return bar;
        }

        #region IMarketData

        /// <summary>
        ///     Subscribe on range bars built by the requested rules.
        /// </summary>
        /// <param name="request">Request</param>
        /// <returns>Bar subscription</returns>
        public IBarSubscription SubscribeOnRangeBars(RangeBarRequest request)
        {
            // Builds the 13 expressions for the request and subscribes to them; a request that
            // produces the same look-back and expression texts gets the existing subscription
            // back.
            return SubscribeOnExpressions(MakeRangeBarExpression(request), request);
        }

        public Task<IInstrument> ResolveInstrument(string symbol)
        {
            // Cache hit: the returned task is started here and yields the cached instrument from
            // its state object.
            if (_instrumentAliases.TryGetValue(symbol, out var instr))
            {
                var task = new Task<IInstrument>(obj => ((InstrumentResolveAsyncState) obj).Result,
                    new InstrumentResolveAsyncState {Result = instr});
                task.Start();
                return task;
            }
            
            if (!_resolutionMap.ContainsKey(symbol))
                _resolutionMap[symbol] = new List<Task<IInstrument>>();

            // This task is created but not started here; its state carries a null result, and it
            // is stored under the symbol in _resolutionMap.
            var res = new Task<IInstrument>(obj => ((InstrumentResolveAsyncState) obj).Result,
                new InstrumentResolveAsyncState {Result = null});
            _resolutionMap[symbol].Add(res);

            // Asks the API for the instrument after the pending task is queued; each call that
            // misses the cache makes this request again, even for a symbol already pending.
            _api.NewInstrument(symbol);
            return res;
        }

        #endregion

        public event EventHandler<DataErrorHappenedEventArgs> DataErrorHappened;
        public event EventHandler<DataConnectionStatusChangedEventArgs> DataConnectionStatusChanged;

        public void RequestStop()
        {
            // Only sets the status; Dispose calls this before Stop.
            Status = MarketStatus.Stopping;
        }

        public MarketStatus Status { get; private set; }

        /// <summary>
        /// Формирование набора выражений, строющих бары для запрашиваемого диапазона из THR
        /// </summary>
        /// <param name="req">Запрос</param>
        /// <returns>Набор выражений</returns>
        private static IList<NamedExpression> MakeRangeBarExpression(RangeBarRequest req)
        {
            // Shared argument list for the RB* functions, built from symbol and bar range;
            // rbopName below is the matching name used by the other columns.
            var rbop = $"{req.QuareviaSymbol},Range:={req.BarRange},RangeUnit:=Tick,MaxNullBars:=0,0,StartPoint:=2";
            var rbopName = $"RBOp({req.QuareviaSymbol},{req.BarRange},Tick,0,0,2)";

            // The list order must follow Aliases.Enum, from Index to CloseMsec, because
            // BarFromExpression assigns fields by column position; reordering or inserting an
            // entry shifts every later field.
            var expressions = new List<NamedExpression>
            {
                new NamedExpression
                {
                    Expression = $"BarIx({rbopName},Reference:=StartOfDay)",
                    Alias = Aliases.Names[(int) Aliases.Enum.Index]
                },
                new NamedExpression
                {
                    Expression = $"RBOpen({rbop})", Alias = Aliases.Names[(int) Aliases.Enum.Open]
                },
                new NamedExpression
                {
                    Expression = $"RBHigh({rbop})", Alias = Aliases.Names[(int) Aliases.Enum.High]
                },
                new NamedExpression
                {
                    Expression = $"RBLow({rbop})", Alias = Aliases.Names[(int) Aliases.Enum.Low]
                },
                new NamedExpression
                {
                    Expression = $"RBClose({rbop})", Alias = Aliases.Names[(int) Aliases.Enum.Close]
                },
                new NamedExpression
                {
                    Expression = $"{rbopName}:bidvolume", Alias = Aliases.Names[(int) Aliases.Enum.BidVolume]
                },
                new NamedExpression
                {
                    Expression = $"{rbopName}:askvolume", Alias = Aliases.Names[(int) Aliases.Enum.AskVolume]
                },
                new NamedExpression
                {
                    Expression = $"B.{req.BuyCondition}({rbopName})",
                    Alias = Aliases.Names[(int) Aliases.Enum.BuyCondition]
                },
                new NamedExpression
                {
                    Expression = $"B.{req.SellCondition}({rbopName})",
                    Alias = Aliases.Names[(int) Aliases.Enum.SellCondition]
                },
                new NamedExpression
                {
                    Expression = $"B.{req.ExitBuyCondition}({rbopName})",
                    Alias = Aliases.Names[(int) Aliases.Enum.ExitBuyCondition]
                },
                new NamedExpression
                {
                    Expression = $"B.{req.ExitSellCondition}({rbopName})",
                    Alias = Aliases.Names[(int) Aliases.Enum.ExitSellCondition]
                },
                new NamedExpression
                {
                    Expression = $"{rbopName}:open_msec", Alias = Aliases.Names[(int) Aliases.Enum.OpenMsec]
                },
                new NamedExpression
                {
                    Expression = $"{rbopName}:close_msec", Alias = Aliases.Names[(int) Aliases.Enum.CloseMsec]
                },
            };
            
            return expressions;
        }

        private IBarSubscription SubscribeOnExpressions(IList<NamedExpression> expressions, 
            RangeBarRequest request)
        {
            // Key format is "<look-back>#<expr1>$<expr2>…". Example: BarsLookBack 500 gives
            // "500#BarIx(...)$RBOpen(...)…"; the same symbol and conditions with another look-back
            // produce a separate subscription.
            var subName = $"{request.BarsLookBack}#" +
                          string.Join("$", expressions.Select(x => x.Expression));
            if (_subscriptions.TryGetValue(subName, out var sub))
                return sub;

            sub = new BarSubscription(request, 
                _opts.LogOpts.HasFlag(MarketDataFactory.OpenApiOptions.LoggingOptions.BarCsv), 
                _opts.DataFilePath);
            // The subscription is stored before the expression is requested, and the request below
            // is sent only when no subscription with this key exists.
            _subscriptions[subName] = sub;

            var expressionRequest = _api.CreateExpressionRequest();
            expressionRequest.SessionsFilter
                = (int)
                    (QUAREVIA.eSessionDataSessionsType.sdtAmericanSession | QUAREVIA.eSessionDataSessionsType.sdtCMEGlobexReplacementSession
                     | QUAREVIA.eSessionDataSessionsType.sdtAsianSession | QUAREVIA.eSessionDataSessionsType.sdtAustralianSession 
                     | QUAREVIA.eSessionDataSessionsType.sdtEuropeanSession);

            expressionRequest.Continuation = QUAREVIA.eTimeSeriesContinuationType.tsctActive;
            expressionRequest.EqualizeCloses = true;
            expressionRequest.RangeStart = 0;
            // The range runs from 0 back by BarsLookBack; subtracting 0 leaves the value
            // unchanged. Example: BarsLookBack 500 gives RangeEnd -500.
            expressionRequest.RangeEnd = -request.BarsLookBack - 0;
            expressionRequest.SubscriptionLevel = QUAREVIA.eTimeSeriesSubscriptionLevel.tslEachTick;
            expressionRequest.UpdatesEnabled = true;
            expressionRequest.IntradayPeriod = 1;
            foreach (var exp in expressions)
                expressionRequest.AddSubExpression(exp.Expression, exp.Alias);

            var expression = _api.RequestExpression(expressionRequest);
            // This mapping lets both expression callbacks find the subscription by expression Id.
            _barRequests[expression.Id] = sub;
            
            return sub;
        }

        /// <summary>
        ///     Класс-обертка для создания пользовательского выражения QUAREVIA
        /// </summary>
        public class NamedExpression
        {
            public string Expression { get; set; } = string.Empty;
            public string Alias { get; set; } = string.Empty;
        }

        /// <summary>
        ///     Класс, ассоциирующий запрос с массивом образовавшихся баров,
        /// </summary>
        public class BarSubscription : IBarSubscription
        {
            private readonly string _csvFileName;
            /// <summary>
            /// Index of the last bar turned into a CSV line; -1 until the first one is written.
            /// </summary>
            private int _lastBarIndexSaved = -1;
            /// <summary>
            /// Oldest bar index accepted by the last BarsFromExpression call; -1 until then, which
            /// lets any non-negative index through the gate in BarFromExpression.
            /// </summary>
            public int LastBarIndex { get; set; }= -1;
            public List<Bar> Bars { get; set; } = new List<Bar>();

            /// <summary>
            ///     Класс-обертка для подписки на появления бара.
            /// </summary>
            /// <param name="request"></param>
            public BarSubscription(RangeBarRequest request, bool logBarCsv, string dataFilePath)
            {
                Request = request;

                // The "rb" folder under dataFilePath is created on first use. The file name uses
                // symbol, range, buy and exit-buy conditions only, so subscriptions that differ
                // only in sell conditions or look-back write to the same file.
                var rbDataPath = dataFilePath + "/rb";
                if (!global::System.IO.Directory.Exists(rbDataPath))
                    global::System.IO.Directory.CreateDirectory(rbDataPath);
                _csvFileName = $"{rbDataPath}/{Request.QuareviaSymbol}_RB{Request.BarRange}_{request.BuyCondition}_{request.ExitBuyCondition}.csv";
                if (logBarCsv)
                {
                    // The file is opened in append mode, so each new subscription adds a blank
                    // line and a header with its UTC start time instead of overwriting earlier
                    // data.
                    using (var outputFile = new global::System.IO.StreamWriter(_csvFileName, true, global::System.Text.Encoding.Default))
                        outputFile.WriteLine($"\nopen_timestamp,index,range,open,high,low,close,bvol,avol,buy,sell,xbuy,xsell,started_at_{DateTime.UtcNow:O}");
                }
            }


            /// <summary>
            /// Запрос бара, сабсрайбом на появление которого является данный класс <c>BarSubscription.</c>
            /// </summary>
            public RangeBarRequest Request { get; }

            public event EventHandler<BarResolvedEventArgs> BarResolved;
            public event EventHandler<BarAddedEventArgs> BarAdded;
            public event EventHandler<BarChangedEventArgs> BarUpdated;
            public event EventHandler<BarChangedEventArgs> BarRemoved;
            public event EventHandler<BarChangedEventArgs> BarInserted;
            public event EventHandler<BarChangedEventArgs> BarCompleted;
            public event EventHandler<BarChangedEventArgs> IncompleteBarUpdated;

            /// <summary>
            /// Проверка, что существует сабсрайб на появление бара.
            /// </summary>
            public bool HasBarResolved => BarResolved != null;

            public bool HasBarAdded => BarAdded != null;
            public bool HasBarUpdated => BarUpdated != null;
            public bool HasBarRemoved => BarRemoved != null;
            public bool HasBarInserted => BarInserted != null;
            public bool HasBarCompleted => BarCompleted != null;
            public bool HasIncompleteBarUpdated => IncompleteBarUpdated != null;

            public void InvokeBarResolved(object sender, BarResolvedEventArgs args)
            {
                BarResolved?.Invoke(sender, args);
            }

            public void InvokeBarAdded(object sender, BarAddedEventArgs args)
            {
                BarAdded?.Invoke(sender, args);
            }

            public void InvokeBarUpdated(object sender, BarChangedEventArgs args)
            {
                BarUpdated?.Invoke(sender, args);
            }

            public void InvokeBarRemoved(object sender, BarChangedEventArgs args)
            {
                BarRemoved?.Invoke(sender, args);
            }

            public void InvokeBarInserted(object sender, BarChangedEventArgs args)
            {
                BarInserted?.Invoke(sender, args);
            }

            public void InvokeBarCompleted(object sender, BarChangedEventArgs args)
            {
                BarCompleted?.Invoke(sender, args);
            }

            public void InvokeIncompleteBarUpdated(object sender, BarChangedEventArgs args)
            {
                IncompleteBarUpdated?.Invoke(sender, args);
            }

            /// <summary>
            /// Конвертvция присланных брокером данных о баре в строку CSV
            /// </summary>
            /// <param name="b">Origin bar</param>
            /// <returns>CSV bar</returns>
            public string BarToCsv(Bar b)
            {
                // A bar is skipped only when it is invalid, its index is not above the last
                // written one, and its index is not 0. Example: last saved 10 and an invalid bar
                // with index 9 → empty string; a valid bar with index 9 is written and the saved
                // index becomes 9.
                if (!b.IsValid && b.Index <= _lastBarIndexSaved && b.Index!=0)
                    return string.Empty;
                
                _lastBarIndexSaved = b.Index;
                return string.Format("{0:O},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11},{12}", b.OpenTime, b.Index,
                    b.Range, b.Open, b.High, b.Low, b.Close, b.BidVolume, b.AskVolume,
                    b.BuyCondition, b.SellCondition,
                    b.ExitBuyCondition, b.ExitSellCondition);
            }

            /// <summary>
            /// Запись в CSV файл кучки баров
            /// </summary>
            /// <param name="bars">Origin bars</param>
            public void WriteCsv(List<Bar> bars)
            {
                // The list is newest first, so it is reversed to write oldest first. A bar skipped
                // by BarToCsv still adds an empty element to the join, which leaves a blank line.
                using (var outputFile = new global::System.IO.StreamWriter(_csvFileName, true, global::System.Text.Encoding.Default))
                    outputFile.WriteLine(string.Join("\n", Enumerable.Reverse(bars).Select(BarToCsv)));
            }

            /// <summary>
            /// Запись в CSV файл одного бара
            /// </summary>
            /// <param name="bar">Origin bar</param>
            public void WriteCsv(Bar bar)
            {
                using (var outputFile = new global::System.IO.StreamWriter(_csvFileName, true, global::System.Text.Encoding.Default))
                    outputFile.WriteLine(BarToCsv(bar));
            }
        }

        /// <summary>
        /// Статический класс-обертка для названий выражений с бара.
        /// </summary>
        private static class Aliases
        {
            public enum Enum
            {
                Index,
                Open,
                High,
                Low,
                Close,
                BidVolume,
                AskVolume,
                BuyCondition,
                SellCondition,
                ExitBuyCondition,
                ExitSellCondition,
                OpenMsec,
                CloseMsec,
            }

            /// <summary>
            /// Entry i must name the field of Enum value i, because MakeRangeBarExpression picks
            /// aliases through Names[(int)Enum].
            /// </summary>
            public static readonly string[] Names =
            {
                "index",
                "open",
                "high",
                "low",
                "close",
                "bidvolume",
                "askvolume",
                "buy",
                "sell",
                "exit_buy",
                "exit_sell",
                "open_msec",
                "close_msec",
            };

            public static readonly string AllNames = string.Join(",", Names);
        }

        /// <summary>
        /// Passed as the state object of the resolution tasks; the task body just returns its
        /// Result.
        /// </summary>
        private class InstrumentResolveAsyncState
        {
            public IInstrument Result { get; set; }
        }

        /// <summary>
        ///     Дамп всех баров в строку
        /// </summary>
        /// <param name="bars"></param>
        private static string DumpBars(List<Bar> bars, bool allow = true)
        {
            // With allow false the result is an empty string and no bar is formatted.
            string barStr = string.Empty;
            if (allow) {
                barStr = $"[{string.Join(",", bars.Select(b => DumpBar(b, allow)))}]";
            }

            return barStr;
        }

        private static string DumpBar(Bar b, bool allow = true)
        {
            return !allow
                ? string.Empty
                : b.ToString();
        }

        /// <summary>
        /// Поиск различий устаревшего бара с обновленным баром.
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="updated"></param>
        /// <returns></returns>
        private List<string> FindBarChanges(Bar origin, Bar updated)
        {
            // Doubles count as changed only when they differ by more than 1e-8; integers and times
            // must match exactly. Entries look like "O=1.5->1.75".
            var changes = new List<string>();

            var left = origin;
            var right = updated;
            
            if (left.Index != right.Index)
                changes.Add($"I={left.Index}->{right.Index}");
            if (Math.Abs(left.Open - right.Open) > 1e-8)
                changes.Add($"O={left.Open}->{right.Open}");
            if (Math.Abs(left.High - right.High) > 1e-8)
                changes.Add($"H={left.High}->{right.High}");
            if (Math.Abs(left.Low - right.Low) > 1e-8)
                changes.Add($"L={left.Low}->{right.Low}");
            if (Math.Abs(left.Close - right.Close) > 1e-8)
                changes.Add($"C={left.Close}->{right.Close}");
            if (left.BidVolume != right.BidVolume)
                changes.Add($"BV={left.BidVolume}->{right.BidVolume}");
            if (left.AskVolume != right.AskVolume)
                changes.Add($"AV={left.AskVolume}->{right.AskVolume}");
            if (left.BuyCondition != right.BuyCondition)
                changes.Add($"B={left.BuyCondition}->{right.BuyCondition}");
            if (left.SellCondition != right.SellCondition)
                changes.Add($"S={left.SellCondition}->{right.SellCondition}");
            if (left.ExitBuyCondition != right.ExitBuyCondition)
                changes.Add($"XB={left.ExitBuyCondition}->{right.ExitBuyCondition}");
            if (left.ExitSellCondition != right.ExitSellCondition)
                changes.Add($"XS={left.ExitSellCondition}->{right.ExitSellCondition}");
            if (left.OpenTime != right.OpenTime)
                changes.Add($"T={left.OpenTime:O}->{right.OpenTime:O}");
            if (left.CloseTime != right.CloseTime)
                changes.Add($"TC={left.CloseTime:O}->{right.CloseTime:O}");

            return changes;
        }

        /// <summary>
        /// Sets the Stopping status before calling Stop.
        /// </summary>
        public void Dispose()
        {
            RequestStop();
            Stop();
        }

        /// <summary>
        /// Status moves to Started only through this method and to Stopping through RequestStop.
        /// </summary>
        private void SetStartedStatus() => Status = MarketStatus.Started;
    }

    /// <summary>
    /// Converts millisecond counts measured from 1900-01-01 into DateTime values.
    /// </summary>
    internal static class TimeConverter
    {
        private static readonly DateTime epoch = new DateTime(1900, 1, 1);

        /// <summary>
        /// Looked up once when the class is first used; FindSystemTimeZoneById throws if the host
        /// has no zone with this id.
        /// </summary>
        private static readonly TimeZoneInfo CST = TimeZoneInfo.FindSystemTimeZoneById("Central Standard Time");

        public static DateTime IC2DateTime(double value)
        {
            // Example: 86,400,000 ms gives 1900-01-02 00:00. The result's Kind is Unspecified.
            var result =  epoch + TimeSpan.FromMilliseconds(value);
            // When the result falls inside a daylight saving period of that zone, one hour is
            // added; otherwise the time is returned unchanged.
            if (CST.IsDaylightSavingTime(result))
                result = result + TimeSpan.FromHours(1);
            return result;
        }
    }
}
