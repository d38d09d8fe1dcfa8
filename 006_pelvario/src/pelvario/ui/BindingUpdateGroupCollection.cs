using System.Collections.Generic;

namespace pelvario.ui
{
    /// <summary>
    /// A non-generic name for a list of BindingUpdateGroup.
    /// </summary>
    class BindingUpdateGroupCollection : List<BindingUpdateGroup>
    { }
}
