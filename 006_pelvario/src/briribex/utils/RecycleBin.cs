using System;

namespace briribex.utils
{
    /// <summary>
    /// Holds a stateful resource and ensures previously used resources are destroyed.
    /// </summary>
    internal class RecycleBin<T> where T : class
    {
        private readonly Action<T>  _init;
        private readonly Action<T>  _destroy;
        private          T          _value;

        /// <summary>
        /// don't put _value = _init(new()) here.  instead have the caller create the resource, so we can see on the
        /// first set() that the new value is not null, so we can teardown a NULL instance: you need to have matching
        /// init-destroy!!!
        /// </summary>
        public RecycleBin(Action<T> init, Action<T> destroy)
        {
            _init    = init;
            _destroy = destroy;
        }

        /// <summary>
        /// The disposable returned by init is kept in the closure and disposed by the next destroy.
        /// This works because the setter always destroys the old value before it inits a new one.
        /// </summary>
        public RecycleBin(Func<T, IDisposable> init)
        {
            IDisposable d = null;
            _init         = v => { d = init(v); };
            _destroy      = _ => d.Dispose();
        }

        public T value
        {
            get => _value;
            set
            {
                // Assigning the current instance again does nothing, so it is neither torn down
                // nor re-initialized.
                if(!ReferenceEquals(value, _value))
                {
                    // Null never gets init or destroy. Each non-null value therefore gets exactly
                    // one init and at most one destroy.
                    if(!(_value is null))
                    {
                        _destroy?.Invoke(_value);
                    }

                    _value = value;
                    if(!(_value is null))
                    {
                        _init?.Invoke(_value);
                    }
                }
            }
        }
    }

}
