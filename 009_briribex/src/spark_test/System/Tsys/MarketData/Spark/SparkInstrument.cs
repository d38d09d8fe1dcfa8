/*
 * Resolves a futures contract from its full symbol through the market data service at construction
 * and keeps the contract's id, tick size and cash per point. Construction blocks until the lookup
 * ends and throws if nothing matches.
 */
using briribex.api;
using briribex.api.core;
using briribex.api.md;
using briribex.tests;
using System;
using spark_test.System.Tsys.Common;

namespace spark_test.System.Tsys.MarketData.Spark
{
    internal class SparkInstrument : IInstrument
    {
        private readonly briribex.Logger _logger;
        private const string SecurityType = "future";

        public SparkInstrument(MarketDataService mdService, string fullSym, briribex.Logger logger)
        {
            _logger = logger;

            var quareviaSecType = SecurityType.ToEnum<SecurityType>();
            // The last two characters are split off, so ABCZ4 searches under ABC; a symbol shorter
            // than two characters makes Substring throw.
            var underlyingSymbol = fullSym.Substring(0, fullSym.Length - 2);
            var contractSuffix = fullSym.Substring(fullSym.Length - 2, 2);

            // Searches under the underlying symbol and keeps the snapshot whose security
            // description ends with the full symbol.
            var matchResult = MarketDataUtilities.get_security(
                mdService,
                underlyingSymbol,
                quareviaSecType,
                snapshot => snapshot.security.Glbx.SecurityDesc.EndsWith(fullSym),
                Venue.Unset,
                0);
            // Blocks the calling thread until the lookup task completes.
            matchResult.Wait();
            if (matchResult.Result == null)
                throw new ArgumentNullException("Unknown security " + fullSym);

            var security = matchResult.Result.Value;

            FullSymbol = fullSym;
            TickSize = security.ContractSpec.Tick;
            TickValue = security.ContractSpec.CashPerPoint;
            Id = security.Id;
        }

        public uint Id { get; }

        public string FullSymbol { get; }

        public double TickSize { get; }

        public double TickValue { get; }
    }
}
