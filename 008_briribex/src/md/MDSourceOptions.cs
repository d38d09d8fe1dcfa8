/*
 * Combinable bit flags for setting up a market-data source.
 */
using System;

namespace briribex.md {
    [Flags]
    public enum MDSourceOptions {
        DeferInit = 1,
        NoRelay = 2,
    }
}
