/*
 * Serializable description of how a market size is shown, made of two ordered lists of formatting
 * elements, one used normally and one used when an implied size is present. Each element is either
 * a value token (merged, direct, implied) or a constant string. Nested presets build the fixed
 * layouts offered in the UI, and MDDisplayHelper compiles a list into a renderer. Both types
 * compare by content, with element arrays compared as sequences, so two separately built displays
 * with the same tokens are equal and hash alike.
 */
using System;
using ProtoBuf;

namespace pelvario.ui.spark
{
    [ProtoContract]
    class MarketSizeDisplay : IEquatable<MarketSizeDisplay>
    {
        /// <summary>
        /// Values are implicit 0 to 3 and are serialized through the element's field 1, so
        /// reordering or inserting members changes what stored settings decode to.
        /// </summary>
        public enum SizeFormattingElementType { Merged, Direct, Implied, Const }
        [ProtoContract]
        public struct SizeFormattingElement : IEquatable<SizeFormattingElement>
        {
            [ProtoMember(1)]
            public readonly SizeFormattingElementType type;
            [ProtoMember(2)]
            public readonly string data;
            /// <summary>
            /// Private, so in this code elements come only from the preset properties below or from
            /// deserialization.
            /// </summary>
            SizeFormattingElement(SizeFormattingElementType type, string data = null)
            {
                this.type = type;
                this.data = data;
            }
            /// <summary>
            /// Uses ordinal string equality for data, under which two nulls are equal.
            /// </summary>
            public bool Equals(SizeFormattingElement other) => other.type == type && string.Equals(data, other.data);
            public override bool Equals(object obj)
            {
                if (obj is SizeFormattingElement temp) {
                    return Equals(temp);
                }
                else {
                    return false;
                }
            }
            public override int GetHashCode() => briribex.utils.EqualityComparer.aggregate_hash(type.GetHashCode(), briribex.utils.EqualityComparer.safe_get_hash_code(data));
            /// <summary>
            /// Gives the label used in option lists: value tokens show their enum name and Const
            /// shows its text, so direct_implied reads "Direct (Implied)".
            /// </summary>
            public override string ToString() => (type != SizeFormattingElementType.Const) ? type.ToString() : (data ?? string.Empty);

            public static bool operator ==(SizeFormattingElement a, SizeFormattingElement b) => a.Equals(b);
            public static bool operator !=(SizeFormattingElement a, SizeFormattingElement b) => !a.Equals(b);

            /// <summary>
            /// Each preset getter returns a new array per call, so a caller that changes an array's
            /// contents cannot affect other users of the preset.
            /// </summary>
            public static SizeFormattingElement[] direct { get { return new[] { new SizeFormattingElement(SizeFormattingElementType.Direct), }; } }
            public static SizeFormattingElement[] implied { get { return new[] { new SizeFormattingElement(SizeFormattingElementType.Implied), }; } }
            public static SizeFormattingElement[] direct_implied
            {
                get
                {
                    return new[] {
                        new SizeFormattingElement(SizeFormattingElementType.Direct),
                        new SizeFormattingElement(SizeFormattingElementType.Const, " ("),
                        new SizeFormattingElement(SizeFormattingElementType.Implied),
                        new SizeFormattingElement(SizeFormattingElementType.Const, ")"),
                    };
                }
            }
            public static SizeFormattingElement[] merged { get { return new[] { new SizeFormattingElement(SizeFormattingElementType.Merged), }; } }
            public static SizeFormattingElement[] merged_asterisk { get { return new[] { new SizeFormattingElement(SizeFormattingElementType.Merged), new SizeFormattingElement(SizeFormattingElementType.Const, "*"), }; } }
            public static SizeFormattingElement[] merged_implied
            {
                get
                {
                    return new[] {
                new SizeFormattingElement(SizeFormattingElementType.Merged),
                        new SizeFormattingElement(SizeFormattingElementType.Const, " ("),
                        new SizeFormattingElement(SizeFormattingElementType.Implied),
                        new SizeFormattingElement(SizeFormattingElementType.Const, ")"),
                    };
                }
            }
            public static SizeFormattingElement[] merged_direct
            {
                get
                {
                    return new[] {
                new SizeFormattingElement(SizeFormattingElementType.Merged),
                        new SizeFormattingElement(SizeFormattingElementType.Const, " ("),
                        new SizeFormattingElement(SizeFormattingElementType.Direct),
                        new SizeFormattingElement(SizeFormattingElementType.Const, ")"),
                    };
                }
            }
            public static SizeFormattingElement[] merged_direct_implied
            {
                get
                {
                    // Renders merged, then direct and implied in parentheses, e.g. 100 (75:25).
                    return new[] {
                        new SizeFormattingElement(SizeFormattingElementType.Merged),
                        new SizeFormattingElement(SizeFormattingElementType.Const, " ("),
                        new SizeFormattingElement(SizeFormattingElementType.Direct),
                        new SizeFormattingElement(SizeFormattingElementType.Const, ":"),
                        new SizeFormattingElement(SizeFormattingElementType.Implied),
                        new SizeFormattingElement(SizeFormattingElementType.Const, ")"),
                    };
                }
            }
        }

        /// <summary>
        /// Tokens used when the implied size is zero or less; null renders as an empty string.
        /// </summary>
        [ProtoMember(1)]
        public readonly SizeFormattingElement[] normal;
        [ProtoMember(2)]
        public readonly SizeFormattingElement[] implied_present;

        /// <summary>
        /// Leaves both lists null.
        /// </summary>
        public MarketSizeDisplay()
        { }
        public MarketSizeDisplay(SizeFormattingElement[] normal, SizeFormattingElement[] implied_present)
        {
            this.normal = normal;
            this.implied_present = implied_present;
        }
        /// <summary>
        /// Shows the merged size alone, with an asterisk appended when part of it is implied.
        /// </summary>
        public static MarketSizeDisplay get_default() => new MarketSizeDisplay(SizeFormattingElement.merged, SizeFormattingElement.merged_asterisk);
        /// <summary>
        /// Null arguments keep the current lists, so this cannot clear a list back to null.
        /// </summary>
        public MarketSizeDisplay with(SizeFormattingElement[] normal = null, SizeFormattingElement[] implied_present = null)
            => new MarketSizeDisplay(normal ?? this.normal, implied_present ?? this.implied_present);

        /// <summary>
        /// Both lists are compared as element sequences, so equal content in different array
        /// instances counts as equal.
        /// </summary>
        public bool Equals(MarketSizeDisplay other)
        {
            if (other == null) return false;
            return briribex.utils.EqualityComparer.safe_sequence_equals(normal, other.normal)
                && briribex.utils.EqualityComparer.safe_sequence_equals(implied_present, other.implied_present);
        }
        public override bool Equals(object obj) => Equals(obj as MarketSizeDisplay);
        public override int GetHashCode() => briribex.utils.EqualityComparer.aggregate_hash(briribex.utils.EqualityComparer.safe_aggregate_hash(implied_present), briribex.utils.EqualityComparer.safe_aggregate_hash(normal));
    }
}
