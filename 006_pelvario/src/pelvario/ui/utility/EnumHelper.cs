using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace pelvario.ui.utility
{
    internal static class EnumHelper
    {
        /// <summary>
        /// Every value of TEnum in declaration order.
        /// </summary>
        public static IReadOnlyList<TEnum> get_values<TEnum>() where TEnum : struct => (TEnum[])Enum.GetValues(typeof(TEnum));

        public static Array get_values(Type enum_type) => Enum.GetValues(enum_type);

        public static IEnumerable<TEnum> get_values_except<TEnum>(params TEnum[] except) where TEnum : struct =>
            get_values<TEnum>().Except(except);

        /// <summary>
        /// Parses a member name (case-sensitive); throws when name is no member.
        /// </summary>
        public static TEnum parse<TEnum>(string name) where TEnum : struct => (TEnum)Enum.Parse(typeof(TEnum), name);

        /// <summary>
        /// The TAttribute on the enum member of value, or null.
        /// </summary>
        public static TAttribute get_attribute<TEnum, TAttribute>(this TEnum value) where TEnum : struct where TAttribute : Attribute =>
            typeof(TEnum).GetField(value.ToString())?.GetCustomAttribute<TAttribute>();
    }
}
