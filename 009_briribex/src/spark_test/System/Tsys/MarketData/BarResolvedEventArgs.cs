/*
 * Bar event data that also carries an optional error object from the data API.
 */
using QUAREVIA;

namespace spark_test.System.Tsys.MarketData
{
    public class BarResolvedEventArgs : BarsEventArgs
    {
        public QUAREVIAError? Error { get; set; }
    }
}
