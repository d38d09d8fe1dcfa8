using System;

namespace pelvario.utils
{
    /// <summary>
    /// The logical operators as delegates, to combine streams of flags.
    /// </summary>
    static class LogicalDelegates
    {
        public static readonly Func<bool, bool, bool> And = (a, b) => a && b;
        public static readonly Func<bool, bool, bool> Or = (a, b) => a || b;
    }
}
