/*
 * Holds one arrival-price robot run as a CSV row. RobotResultsBase supplies the shared identity
 * fields, and this class adds nullable slippage and price figures plus a diagnostics string. The
 * nested CsvHelper map fixes the column order and header names used when these records are read or
 * written.
 */
using System;
using CsvHelper.Configuration;
using CsvHelper;

namespace briribex.tests
{
    public class ArrivalPriceRobotResults : RobotResultsBase
    {
        public double? Slippage { get; set; }
        public double? SlippageSweep { get; set; }
        public double? ArrivalPrice { get; set; }
        public double? DestinationPrice { get; set; }
        public double? AvgTotal { get; set; }
        public double? SweepToFill { get; set; }
        public string AlgoDiagnosticsString { get; set; }

        /// <summary>
        /// Gives a console summary of the run. ArrivalPrice, DestinationPrice, AvgTotal and
        /// SweepToFill are left out, and a null nullable value prints as empty text.
        /// </summary>
        public override string ToString() {
            return $"DateTime: {Timestamp} " +
                $"Security: {SecurityName} " +
                $"Side: {Side} " +
                $"Qty: {Quantity} " +
                $"Algo: {AlgoType} " +
                $"Slippage: {Slippage} " +
                $"SlippageSweep: {SlippageSweep} " +
                $"Diag: {AlgoDiagnosticsString}";
        }

        public class ArrivalResultsMap : ClassMap<ArrivalPriceRobotResults>
        {
            public ArrivalResultsMap()
            {
                // Index(n, -1) pins each property to the single column n, so columns 0 to 13
                // follow this list in order. Name sets the header text, which differs from the
                // property name for DateTime, Security, Buy-Sell and AlgoDiagnostics.
                Map(m => m.GUID).Index(0, -1).Name("GUID");
                Map(m => m.Timestamp).Index(1, -1).Name("DateTime");
                Map(m => m.SecurityName).Index(2, -1).Name("Security");
                Map(m => m.Side).Index(3, -1).Name("Buy-Sell");
                Map(m => m.Quantity).Index(4, -1).Name("Quantity");
                Map(m => m.AlgoType).Index(5, -1).Name("AlgoType");
                Map(m => m.Slippage).Index(6, -1).Name("Slippage");
                Map(m => m.SlippageSweep).Index(7, -1).Name("SlippageSweep");
                Map(m => m.ArrivalPrice).Index(8, -1).Name("ArrivalPrice");
                Map(m => m.DestinationPrice).Index(9, -1).Name("DestinationPrice");
                Map(m => m.AvgTotal).Index(10, -1).Name("AvgTotal");
                Map(m => m.SweepToFill).Index(11, -1).Name("SweepToFill");
                Map(m => m.QUAREVIASymbol).Index(12, -1).Name("QUAREVIASymbol");
                Map(m => m.AlgoDiagnosticsString).Index(13, -1).Name("AlgoDiagnostics");
            }
        }
    }
}
