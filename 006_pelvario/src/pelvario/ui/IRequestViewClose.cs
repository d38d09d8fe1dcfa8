/*
 * A view model raises RequestClose to ask its view to close.
 */
using System;

namespace pelvario.ui
{
    internal interface IRequestViewClose
    {
        event EventHandler RequestClose;
    }
}
