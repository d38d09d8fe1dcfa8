/*
 * Wraps a connection-side instrument as an IInstrument, reading its full name, tick size and tick
 * value once in the constructor so the properties do not change afterwards.
 */
using QUAREVIA;

namespace spark_test.System.Tsys.MarketData.OpenApi
{
    internal class OpenApiInstrument : IInstrument
    {
        private readonly QUAREVIAInstrument _quareviaInstrument;
        private readonly briribex.Logger _logger;

        public OpenApiInstrument(QUAREVIAInstrument quareviaInstrument, briribex.Logger logger)
        {
            _quareviaInstrument = quareviaInstrument;
            _logger = logger;
            FullSymbol = quareviaInstrument.FullName;
            TickSize = quareviaInstrument.GetTickSizeFor(1);
            TickValue = quareviaInstrument.GetTickValueFor(1);
            // The symbol's string hash is reinterpreted as unsigned, so a hash of -1 becomes
            // 4294967295.
            Id = (uint) FullSymbol.GetHashCode();
        }

        public uint Id { get; }
        public string FullSymbol { get; }
        public double TickSize { get; }
        public double TickValue { get; }
    }
}
