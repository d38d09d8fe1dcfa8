/*
 * Lets an object ask to be closed through CloseRequested and be told of the close through OnClose.
 */
using System;

namespace pelvario.ui
{
    public interface ICloseable
    {
        event EventHandler CloseRequested;

        void OnClose();
    }
}
