/*
 * Event data pairing an optional error object with a text description that defaults to empty.
 */
using System;

namespace spark_test.System.Tsys.MarketData
{
    public class DataErrorHappenedEventArgs : EventArgs
    {
        public object? Error { get; set; }
        public string Description { get; set; } = string.Empty;
    }
}
