using CommandLine;

namespace briribex.history
{
    /// <summary>
    /// Options of the sparkcmd "history" verb (HistoricalDataCommand). One mode runs per call:
    /// --algo_type sniper; a replay (--replaystart, --replayend, --replaysymbol); --s3key; --parsefile; --server.
    /// </summary>
    [Verb("history", HelpText = "Historical data: replay, export, parse and serve recorded market data")]
    public class HistoricalDataOptions
    {
        [Option('!', "server", Required = false, Default = false, HelpText = "Run HistoricalData Server")]
        public bool server { get; set; }

        [Option("replaystart", HelpText = "Replay from this time (UTC)")]
        public string replaystart { get; set; }

        [Option("replayend", HelpText = "Replay up to this time (UTC)")]
        public string replayend { get; set; }

        [Option("replaysymbol", HelpText = "Symbol to replay, e.g. ES")]
        public string replaysymbol { get; set; }

        [Option("replaysecuritytype", HelpText = "Security type to replay (default Future)")]
        public string replaysecuritytype { get; set; }

        [Option("replayskip", HelpText = "Start reading the recordings at this day (UTC)")]
        public string replayskip { get; set; }

        [Option("skip_preanalysis", Default = false, HelpText = "Analyze the data before replaystart too")]
        public bool skip_preanalysis { get; set; }

        [Option("algo_type", Default = "", HelpText = "Analyzer class run over the replay (briribex.history.X), or sniper; none: the book analyzer")]
        public string algo_type { get; set; }

        [Option("algo_security", HelpText = "Security the analyzer looks at")]
        public string algo_security { get; set; }

        [Option("algo_params", HelpText = "Parameter file of the sniper analysis")]
        public string algo_params { get; set; }

        [Option("post_process_file_type", HelpText = "Write the replayed events of this MDEntryType (e.g. Trade) to files")]
        public string post_process_file_type { get; set; }

        [Option("upload_to_aws", Default = false, HelpText = "Upload the written files to the data bucket")]
        public bool upload_to_aws { get; set; }

        [Option("post_process_db", HelpText = "Write the replay into this MongoDB database")]
        public string post_process_db { get; set; }

        [Option("post_process_db_host", Default = "127.0.0.1", HelpText = "Database host")]
        public string post_process_db_host { get; set; }

        [Option("post_process_db_port", Default = "27017", HelpText = "Database port")]
        public string post_process_db_port { get; set; }

        [Option("post_process_db_user", HelpText = "Database user")]
        public string post_process_db_user { get; set; }

        [Option("post_process_db_pass", HelpText = "Database password")]
        public string post_process_db_pass { get; set; }

        [Option("s3key", HelpText = "Print the MBO messages of this data bucket key")]
        public string s3key { get; set; }

        [Option("parsefile", HelpText = "Print the MBO messages of this FIX file")]
        public string parsefile { get; set; }

        public override string ToString()
            => Stringizer.to_string(this);
    }
}
