/*
 * Holds one payup robot run as a CSV row. It combines the shared fields from RobotResultsBase with
 * nullable joined and paid-up flags, the algo's probability, escape-time and slippage figures, and
 * a diagnostics string. The nested CsvHelper map fixes the column layout. PayupRobot fills these
 * from the child order's state and appends them to the file named by fileToStoreData.
 */
using System;
using CsvHelper.Configuration;
using CsvHelper;

namespace briribex.tests
{
    public class PayupRobotResults : RobotResultsBase
    {
        /// <summary>
        /// These are nullable so that a value absent from the order's state stays distinct from
        /// false or zero.
        /// </summary>
        public bool? PaidUp { get; set; }
        public bool? Joined { get; set; }
        public double? ProbTurnOurWay { get; set; }
        public double? EscapeSeconds { get; set; }
        public double? ProbTurnInT { get; set; }
        public double? ProbTurnAgainstInT { get; set; }
        public double? PayupSlippage { get; set; }
        public double? PayupSlippageSweep { get; set; }
        public string AlgoDiagnosticsString { get; set; }

        public class PayupResultsMap : ClassMap<PayupRobotResults>
        {
            public PayupResultsMap()
            {
                // Each Index(n, -1) maps a property to the single column n, giving columns 0 to 15
                // in this order. The DateTime, Security, Buy-Sell and AlgoDiagnostics headers
                // differ from the property names.
                Map(m => m.GUID).Index(0, -1).Name("GUID");
                Map(m => m.Timestamp).Index(1, -1).Name("DateTime");
                Map(m => m.SecurityName).Index(2, -1).Name("Security");
                Map(m => m.Side).Index(3, -1).Name("Buy-Sell");
                Map(m => m.Quantity).Index(4, -1).Name("Quantity");
                Map(m => m.AlgoType).Index(5, -1).Name("AlgoType");
                Map(m => m.PaidUp).Index(6, -1).Name("PaidUp");
                Map(m => m.Joined).Index(7, -1).Name("Joined");
                Map(m => m.ProbTurnOurWay).Index(8, -1).Name("ProbTurnOurWay");
                Map(m => m.EscapeSeconds).Index(9, -1).Name("EscapeSeconds");
                Map(m => m.ProbTurnInT).Index(10, -1).Name("ProbTurnInT");
                Map(m => m.ProbTurnAgainstInT).Index(11, -1).Name("ProbTurnAgainstInT");
                Map(m => m.PayupSlippage).Index(12, -1).Name("PayupSlippage");
                Map(m => m.PayupSlippageSweep).Index(13, -1).Name("PayupSlippageSweep");
                Map(m => m.QUAREVIASymbol).Index(14, -1).Name("QUAREVIASymbol");
                Map(m => m.AlgoDiagnosticsString).Index(15, -1).Name("AlgoDiagnostics");
            }
        }
    }
}
