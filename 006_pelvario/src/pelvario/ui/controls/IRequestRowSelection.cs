using System;
using System.Collections;

namespace pelvario.ui.controls
{
    internal interface IRequestRowSelection
    {
        /// <summary>
        /// include_children asks to select the children of the given items as well.
        /// </summary>
        event Action<(IEnumerable items, bool include_children)> request_selection;
    }
}
