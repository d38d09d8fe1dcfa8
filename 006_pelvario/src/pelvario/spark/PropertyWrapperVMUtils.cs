using System;

namespace pelvario.spark
{
    internal static partial class PropertyWrapperVMUtils
    {
        /// <summary>
        /// A new value with the editor's state assigned to it.
        /// </summary>
        public static T create_assigned<T>(this IPropertyWrapperVM<T> vm) where T : new() => create_assigned(vm, () => new T());

        public static T create_assigned<T>(IPropertyWrapperVM<T> vm, Func<T> factory)
        {
            var value = factory();
            vm.assign_to(value);
            return value;
        }
    }
}
