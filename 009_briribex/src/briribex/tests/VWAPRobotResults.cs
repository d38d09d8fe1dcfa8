/*
 * A VWAP result row without fills. It holds the shared result fields, four price and share
 * figures, two slippage figures and diagnostics text, and its map lays them out in fourteen
 * columns, 0–13.
 */
using System;

namespace briribex.tests
{
	using CsvHelper.Configuration;
    

    public class VWAPRobotResults : RobotResultsBase
    {
        public double? ArrivalPrice
        {
            get; set;
        }

        public double? MarketVwap
        {
            get; set;
        }

        public double? DestinationPrice
        {
            get; set;
        }
		/// <summary>
		/// Declared among the figures but mapped last, at column 13. Property order does not set
		/// the column order; the map's Index does.
		/// </summary>
		public string AlgoDiagnosticsString { get; set; }

        public double? AggressivePct
        {
            get; set;
        }


        public double? Slippage
        {
            get; set;
        }
        public double? SlippagePct
        {
            get; set;
        }

        /// <summary>
        /// Columns 0–12 match RobotFillsVWAPMap, so a row here differs from a VWAP fill row only in
        /// lacking FillsArray before the diagnostics.
        /// </summary>
        public class VWAPRobotResultsMap : ClassMap<VWAPRobotResults>
        {
            public VWAPRobotResultsMap()
            {
                Map(m => m.GUID).Index(0).Name("GUID");
                Map(m => m.Timestamp).Index(1).Name("DateTime");
                Map(m => m.SecurityName).Index(2).Name("Security");
                Map(m => m.Side).Index(3).Name("Buy-Sell");
                Map(m => m.Quantity).Index(4).Name("Quantity");
                Map(m => m.AlgoType).Index(5).Name("AlgoType");
                Map(m => m.QUAREVIASymbol).Index(6).Name("QUAREVIASymbol");
                Map(m => m.ArrivalPrice).Index(7).Name("ArrivalPrice");
                Map(m => m.MarketVwap).Index(8).Name("MarketVwap");
                Map(m => m.DestinationPrice).Index(9).Name("DestinationPrice");
                Map(m => m.AggressivePct).Index(10).Name("AggressivePct");
                Map(m => m.Slippage).Index(11).Name("Slippage");
                Map(m => m.SlippagePct).Index(12).Name("SlippagePct");
                Map(m => m.AlgoDiagnosticsString).Index(13).Name("AlgoDiagnostics");
            }
        }
    }


}
