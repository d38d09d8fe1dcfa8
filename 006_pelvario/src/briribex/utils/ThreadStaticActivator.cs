/*
 * Gives each thread its own lazily created instance of T.
 */
using System;

namespace briribex.utils
{
    /// <summary>
    /// used to create a ThreadStatic instance of T
    /// </summary>
    internal static class ThreadStaticActivator<T> where T : class, new()
    {

        [ThreadStatic] private static T _instance;

        public static T instance
        {
            get
            {
                // Created on demand because a ThreadStatic field initializer would run only on the
                // first thread, leaving other threads with null.
                var tmp = _instance;
                if(tmp is null)
                {
                    tmp = new T();
                    _instance = tmp;
                }
                return tmp;
            }
        }
    }

}
