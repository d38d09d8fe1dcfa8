/*
 * Event data for a data connection status change, defaulting to the connection-down status.
 */
using System;
using QUAREVIA;

namespace spark_test.System.Tsys.MarketData
{
    public class DataConnectionStatusChangedEventArgs : EventArgs
    {
        public eConnectionStatus Status { get; set; } = eConnectionStatus.csConnectionDown;
    }
}
