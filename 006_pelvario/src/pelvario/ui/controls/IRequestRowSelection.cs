using System;
using System.Collections;

namespace pelvario.ui.controls
{
    internal interface IRequestRowSelection
    {
        /// <summary>
        /// Asks the view to add the given items to its selection (include_children true) or to
        /// take them out of it (false); the rest of the selection stays.
        /// </summary>
        event Action<(IEnumerable items, bool include_children)> request_selection;
    }
}
