/*
 * Holds one manual fill produced by import parsing: the ManualFill being filled in, plus the
 * source text and a success flag for each of six fields. Identity is a new Guid per instance, so
 * two parses of identical text remain distinct objects for equality and hashing.
 */
using System;
using briribex.api;
using briribex.api.position;

namespace briribex.shell.manual_fills
{
    internal class ParsedManualFill
    {
        public readonly Guid unpersisted_id = Guid.NewGuid();

        public readonly ManualFill result = new ManualFill();

        public (string text, bool success) security { get; set; }

        public (string text, bool success) account { get; set; }

        public (string text, bool success) user { get; set; }

        public (string text, bool success) side { get; set; }

        public (string text, bool success) quantity { get; set; }

        public (string text, bool success) price { get; set; }

        public bool Equals(ParsedManualFill other)
        {
            // A null argument gives false. Otherwise only the Guid decides equality, and the
            // parsed contents are ignored.
            return other != null && unpersisted_id == other.unpersisted_id;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ParsedManualFill);
        }

        public override int GetHashCode()
        {
            return unpersisted_id.GetHashCode();
        }
    }
}
