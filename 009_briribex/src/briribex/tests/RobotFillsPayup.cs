/*
 * A fill result for pay-up runs, adding nullable paid-up and joined flags, probability and timing
 * figures, and two slippage figures to the shared fill fields. A CsvHelper map sets the column
 * layout.
 */
using System;

namespace briribex.tests
{
	using CsvHelper.Configuration;
    
    public class RobotFillsPayup : RobotFillsResultsBase
	{
        public bool? PaidUp
		{
		 	get; set;
		}

		public bool? Joined
		{
			get; set;
		}

		public double? ProbTurnOurWay
		{
			get; set;
		}

		public double? EscapeSeconds
		{
			get; set;
		}

		public double? ProbTurnInT
		{
			get; set;
		}

		public double? ProbTurnAgainstInT
		{
			get; set;
		}

        public double? PayupSlippage
        {
            get; set;
        }

        public double? PayupSlippageSweep
        {
            get; set;
        }

        /// <summary>
        /// The pay-up columns fill positions 6–13, which pushes QUAREVIASymbol, FillsArray and
        /// AlgoDiagnostics to 14–16. Columns 0–5 match the other result maps.
        /// </summary>
        public class RobotFillsPayupMap : ClassMap<RobotFillsPayup>
		{
			public RobotFillsPayupMap()
			{
				Map(m => m.GUID).Index(0).Name("GUID");
				Map(m => m.Timestamp).Index(1).Name("DateTime");
                Map(m => m.SecurityName).Index(2).Name("Security");
                Map(m => m.Side).Index(3).Name("Buy-Sell");
                Map(m => m.Quantity).Index(4).Name("Quantity");
                Map(m => m.AlgoType).Index(5).Name("AlgoType");
				Map(m => m.PaidUp).Index(6).Name("PaidUp");
				Map(m => m.Joined).Index(7).Name("Joined");
				Map(m => m.ProbTurnOurWay).Index(8).Name("ProbTurnOurWay");
				Map(m => m.EscapeSeconds).Index(9).Name("EscapeSeconds");
				Map(m => m.ProbTurnInT).Index(10).Name("ProbTurnInT");
				Map(m => m.ProbTurnAgainstInT).Index(11).Name("ProbTurnAgainstInT");
                Map(m => m.PayupSlippage).Index(12).Name("PayupSlippage");
                Map(m => m.PayupSlippageSweep).Index(13).Name("PayupSlippageSweep");
                // These three trailing columns keep the same relative order as in the other fill
                // maps, only shifted by the number of type-specific columns before them.
                Map(m => m.QUAREVIASymbol).Index(14).Name("QUAREVIASymbol");
                Map(m => m.FillsArray).Index(15).Name("FillsArray");
                Map(m => m.AlgoDiagnosticsString).Index(16).Name("AlgoDiagnostics");
            }
		}
	}
}
