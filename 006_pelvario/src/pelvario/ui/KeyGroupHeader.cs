using System;
using System.ComponentModel;
using System.Windows.Data;

namespace pelvario.ui
{
    /// <summary>
    /// A Group Header, for use in the `Group` property of a CollectionView, where each unique group is
    /// identified by a `key`, but the display text for the header is given by `header`
    /// </summary>
    internal struct KeyGroupHeader<T,TGroup>
        :
        IEquatable<KeyGroupHeader<T,TGroup>>
        where T : struct
        where TGroup : struct
    {
        // ctor
        public KeyGroupHeader( T key, string header, TGroup group )
        {
            this.key     = key;
            // A null header shows the key's text instead.
            this.header  = header ?? key.ToString();
            this.group   = group;
        }
        
        /// <summary>
        /// The key of any elements in a bound collection inside the associated GroupDescription
        /// </summary>
        public T        key     { get; }
        /// <summary>
        /// The Text of the Group Header.
        /// </summary>
        public string   header  { get; }

        public TGroup   group   { get; }

        // IEquatable<KeyGroupHeader> implementation
        public bool Equals( KeyGroupHeader<T,TGroup> other )
            => key.Equals( other.key );

        /// <summary>
        /// Equality and hashing use the key alone, so entries with the same key but a different
        /// header or group land in one group.
        /// </summary>
        public override bool Equals( object obj )
            => obj is KeyGroupHeader<T,TGroup> kgh && Equals( kgh );

        public override int GetHashCode() => key.GetHashCode();

        public override string ToString() => header;
    }
}
