/*
 * System test that runs every trading system listed in tsys_conf.csv and writes a one-row default
 * file when none exists. It starts market data, an order router for each router type the rows
 * name, and a Spark position service. It then builds an instrument and a strategy for each usable
 * row and polls all strategies in one loop until each reports it is done. Finally it stops the
 * routers, market data and the position service in that order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using briribex;
using briribex.config;
using briribex.test;
using pelvario.config;
using spark_test.System.Tsys.MarketData;
using spark_test.System.Tsys.MarketData.Spark;
using spark_test.System.Tsys.OrderRouter;
using spark_test.System.Tsys.PositionService;
using spark_test.System.Tsys.Strategy;

namespace spark_test.System.Tsys
{
    [TestGroup(TestType = TestType.Tsys, ConfigPath = "data_files/test_conf/Tsys.conf")]
    public class TsysRunner : briribex.tests.SystemTestBase
    {
        // DIR_PATH\tsys_conf.csv
        private readonly List<StrategyConfig> _tradeSystemsCfg;
        /// <summary>
        /// Taken from the required duration parameter, which the assert message gives in hours, and
        /// handed to every strategy.
        /// </summary>
        private readonly uint                 _duration;
        private readonly string _dataPath;

        /// <summary>
        /// uint.Parse throws on a non-numeric or negative duration value.
        /// </summary>
        public TsysRunner(Dictionary<string, string> param)
        {
            // Only a warning: the assert that follows still fails when the duration key is absent.
            if (param.Count < 1)
            {
                ConsoleEx.WriteLine("Make sure you're passing params wrapped with quotes (like \"duration=1;size=1\").", ConsoleColor.Yellow);
            }
            Assert.That(param.ContainsKey("duration"), "param: duration in hours is necessary for trading system");

            _duration = uint.Parse(param["duration"]);

            // create_tsys_conf_file if not exists
            const string kConfigFileName = "tsys_conf.csv";
            // data_path is joined to "trade_systems" with no separator, so it must end with one
            // for the folder to sit inside it.
            _dataPath = Configuration.get<briribex.config.System>().data_path + "trade_systems";
            var configPath = _dataPath + "\\" + kConfigFileName;
            // The folder and default file are created only when the file is missing; an existing
            // file is left as is.
            if (!File.Exists(configPath))
            {
                Directory.CreateDirectory(_dataPath);
                create_default_config(configPath);
            }

            _tradeSystemsCfg = load_trade_systems(configPath);
        }

        private void create_default_config(string file_name)
        {
            // The false argument overwrites rather than appends; the same Encoding.Default is used
            // when the file is read back.
            using (var stream_writer = new StreamWriter(file_name, false, Encoding.Default))
            {
                stream_writer.WriteLine("executable,spark_symbol,quarevia_symbol,buy_condition,sell_condition,exit_buy_condition,exit_sell_condition,range_bars,bars_look_back,lot_size,entry_order,first_entry_child,second_entry_child,exit_order,exit_child,router,account");
                // The sample row runs TestAlgoOrders on the Spark router; its order columns show
                // the ';' parameter format that ChildOrderDef.Parse expects.
                stream_writer.WriteLine("TestAlgoOrders,ESZ4,EPZ4,ARBuy23,ARSell23,ARExitBuy17,ARExitSell17,3;5;8,4,1,FirstBarNative,Market,StopLimit;-1;1,FirstBarNative,Limit;10,spark,test_account");
            }
        }

        /// <summary>
        /// The first line is always dropped as a header, so a data row written there is lost. Blank
        /// lines are skipped, and a malformed row throws from Parse and aborts the constructor.
        /// </summary>
        private static List<StrategyConfig> load_trade_systems(string file_name)
        {
            var       tsysCfg        = new List<StrategyConfig>();
            using (var stream_reader = new StreamReader(file_name, Encoding.Default))
            {
                // skip header
                stream_reader.ReadLine();
                while (!stream_reader.EndOfStream)
                {
                    var line = stream_reader.ReadLine();
                    if (string.IsNullOrEmpty(line)) continue;
                    tsysCfg.Add(StrategyConfig.Parse(line));
                }

                // An empty list is only logged: do_test then starts and stops the services with no
                // strategies in between.
                if (tsysCfg.Count == 0)
                {
                    Console.WriteLine("tsys_conf.csv is empty or incorrect, no tests will be carried out.");
                    Log.Testing.error("tsys_conf.csv is empty or incorrect, no tests will be carried out.");
                }

                return tsysCfg;
            }
        }

        [Test(Timeout = uint.MaxValue)]
        public async Task do_test()
        {
            // The whole run goes through Task.Run, so services and the polling loop execute on a
            // thread-pool thread while the test awaits them.
            await Task.Run(async () =>
            {
                IMarketData marketData = MarketDataFactory.CreateOpenApiMarketData(
                    new MarketDataFactory.OpenApiOptions
                    {
                        Api = null,
                        Logger = Log.Testing,
                        LogOpts = MarketDataFactory.OpenApiOptions.LoggingOptions.CompleteBarUpdates | MarketDataFactory.OpenApiOptions.LoggingOptions.BarCsv,
                        DataFilePath = _dataPath,
                    });

                // Only router types that some row names get created, so unused routers never
                // connect.
                var requiredRouters = _tradeSystemsCfg.Select(x => x.Router)
                                                      .Distinct()
                                                      .ToArray();
                // Indexed by router enum value: the length is Unknown's numeric value, which
                // relies on Unknown being the last member and on the members running from 0
                // without gaps. Slots for unused routers stay null.
                var orderRouters = new IOrderRouter[(int) OrderRouterFactory.RouterTypeEnum.Unknown];
                for (var routerType = (OrderRouterFactory.RouterTypeEnum) 0;
                     routerType != OrderRouterFactory.RouterTypeEnum.Unknown;
                     routerType++)
                {
                    if (!requiredRouters.Contains(routerType)) continue;
                    orderRouters[(int) routerType] = OrderRouterFactory.CreateOrderRouter(routerType,
                                                                                          new OrderRouterFactory.OrderRouterOptions
                                                                                          {
                                                                                              UserName = _test_user.Item1,
                                                                                              UserId = _test_user.Item2,
                                                                                              Logger = Log.Testing,
                                                                                              DataFilePath = _dataPath,
                                                                                              OpenApi = new OrderRouterFactory.OrderRouterOptions.OpenApiOptions
                                                                                              {
                                                                                                  Api = null,
                                                                                              },
                                                                                              Spark = new OrderRouterFactory.OrderRouterOptions.SparkOptions
                                                                                              {
                                                                                              },
                                                                                          });
                }

                // Market data starts before the routers, and the position service starts after
                // both.
                await marketData.Start();
                Log.Testing.info("Tsys market data started");
                for (var routerIdx = 0; routerIdx != orderRouters.Length; routerIdx++)
                {
                    var orderRouter = orderRouters[routerIdx];
                    if (orderRouter == null) continue;
                    await orderRouter.Start();
                    Log.Testing.info($"Tsys order router {(OrderRouterFactory.RouterTypeEnum) routerIdx} started");
                }

                // initialize position service
                var positionService = PositionFactory.CreatePositionService(
                    PositionFactory.PositionTypeEnum.Spark,
                    new PositionFactory.PositionOptions
                    {
                        UserName = _test_user.Item1,
                        UserId = _test_user.Item2,
                        Logger = Log.Testing,
                        DataFilePath = _dataPath,
                    });
                // The position service is always the Spark type, whatever routers the rows use.
                await positionService.Start();
                Log.Testing.info("Tsys position service started");

                // create instruments and trading systems
                var tsysList = new List<ITradingSystem>();
                foreach (var config in _tradeSystemsCfg)
                {
                    IInstrument symbol;
                    // Spark rows build the instrument from spark_symbol through the base class's
                    // _md_service. OpenAPI rows resolve quarevia_symbol through market data.
                    switch (config.Router)
                    {
                        case OrderRouterFactory.RouterTypeEnum.Spark:
                        {
                            try
                            {
                                symbol = new SparkInstrument(_md_service, config.SparkSymbol, Log.Testing);
                            }
                            catch (Exception exc)
                            {
                                Log.Testing.error("Incorrect Spark security '" + config.SparkSymbol + "' in tsys_conf.csv, skipped. Exception: " +
                                                  exc.Message);
                                // Inside the switch, continue applies to the foreach, so only this
                                // row is skipped.
                                continue;
                            }

                            break;
                        }
                        case OrderRouterFactory.RouterTypeEnum.OpenApi:
                            // OpenAPI rows resolve quarevia_symbol through market data, while Spark
                            // rows use spark_symbol.
                            symbol = await marketData.ResolveInstrument(config.QuareviaSymbol);
                            if (symbol == null)
                            {
                                Log.Testing.error("Incorrect OpenAPI security '" + config.QuareviaSymbol + "' in tsys_conf.csv, skipped");
                                continue;
                            }

                            break;
                        // Any other router value, including Unknown, throws and ends the whole
                        // run, not just this row.
                        default: throw new ArgumentOutOfRangeException();
                    }

                    var executable = config.Executable;
                    // Matching is exact and case-sensitive on the executable column.
                    switch (executable)
                    {
                        case "StrategyNRanges":
                            var tsys = StrategyFactory.CreateStrategyNRanges(
                                new StrategyFactory.StrategyNRangesOptions
                                {
                                    AccountName = _test_account.Item1,
                                    AccountId = _test_account.Item2,
                                    UserName = _test_user.Item1,
                                    UserId = _test_user.Item2,
                                    Duration = _duration,
                                    Security = symbol,
                                    StrategyConfig = config,
                                    DataPath = _dataPath,
                                    MarketData = marketData,
                                    OrderRouter = orderRouters[(int) config.Router],
                                    PositionService = positionService,
                                });

                            tsysList.Add(tsys);
                            break;
                        // These options leave PositionService unset, so TestAlgoOrders gets null
                        // for it.
                        case "TestAlgoOrders":
                            var tsysAlgoOrders = StrategyFactory.CreateTestAlgoOrders(
                                new StrategyFactory.StrategyNRangesOptions
                                {
                                    AccountName = _test_account.Item1,
                                    AccountId = _test_account.Item2,
                                    UserName = _test_user.Item1,
                                    UserId = _test_user.Item2,
                                    Duration = _duration,
                                    Security = symbol,
                                    StrategyConfig = config,
                                    DataPath = _dataPath,
                                    MarketData = marketData,
                                    OrderRouter = orderRouters[(int) config.Router],
                                });

                            tsysList.Add(tsysAlgoOrders);
                            break;
                        default:
                            // The row is skipped, but its instrument has already been built or
                            // resolved above.
                            Log.Testing.error("Unknown executable file name '" + config.Executable + "' in tsys_conf.csv, skipped");
                            break;
                    }
                }

                // run trading systems until each of them returns a negative count
                // and is removed from the list
                while (tsysList.Count > 0)
                {
                    // A pass counts the tasks reported by all strategies. A strategy that returns
                    // a negative count is disposed and removed.
                    var totalExecutedTasks = 0;
                    // Walking backwards keeps RemoveAt from shifting entries not yet visited in
                    // this pass.
                    for (var tsysIdx = tsysList.Count - 1; tsysIdx >= 0; tsysIdx--)
                    {
                        var numExecutedTasks = tsysList[tsysIdx].RunOne();
                        // Negative results are summed too: counts 2 and -1 give 1, and -1 with 0
                        // gives -1, so neither pass counts as idle.
                        totalExecutedTasks += numExecutedTasks;
                        if (numExecutedTasks >= 0) continue;

                        Log.Testing.info("Tsys " + tsysList[tsysIdx].TsysName + " disposing.");
                        tsysList[tsysIdx].Dispose();
                        tsysList.RemoveAt(tsysIdx);
                    }

                    // Only a pass that totals exactly zero waits 1 ms; this keeps an idle loop
                    // from spinning.
                    if (totalExecutedTasks == 0)
                    {
                        await Task.Delay(1);
                    }
                }


                // disconnect all routers
                for (var routerIdx = 0; routerIdx != orderRouters.Length; routerIdx++)
                {
                    var orderRouter = orderRouters[routerIdx];
                    if (orderRouter == null) continue;
                    await orderRouter.Stop();
                    Log.Testing.info($"Tsys order router {(OrderRouterFactory.RouterTypeEnum) routerIdx} stopped");
                }

                await marketData.Stop();
                Log.Testing.info("Tsys market data stopped");
                await positionService.Stop();
                Log.Testing.info("Tsys position service stopped");
            });
        }
    }
}
