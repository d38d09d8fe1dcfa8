/*
 * Wraps a StringBuilder so text can be gathered with collection-initializer syntax such as new
 * StringBuilderEx { "a", "b" }, which C# turns into Add calls and allows only because the class
 * implements IEnumerable. A static join concatenates a sequence behind a prefix that is computed
 * only when the sequence has items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace briribex.utils
{
    internal class StringBuilderEx : IEnumerable
    {
        private readonly StringBuilder _sb;

        public StringBuilderEx()
          : this(new StringBuilder())
        {
        }

        public StringBuilderEx(string value)
          : this(new StringBuilder(value))
        {
        }

        public StringBuilderEx(params string[] values)
          : this(StringBuilderEx._init_builder(values))
        {
        }

        private StringBuilderEx(StringBuilder sb)
        {
            this._sb = sb;
        }

        public static string join(
          Func<string> conditional_prefix,
          IEnumerable<string> args)
        {
            using (IEnumerator<string> enumerator = args.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    // The prefix delegate is called only after a first element is found, and items
                    // are appended with no separator: join(() => "WHERE ", {"a","b"}) gives "WHERE
                    // ab", while an empty sequence gives "" and never calls it.
                    StringBuilder stringBuilder = new StringBuilder(conditional_prefix());
                    do
                    {
                        stringBuilder.Append(enumerator.Current);
                    }
                    while (enumerator.MoveNext());
                    return stringBuilder.ToString();
                }
            }
            return string.Empty;
        }

        public void Add(string arg) => this._sb.Append(arg);

        public void Add(params string[] args)
        {
            foreach (string arg in args)
                this._sb.Append(arg);
        }

        public void Insert(int index, string arg) => this._sb.Insert(index, arg);

        public void Insert(int index, params string[] args)
        {
            // Inserting from last to first at the same index keeps args in their given order:
            // Insert(0, "x", "y") on "z" inserts "y" to make "yz", then "x" to make "xyz".
            for (int index1 = ((IEnumerable<string>)args).Count<string>() - 1; index1 >= 0; --index1)
                this._sb.Insert(index, args[index1]);
        }

        public override string ToString() => this._sb.ToString();

        /// <summary>
        /// Iteration yields no elements; the collected text is read through ToString.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            yield break;
        }

        private static StringBuilder _init_builder(
          string[] values)
        {
            StringBuilder stringBuilder = new StringBuilder();
            string[] strArray = values;
            for (int index = 0; index < strArray.Length; ++index)
            {
                string str = strArray[index];
                stringBuilder.Append(str);
            }
            return stringBuilder;
        }
    }
}
