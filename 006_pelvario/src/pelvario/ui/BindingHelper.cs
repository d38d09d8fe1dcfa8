/*
 * Builds one MultiBinding that runs the given converter over the given bindings, added in argument
 * order; with no bindings it stays empty.
 */
using System;
using System.Windows.Data;

namespace pelvario.ui
{
    static class BindingHelper
    {          
        public static MultiBinding create_multi(IMultiValueConverter converter, params Binding[] bindings)
        {
            var multi_binding = new MultiBinding() { Converter = converter };
            for (int i = 0; i < bindings.Length; i++)
                multi_binding.Bindings.Add(bindings[i]);

            return multi_binding;
        }
    }
}
