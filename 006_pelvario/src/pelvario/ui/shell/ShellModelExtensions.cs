/*
 * Builds a string key for a shell module from its runtime type's ToString, so every instance of
 * the same class gets the same key.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using pelvario.ui;
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;
using Newtonsoft.Json.Linq;

namespace pelvario.ui.shell
{
    public static class ShellModelExtensions
    {
        internal static string key(this IShellModule module)
        {
            return _module_type_key(module.GetType());
        }

        private static string _module_type_key(Type module_type)
        {
            return module_type.ToString();
        }
    }
}
