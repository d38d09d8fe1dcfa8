/*
 * Adds fills and diagnostics text to the shared result fields, with a map that covers only these
 * common columns.
 */
using System;

namespace briribex.tests
{
	using CsvHelper.Configuration;

    public class RobotFillsResultsBase : RobotResultsBase
	{
        public string FillsArray { get; set; }

		public string AlgoDiagnosticsString { get; set; }


        public class RobotFillsResultsMap : ClassMap<RobotFillsResultsBase>
		{
			public RobotFillsResultsMap()
			{
				Map(m => m.GUID).Index(0).Name("GUID");
                Map(m => m.Timestamp).Index(1).Name("DateTime");
                Map(m => m.SecurityName).Index(2).Name("Security");
                Map(m => m.Side).Index(3).Name("Buy-Sell");
                Map(m => m.Quantity).Index(4).Name("Quantity");
                Map(m => m.AlgoType).Index(5).Name("AlgoType");
                // The indices skip 6 and 7, so this map places QUAREVIASymbol, FillsArray and
                // AlgoDiagnostics at 8–10 rather than where the arrival-price, pay-up and VWAP
                // maps put them.
                Map(m => m.QUAREVIASymbol).Index(8).Name("QUAREVIASymbol");
                Map(m => m.FillsArray).Index(9).Name("FillsArray");
                Map(m => m.AlgoDiagnosticsString).Index(10).Name("AlgoDiagnostics");
            }
		}
	}
}
