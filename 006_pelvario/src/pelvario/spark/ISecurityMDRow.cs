/*
 * A security row that also carries market data for that security in md.
 */
using briribex.api;

namespace pelvario.spark
{
    internal interface ISecurityMDRow: ISecurityRow
    {
        SecurityMD md { get; }
    }
}
