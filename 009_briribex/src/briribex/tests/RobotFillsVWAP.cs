/*
 * A VWAP fill result that adds arrival, market VWAP and destination prices, an aggressive share
 * and two slippage figures to the shared fill fields. Its map places these between QUAREVIASymbol
 * and the fills columns.
 */
using System;

namespace briribex.tests
{
	using CsvHelper.Configuration;
    
    public class RobotFillsVWAP : RobotFillsResultsBase
	{
		/// <summary>
		/// All six figures are nullable, so a run that lacks a value still produces a row, with an
		/// empty cell in that column.
		/// </summary>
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
		/// Unlike the arrival-price and pay-up maps, QUAREVIASymbol sits at column 6 here, ahead of the
		/// VWAP figures, and fills and diagnostics come last at 13 and 14.
		/// </summary>
		public class RobotFillsVWAPMap : ClassMap<RobotFillsVWAP>
		{
			public RobotFillsVWAPMap()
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
                // FillsArray at 13 and AlgoDiagnostics at 14 make this the VWAPRobotResults layout
                // with a fills column inserted before the diagnostics.
                Map(m => m.FillsArray).Index(13).Name("FillsArray");
                Map(m => m.AlgoDiagnosticsString).Index(14).Name("AlgoDiagnostics");
            }
		}
	}
}
