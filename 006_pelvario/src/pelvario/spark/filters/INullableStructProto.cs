/*
 * A nullable struct value with an active flag, and a pair of such values that serve as minimum and
 * maximum bounds.
 */
using System;
namespace pelvario.spark.filters
{
    internal interface INullableStructProto<T> where T : struct
    {
        bool active { get; }
        System.Nullable<T> value { get; set; }
    }

    internal interface IMinMaxState<T> where T : struct
    {
        INullableStructProto<T> minimum { get; }
        INullableStructProto<T> maximum { get; }
    }
}
