/*
 * Pairs a predicate over T with the cell animations, row animations and sound notifications tied
 * to it, each held as a read-only list.
 */
using System.Collections.Generic;

namespace pelvario.ui
{
    using briribex.shell;

    // IPredicateAnimationsData is declared in __PredicateAnimations.cs.

    internal interface IPredicateAnimations<T>
    {
        IPredicate<T> predicate { get; }

        IReadOnlyList<CellAnimation> cell_animations { get; }
        IReadOnlyList<RowAnimation> row_animations { get; }
        IReadOnlyList<SoundNotification> sound_notifications { get; }
    }
}
