using System.Collections.Generic;

namespace pelvario.ui
{
    using briribex.shell;

    /// <summary>
    /// The data form of IPredicateAnimations. TPredicateData stands in place of the live
    /// IPredicate, and the three lists match.
    /// </summary>
    internal interface IPredicateAnimationsData<T, TPredicateData>
    {
        TPredicateData predicate_data { get; }

        IReadOnlyList<CellAnimation> cell_animations { get; }
        IReadOnlyList<RowAnimation> row_animations { get; }
        IReadOnlyList<SoundNotification> sound_notifications { get; }
    }

    internal interface IPredicateAnimations<T>
    {
        IPredicate<T> predicate { get; }

        IReadOnlyList<CellAnimation> cell_animations { get; }
        IReadOnlyList<RowAnimation> row_animations { get; }
        IReadOnlyList<SoundNotification> sound_notifications { get; }
    }
}
