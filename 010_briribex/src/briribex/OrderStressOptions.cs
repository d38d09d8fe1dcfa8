/*
 * Holds the orderstress verb's command-line settings, filled in by the CommandLine parser: delay
 * between submissions, orders per side, and order size.
 */
using CommandLine;

namespace briribex
{
    [Verb("orderstress", HelpText = "Create a bunch of orders")]
    public class OrderStressOptions
    {
        /// <summary>
        /// Milliseconds; 100 unless -s or --sleep is given.
        /// </summary>
        [Option('s', "sleep", Default = 100, HelpText = "Sleep ms between order submission")]
        public int sleep { get; set; }

        [Option('d', "depth", Default = 10u, HelpText = "How many orders per side")]
        public uint depth { get; set; }

        [Option('q', "quanityt", Default = 1u, HelpText = "Order quantity")]
        public long quantity { get; set; }
    }
}
