/*
 * A small value type for people: a name and an age. It has equality and a total ordering by last
 * name, then first name, then age. Its hash mixes all three fields.
 */
using System;

namespace briribex.tests
{
    struct Person : IEquatable<Person>, IComparable<Person>
    {
        public readonly string first_name;
        public readonly string last_name;
        public readonly int age;

       
        public Person(string first_name, string last_name, int age)
        {
            this.first_name = first_name;
            this.last_name = last_name;
            this.age = age;
        }

        /// <summary>
        /// Each key is consulted only when the previous one ties. string.Compare is
        /// culture-sensitive and places null before any string.
        /// </summary>
        public int CompareTo(Person other)
        {
            // alphabetical
            int res = string.Compare(last_name, other.last_name);
            if (res != 0)
                return res;

            res = string.Compare(first_name, other.first_name);
            if (res != 0)
                return res;

            // younger before older
            res = this.age.CompareTo(other.age);
            if (res != 0)
                return res;
            
            return res; // objects are equal

        }

        public bool Equals(Person other)
        {
            // Name comparison uses ordinal == on the strings.
            return this.first_name == other.first_name && this.last_name == other.last_name && this.age == other.age;
        }

        public override bool Equals(object obj)
        {
            // The `as Person?` cast yields null for null or for any non-Person object, so both
            // give false.
            Person? person = (obj as Person?);
            if (!person.HasValue)
                return false;
            return Equals(person.Value);
        }

        public override int GetHashCode()
        {
            // Takes each field modulo 512 and shifts it to bit 0, 10 or 20 before OR-ing. A null
            // name contributes 0. For example, age 35 adds 35 << 20.
            return 
                (
                (first_name?.GetHashCode() ?? 0) % 512 
                |
                (last_name?.GetHashCode() ?? 0) % 512 << 10
                |
                (age % 512) << 20
                );
        }

        public static bool operator ==(Person a, Person b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Person a, Person b)
        {
            return !a.Equals(b);
        }

    }
}
