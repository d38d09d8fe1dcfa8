using System;

namespace spark_test.System.Tsys.Common
{
    public static class StringExt
    {
        /// <summary>
        /// Преобразование строки в таблицу enum-типа.
        /// </summary>
        /// <param name="value">Имя enum-типа</param>
        /// <typeparam name="T"></typeparam>
        /// <returns>Enum-тип</returns>
        public static T ToEnum<T>(this string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// Преобразование первого символа строки в заглавный.
        /// </summary>
        /// <param name="input">Строка</param>
        /// <returns>Строка с заглавным первым символом</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static string FirstCharToUpper(this string input)
        {
            switch (input)
            {
                case null: throw new ArgumentNullException(nameof(input));
                case "": throw new ArgumentException($"{nameof(input)} cannot be empty", nameof(input));
                default: return input[0].ToString().ToUpper() + input.Substring(1);
            }
        }
    }
}
