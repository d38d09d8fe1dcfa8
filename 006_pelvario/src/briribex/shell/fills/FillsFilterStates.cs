/*
 * Holds the saved filter settings for a fills grid. Each property is one column's filter. It
 * carries the grid column ID it restores to and a protobuf field number used when the state is
 * serialized.
 */
using briribex.api.orderman;
using pelvario.spark;
using pelvario.spark.filters;
using pelvario.ui;
using pelvario.ui.controls;
using ProtoBuf;

namespace briribex.shell.fills
{
    /// <summary>
    /// Protobuf matches members by field number, not by declaration order. So root_algo_type (16)
    /// and fill_status (17) can sit among lower numbers. Changing or reusing a number breaks
    /// reading state that was already serialized.
    /// </summary>
    [ProtoContract]
    class FillsFilterStates
    {
        [ProtoMember(1), DIYGridColumnID("FillTime")] public TimeFilterTuple fill_time { get; set; }
        [ProtoMember(2), DIYGridColumnID("TimeInForce")] public briribex.api.orderman.TimeInForce[] time_in_force { get; set; }
        [ProtoMember(3), DIYGridColumnID("OrderType")] public string[] order_type { get; set; }
        /// <summary>
        /// Field 16 is placed here for column grouping only; its wire number stays 16 wherever the
        /// property is declared.
        /// </summary>
        [ProtoMember(16), DIYGridColumnID("RootAlgoType")] public AlgoID[] root_algo_type { get; set; }
        [ProtoMember(4), DIYGridColumnID("Account")] public string[] account { get; set; }
        [ProtoMember(5), DIYGridColumnID("User")] public string[] user { get; set; }
        [ProtoMember(6), DIYGridColumnID("Exchange")] public briribex.api.Venue[] exchange { get; set; }
        [ProtoMember(7), DIYGridColumnID("Security")] public SecurityCriteria security { get; set; }
        [ProtoMember(8), DIYGridColumnID("Side")] public briribex.api.Side[] side { get; set; }
        [ProtoMember(9), DIYGridColumnID("Price")] public DoubleMinMaxState price { get; set; }
        [ProtoMember(10), DIYGridColumnID("Size")] public DoubleMinMaxState size { get; set; }
        /// <summary>
        /// The three key filters hold a single string each, while the other categorical columns
        /// hold arrays of allowed values.
        /// </summary>
        [ProtoMember(11), DIYGridColumnID("FillKey")] public string fill_key { get; set; }
        [ProtoMember(12), DIYGridColumnID("OrderKey")] public string order_key { get; set; }
        [ProtoMember(13), DIYGridColumnID("SecurityKey")] public string security_key { get; set; }
        [ProtoMember(14), DIYGridColumnID("FillKind")] public Fill.Types.FillKind[] fill_kind { get; set; }
        [ProtoMember(15), DIYGridColumnID("Symbol")] public string[] symbol { get; set; }
        [ProtoMember(17), DIYGridColumnID("FillStatus")] public Fill.Types.FillStatus[] fill_status { get; set; }
    }
}
