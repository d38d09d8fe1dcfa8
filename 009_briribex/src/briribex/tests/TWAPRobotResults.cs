/*
 * A TWAP result row holding only the shared result fields plus diagnostics text, with a map that
 * puts them in eight consecutive columns, 0–7.
 */
using System;

namespace briribex.tests
{
    using CsvHelper.Configuration;

    public class TWAPRobotResults : RobotResultsBase
    {
        /// <summary>
        /// Declared here rather than inherited because this type derives from RobotResultsBase, not
        /// RobotFillsResultsBase, and so has no FillsArray.
        /// </summary>
        public string AlgoDiagnosticsString { get; set; }

        /// <summary>
        /// Diagnostics follow QUAREVIASymbol directly at column 7, with no fills column, unlike the
        /// RobotFillsTWAP layout.
        /// </summary>
        public class TWAPRobotResultsMap : ClassMap<TWAPRobotResults>
        {
            public TWAPRobotResultsMap()
            {
                Map(m => m.GUID).Index(0).Name("GUID");
                Map(m => m.Timestamp).Index(1).Name("DateTime");
                Map(m => m.SecurityName).Index(2).Name("Security");
                Map(m => m.Side).Index(3).Name("Buy-Sell");
                Map(m => m.Quantity).Index(4).Name("Quantity");
                Map(m => m.AlgoType).Index(5).Name("AlgoType");
                // Column 6 matches the position BaseResultsMap gives QUAREVIASymbol.
                Map(m => m.QUAREVIASymbol).Index(6).Name("QUAREVIASymbol");
                Map(m => m.AlgoDiagnosticsString).Index(7).Name("AlgoDiagnostics");
            }
        }
    }
}
