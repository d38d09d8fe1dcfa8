using System;

namespace briribex.tests
{
	using CsvHelper.Configuration;

    /// <summary>
    /// Fields shared by every result record; each map lists them at indexes 0 to 5 in the same
    /// order, so that part of the layout is shared across the files.
    /// </summary>
    public class RobotResultsBase
    {
        public DateTime? Timestamp { get; set; }

        /// <summary>
        /// Security Name
        /// </summary>
        public string SecurityName { get; set; }

        public string Side { get; set; }

        /// <summary>
        /// AlgoQty
        /// </summary>
        public long? Quantity { get; set; }

        public string AlgoType { get; set; }

        public string QUAREVIASymbol { get; set; }
		
        public string GUID { get; set; }

		/// <summary>
		/// With only these seven columns, the base map reads the shared fields of any result file
		/// whose column 6 is QUAREVIASymbol.
		/// </summary>
		public class BaseResultsMap : ClassMap<RobotResultsBase>
		{
			public BaseResultsMap()
			{
				Map(m => m.GUID).Index(0).Name("GUID");
                Map(m => m.Timestamp).Index(1).Name("DateTime");
                Map(m => m.SecurityName).Index(2).Name("Security");
                Map(m => m.Side).Index(3).Name("Buy-Sell");
                Map(m => m.Quantity).Index(4).Name("Quantity");
                Map(m => m.AlgoType).Index(5).Name("AlgoType");
                Map(m => m.QUAREVIASymbol).Index(6).Name("QUAREVIASymbol");
            }
		}

        /// <summary>
        /// GUID and QUAREVIASymbol are not part of this text.
        /// </summary>
        public override string ToString()
        {
            return $"DateTime: {Timestamp} Security: {SecurityName} Side: {Side} Qty: {Quantity} Algo: {AlgoType}";
        }
	}
}
