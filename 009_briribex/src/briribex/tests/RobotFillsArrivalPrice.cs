/*
 * A fill result for arrival-price runs that adds slippage and price figures to the shared fill
 * fields, with a CsvHelper map setting column order and header names.
 */
using System;

namespace briribex.tests
{
	using CsvHelper.Configuration;

    public class RobotFillsArrivalPrice : RobotFillsResultsBase
	{
		public double? Slippage { get; set; }

		public double? SlippageSweep { get; set; }

		public double? ArrivalPrice { get; set; }

		public double? DestinationPrice { get; set; }

		public double? AvgTotal { get; set; }

		public double? SweepToFill { get; set; }

		/// <summary>
		/// GUID through AlgoType sit at columns 0–5, the six arrival-price figures at 6–11, and
		/// QUAREVIASymbol, FillsArray and AlgoDiagnostics at 12–14; the figures are nullable so a
		/// missing value is written as an empty cell.
		/// </summary>
		public class RobotFillsArrivalPriceMap : ClassMap<RobotFillsArrivalPrice>
		{
			public RobotFillsArrivalPriceMap()
			{
				Map(m => m.GUID).Index(0).Name("GUID");
                // Several header names differ from their properties (Timestamp is "DateTime",
                // SecurityName is "Security", Side is "Buy-Sell"), and files carry the header
                // names.
                Map(m => m.Timestamp).Index(1).Name("DateTime");
                Map(m => m.SecurityName).Index(2).Name("Security");
                Map(m => m.Side).Index(3).Name("Buy-Sell");
                Map(m => m.Quantity).Index(4).Name("Quantity");
                Map(m => m.AlgoType).Index(5).Name("AlgoType");
                Map(m => m.Slippage).Index(6).Name("Slippage");
                Map(m => m.SlippageSweep).Index(7).Name("SlippageSweep");
                Map(m => m.ArrivalPrice).Index(8).Name("ArrivalPrice");
                Map(m => m.DestinationPrice).Index(9).Name("DestinationPrice");
                Map(m => m.AvgTotal).Index(10).Name("AvgTotal");
                Map(m => m.SweepToFill).Index(11).Name("SweepToFill");
                Map(m => m.QUAREVIASymbol).Index(12).Name("QUAREVIASymbol");
                Map(m => m.FillsArray).Index(13).Name("FillsArray");
                Map(m => m.AlgoDiagnosticsString).Index(14).Name("AlgoDiagnostics");
            }
        }
	}
}
