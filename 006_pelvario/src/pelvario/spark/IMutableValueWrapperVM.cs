/*
 * A settable value of type T whose holder raises property change notifications for binding.
 */
using System.ComponentModel;

namespace pelvario.spark
{
    internal interface IMutableValueWrapperVM<T> : INotifyPropertyChanged
    {
        T value { get; set; }
    }
}
