/*
 * Counts prediction outcomes: correct and wrong up calls, correct and wrong down calls, and cases
 * with no action, with every counter set to zero by the constructor.
 */
namespace briribex.history
{
    public class PredictionStat
    {
        public int true_up { get; set; }
        public int false_up { get; set; }
        public int true_down { get; set; }
        public int false_down { get; set; }
        public int do_nothing { get; set; }

        public PredictionStat()
        {
            true_up = 0;
            false_up = 0;
            true_down = 0;
            false_down = 0;
            do_nothing = 0;
        }
    }
}
