/*
 * Ready-made comparers that each order Person by a single field, for sorting when the full
 * CompareTo chain is not wanted.
 */
using System;
using System.Collections.Generic;

namespace briribex.tests
{
    static class PersonComparers
    {
        /// <summary>
        /// People with equal first names compare equal here, regardless of the other fields.
        /// </summary>
        public static readonly IComparer<Person> first_name = Comparer<Person>.Create((Person a, Person b) => string.Compare(a.first_name, b.first_name));

        public static readonly IComparer<Person> last_name = Comparer<Person>.Create((Person a, Person b) => string.Compare(a.last_name, b.last_name));

        public static readonly IComparer<Person> age = Comparer<Person>.Create((Person a, Person b) => a.age.CompareTo(b.age));
    }
}
