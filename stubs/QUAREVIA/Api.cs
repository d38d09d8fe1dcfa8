// Stand-in for the QUAREVIA desktop COM API (its interop types): the members the Tsys group calls.
// Interfaces only, as in an interop assembly: the objects come from the COM server (ApiFactory creates
// it from its CLSID), which exists only on Windows with the vendor's desktop software installed.
using System.Collections;

namespace QUAREVIA
{
    public interface CQGCEL
    {
        bool IsStarted { get; }
        void RemoveExpression(QUAREVIAExpression expression);
        void NewInstrument(string symbol);
    }

    public interface QUAREVIAExpression
    {
        string Id { get; }
        int Count { get; }
        global::System.DateTime StartTimestamp { get; }
        global::System.DateTime EndTimestamp { get; }
        IEnumerable OutputHeaders { get; }
        QUAREVIAExpressionOutputs this[int index] { get; }
    }

    /// <summary>The output values of one bar, in the order of the request's sub-expressions.</summary>
    public interface QUAREVIAExpressionOutputs : IEnumerable { }

    public interface QUAREVIAError
    {
        string Description { get; }
    }

    public interface QUAREVIAInstrument
    {
        string FullName { get; }
        double GetTickSizeFor(double price);
        double GetTickValueFor(double price);
    }

    public interface QUAREVIAOrder { }
    public interface QUAREVIAOrderProperties { }
    public interface QUAREVIAFill { }

    /// <summary>Session flags; CelWrapper's SessionsFilter = 31 is all five.</summary>
    [global::System.Flags]
    public enum eSessionDataSessionsType
    {
        sdtAmericanSession = 1,
        sdtCMEGlobexReplacementSession = 2,
        sdtAsianSession = 4,
        sdtAustralianSession = 8,
        sdtEuropeanSession = 16,
    }
}
