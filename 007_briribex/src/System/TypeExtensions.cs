/*
 * Reflection helpers on Type: reading the first type argument of an implemented generic interface,
 * testing for an attribute, and classifying nullable and numeric types.
 */
using System;
using System.Reflection;
using System.Linq;

namespace System {
public static class TypeExtensions
{
    /// <summary>
    /// Takes an open generic definition such as typeof(IEnumerable&lt;&gt;). For a type
    /// implementing IEnumerable&lt;int&gt; it returns typeof(int), and it returns null when no
    /// implemented interface matches.
    /// </summary>
    public static Type GetInterfaceGenericArgument(this Type t, Type generic_interface_type)
    {
        foreach(var interf in t.GetInterfaces())
            if (interf.IsGenericType && interf.GetGenericTypeDefinition() == generic_interface_type)
            {
                return interf.GetGenericArguments().First();
            }
        return null;
    }
    
    public static bool HasCustomAttribute<T>(this Type t) where T: Attribute
    {
        return t.GetCustomAttribute<T>() != null;
    }

    public static bool IsNullable(this Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>);
    
    /// Checks if the type is one of the primitive numeric types
    public static bool IsNumeric(this Type t) =>
        t == typeof(double)  ||
        t == typeof(float)   ||
        t == typeof(ushort)  ||
        t == typeof(uint)    ||
        t == typeof(ulong)   ||
        t == typeof(short)   ||
        t == typeof(int)     ||
        t == typeof(long);
}
}
