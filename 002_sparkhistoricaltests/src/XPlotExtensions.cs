using XPlot.Plotly;

namespace spark_historical_tests
{
    /// <summary>Trace helpers the tests chart with (XPlot.Plotly 4 sets the name as a property).</summary>
    static class XPlotExtensions
    {
        public static Scattergl WithName(this Scattergl trace, string name)
        {
            trace.name = name;
            return trace;
        }
    }
}
