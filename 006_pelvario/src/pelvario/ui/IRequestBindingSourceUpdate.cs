/*
 * Raises RequestUpdate to ask for a binding source update.
 */
using System;

namespace pelvario.ui
{
    internal interface IRequestBindingSourceUpdate
    {
        event Action RequestUpdate;
    }
}
