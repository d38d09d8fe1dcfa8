/*
 * Gives shell windows thread IDs: a single-threaded shell gets a provider that always returns
 * null, and a multi-threaded shell gets a counter that cycles through as many IDs as there are
 * processors.
 */
using System;

namespace briribex.shell
{
    static class ShellWindowThreadIDFactory
    {
        public static IShellWindowThreadIDProvider create(string name, bool is_multi_threaded)
        {
            if (!is_multi_threaded)
            {
                return new StaticImpl(null);
            }
            else
            {
                return new DynamicImpl(name);
            }
        }

        private class StaticImpl : IShellWindowThreadIDProvider
        {
            readonly string _id;

            public StaticImpl(string id)
            {
                _id = id;
            }

            public string next_id()
            {
                return _id;
            }
        }

        private class DynamicImpl : IShellWindowThreadIDProvider
        {
            public readonly string prefix;

            int _version;

            public DynamicImpl(string prefix)
            {
                this.prefix = prefix;
            }

            public string next_id()
            {
                // Interlocked.Increment stops concurrent callers from reading the same counter
                // value. The remainder is zero-padded to two digits, so with name "w" and 4
                // processors the calls return w01, w02, w03, w00, w01 and so on.
                return $"{prefix}{(System.Threading.Interlocked.Increment(ref _version) % Environment.ProcessorCount):00}";
            }
        }
    }
}
