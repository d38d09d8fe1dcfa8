using System;

namespace pelvario.ui
{
    /// <summary>
    /// Lets owners release attached resources by raising RequestDispose from Dispose.
    /// </summary>
    public class ObjectDisposer : IObjectDisposer
    {
        public event Action RequestDispose;

        public void Dispose()
        {
            // With no subscribers, Dispose does nothing.
            if (RequestDispose != null) RequestDispose();
        }
    }
}
