using System.Collections.Generic;
using System.Collections.Immutable;

namespace briribex.shell.pnl
{
    /// <summary>
    /// Keeps the latest row and works out each column's appearance from the default looks plus the
    /// looks the triggers return for that row.
    /// </summary>
    internal class PNLCellEmbeddedAnimationModel<TRow>
    {
        public PNLCellEmbeddedAnimationModel(
            ImmutableDictionary<PNLView.Columns, PNLCellAppearance> defaults, 
            IReadOnlyList<IPNLAnimationTrigger<TRow>> triggers)
        {
            _defaults = defaults;
            _triggers = triggers;
        }
        private TRow _row;
        private IReadOnlyList<IPNLAnimationTrigger<TRow>> _triggers;
        private ImmutableDictionary<PNLView.Columns, PNLCellAppearance> _defaults;
        public IReadOnlyDictionary<PNLView.Columns, PNLCellAppearance> cell_appearances { get; private set; }

        public void on_settings(ImmutableDictionary<PNLView.Columns, PNLCellAppearance> defaults, IReadOnlyList<IPNLAnimationTrigger<TRow>> triggers)
        {
            _defaults = defaults;
            _triggers = triggers;
            // Replays the cached row so the appearances follow the new defaults and triggers
            // without waiting for new data. Before the first on_row this replays default(TRow).
            on_row(_row); // ensure we're grouped with the settings change
        }

        public void on_row(TRow data)
        {
            _row = data; // cache so we have this if we need
            // Starts from a copy of the defaults on every row, so what triggers set for the
            // previous row never carries over.
            var new_cell_appearance = _defaults.ToBuilder();
            foreach(var trigger in _triggers)
            {
                var appearances = trigger.trigger(data);
                foreach (var appearance in appearances)
                {
                    PNLCellAppearance default_as_of;
                    // The builder starts as a copy of the defaults and only gains keys, so a
                    // column missing here is missing from the defaults too, and the indexer throws
                    // KeyNotFoundException. Every column a trigger returns needs a default.
                    if (!new_cell_appearance.TryGetValue(appearance.Key, out default_as_of))
                        default_as_of = _defaults[appearance.Key];
                    // `...such that any non-null properties on the `source` animation override corresponding properties on the `this` animation.`
                    default_as_of = appearance.Value.merge(default_as_of); // merge the appearance with the base
                    // Storing the merge lets a later trigger merge onto an earlier one, so where
                    // two triggers set the same property the later one in the list wins.
                    new_cell_appearance[appearance.Key] = default_as_of; // and set it
                }
            }
            cell_appearances = new_cell_appearance.ToImmutable(); // save it
        }
    }
}
