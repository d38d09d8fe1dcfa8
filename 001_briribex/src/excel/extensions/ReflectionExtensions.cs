/*
 * Reflection helpers that let callers treat fields and properties alike. The lookups return
 * MemberInfo objects covering both kinds, and set_value, get_value and member_type then dispatch
 * on whether each one is a FieldInfo or a PropertyInfo. Every lookup except
 * get_static_field_or_property scans instance members, public and non-public. Members of any other
 * kind are silently ignored: setting does nothing, and reading or asking for the type yields null.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

namespace briribex.excel.extensions
{
    public static class ReflectionExtensions
    {
        public static void set_value(this MemberInfo info, object target, object value)
        {
            if (info is FieldInfo fi)
                fi.SetValue(target, value);
            else if (info is PropertyInfo prop)
                prop.SetValue(target, value);
        }

        public static object get_value(this MemberInfo info, object target)
        {
            if (info is FieldInfo fi)
                return fi.GetValue(target);
            else if (info is PropertyInfo prop)
                return prop.GetValue(target);
            else
                return null;
        }

        /// <summary>
        /// Private members declared on base types are not returned, because GetMembers with these
        /// flags only includes inherited public and protected members.
        /// </summary>
        public static MemberInfo[] get_fields_or_properties(this Type t)
        {
            return t.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.MemberType == MemberTypes.Field || m.MemberType == MemberTypes.Property)
                .ToArray();
        }

        public static MemberInfo[] get_fields(this Type t)
        {
            return t.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.MemberType == MemberTypes.Field)
                .ToArray();
        }

        public static MemberInfo[] get_properties(this Type t)
        {
            return t.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.MemberType == MemberTypes.Property)
                .ToArray();
        }

        /// <summary>
        /// The name must match exactly, including case; when several members share it, the first
        /// one GetMembers returns wins, and null means no match.
        /// </summary>
        public static MemberInfo get_field_or_property(this Type t, string name)
        {
            var members = t.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.MemberType == MemberTypes.Field || m.MemberType == MemberTypes.Property)
                .Where(m => m.Name == name)
                .ToArray();

            return (members != null && members.Length > 0) ? members[0] : null;
        }

        /// <summary>
        /// Same search as get_field_or_property but over static members, so the target passed to
        /// get_value for the result can be null.
        /// </summary>
        public static MemberInfo get_static_field_or_property(this Type t, string name)
        {
            var members = t.GetMembers(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.MemberType == MemberTypes.Field || m.MemberType == MemberTypes.Property)
                .Where(m => m.Name == name)
                .ToArray();

            return (members != null && members.Length > 0) ? members[0] : null;
        }

        /// <summary>
        /// Filters fields and properties with a caller predicate and returns an empty array, never
        /// null, when nothing passes.
        /// </summary>
        public static MemberInfo[] search_field_or_property(this Type t, Func<MemberInfo, bool> criteria)
        {
            var members = t.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.MemberType == MemberTypes.Field || m.MemberType == MemberTypes.Property)
                .Where(criteria)
                .ToArray();

            return (members != null && members.Length > 0) ? members : new MemberInfo[] { };
        }

        public static Type member_type(this MemberInfo info)
        {
            if (info is FieldInfo fi)
                return fi.FieldType;
            else if (info is PropertyInfo pi)
                return pi.PropertyType;
            else
                return null;
        }

        /// <summary>
        /// Covers instance methods only, public and non-public; like search_field_or_property, it
        /// returns an empty array instead of null.
        /// </summary>
        public static MethodInfo[] find_method(this Type t, Func<MethodInfo, bool> criteria)
        {
            var methods = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                            .Where(criteria)
                            .ToArray();

            return (methods != null && methods.Length > 0) ? methods : new MethodInfo[] { };
        }
    }
}
