/*
 * A disposable that can also ask its owner to dispose it by raising RequestDispose.
 */
using System;

namespace pelvario.ui
{
    public interface IObjectDisposer : IDisposable
    {
        event Action RequestDispose;
    }
}
