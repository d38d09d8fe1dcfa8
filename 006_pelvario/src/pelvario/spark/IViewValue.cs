/*
 * Pairs a value with a view object; the generic form retypes the value as T.
 */
namespace pelvario.spark
{
    internal interface IViewValue
    {
        object value { get; }
        object view { get; }
    }

    internal interface IViewValue<T> : IViewValue
    {
        new T value { get; }
    }
}
