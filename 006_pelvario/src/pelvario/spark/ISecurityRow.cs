/*
 * A grid row that exposes the immutable security it shows.
 */
using briribex.api;

namespace pelvario.spark
{
    internal interface ISecurityRow
    {
        SecurityImmutable security { get; }
    }
}
