using System.Collections.Generic;

namespace pelvario.ui
{
    /// <summary>
    /// A non-generic name for a list of BindingUpdateGroup.
    /// </summary>
    class BindingUpdateGroupCollection : List<BindingUpdateGroup>
    { }

    /// <summary>
    /// One group of bindings of an element (InlineHelpers' BindingUpdateGroups).
    /// </summary>
    class BindingUpdateGroup
    { }
}
