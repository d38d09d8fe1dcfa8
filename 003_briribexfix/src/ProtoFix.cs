/*
 * Converts QuickFix FIX messages into protobuf messages by walking each protobuf field in
 * declaration order and copying the matching FIX tag into it through the reflection accessors.
 * get_tag maps each field to its tag using custom descriptor options, which custom_options decodes
 * once per descriptor and caches in a shared static dictionary. set_field reads the tag from the
 * body, or from the header when the option says so. A field whose tag is missing raises
 * FieldNotFoundException, which fix_to_imsg swallows, so the field keeps its protobuf default.
 * Nested messages read from the same flat field map, and repeated groups are split into one map
 * per entry.
 */
using Google.Protobuf;
using QuickFix;
using briribex.spark;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using briribex.api;
using briribex.fix;

namespace briribex.fix
{
    public static class ProtoFix
    {
        private readonly static IMessageFactory _factory = new DefaultMessageFactory();

        /// <summary>
        /// A throwaway T is built only to reach its descriptor; the message that is returned is a
        /// separate instance created from that descriptor's CLR type.
        /// </summary>
        public static T parse_fix<T>(string fixstring) where T : IMessage, new()
        {
            return (T)parse_fix(new T().Descriptor, fixstring);
        }

        public static IMessage parse_fix(Google.Protobuf.Reflection.MessageDescriptor desc, string fixstring)
        {
            // The false argument tells QuickFix not to validate the parsed string.
            var fix = new QuickFix.Message(fixstring, false);
            return create_message(desc, fix);
        }

        /// <summary>
        /// Returns the text between the first ordinal match of start and the next end after it, or
        /// empty when either is absent; for example "35=D\x000155=ABC\x0001" with "55=" and SOH
        /// gives "ABC".
        /// </summary>
        private static string get_between(string source, string start, string end)
        {
            int num = source.IndexOf(start, 0, StringComparison.Ordinal);
            if (num < 0)
            {
                return string.Empty;
            }
            num += start.Length;
            int num2 = source.IndexOf(end, num, StringComparison.Ordinal);
            if (num2 < 0)
            {
                return string.Empty;
            }
            return source.Substring(num, num2 - num);
        }

        /// <summary>
        /// Reads the raw string without a QuickFix parse; returns null when the tag is absent or
        /// empty. The default tag 60 is TransactTime in FIX.
        /// </summary>
        public static Google.Protobuf.WellKnownTypes.Timestamp peek_timestamp(string fixstring, int field = 60)
        {
            string text = get_between(fixstring, field.ToString() + "=", "\x0001");
            if (!string.IsNullOrEmpty(text))
            {
                return text.parse_timestamp();
            }
            return null;
        }

        public static string peek_field(string fixstring, int field)
        {
            return get_between(fixstring, field.ToString() + "=", "\x0001");
        }

        /// <summary>
        /// Tag 55 is Symbol in FIX.
        /// </summary>
        public static string peek_symbol(string fixstring)
        {
            return peek_field(fixstring, 55);
        }

        public static IMessage create_message(Google.Protobuf.Reflection.MessageDescriptor desc, FieldMap fix)
        {
            // Activator builds an empty instance of the generated type, which fix_to_imsg then
            // fills in place.
            return fix_to_imsg((IMessage)Activator.CreateInstance(desc.ClrType), fix);
        }

        /// <summary>
        /// Every field is attempted independently. Only FieldNotFoundException is ignored;
        /// conversion errors and NotSupportedException propagate and abandon the rest of the
        /// message.
        /// </summary>
        public static IMessage fix_to_imsg(IMessage msg, FieldMap fix)
        {
            foreach (var field in msg.Descriptor.Fields.InDeclarationOrder())
            {
                try
                {
                    set_field(msg, field, fix);
                }
                catch (FieldNotFoundException)
                {
                }
            }
            return msg;
        }


        // Option numbers of lib/api Apioptions.proto (ApioptionsReflection.FieldOptions / EnumValueOptions).
        const int FIX_TAG = 8507, FIX_VALUE = 8508, FIX_TAG_IS_HEADER = 8509, SKIP_FIX_TAG = 8510;

        /// <summary>
        /// The FIX tag of a field: its fix_tag option, else its field number (the schemas number
        /// most fields by their FIX tag). A field marked skip_fix_tag is not in FIX messages.
        /// </summary>
        public static int get_tag(Google.Protobuf.Reflection.MessageDescriptor msg_desc, Google.Protobuf.Reflection.FieldDescriptor fd, int tag_addend, out bool is_header)
        {
            // Passing fd as the cache key means its options are decoded once and reused
            // afterwards.
            var options = custom_options(fd, fd.GetOptions());
            is_header = options.TryGetValue(FIX_TAG_IS_HEADER, out var header) && (long)header != 0;
            // A skipped field is reported as a missing field, so fix_to_imsg leaves it at its
            // default.
            if (options.TryGetValue(SKIP_FIX_TAG, out var skip) && (long)skip != 0)
                throw new FieldNotFoundException(fd.FieldNumber);
            // The addend applies to both cases: a field numbered 200 with fix_tag 207 and addend 0
            // maps to 207; without the option it maps to 200.
            return (options.TryGetValue(FIX_TAG, out var tag) ? (int)(long)tag : fd.FieldNumber) + tag_addend;
        }

        public static int get_tag(IMessage msg, Google.Protobuf.Reflection.FieldDescriptor fd, out bool is_header)
        {
            return get_tag(msg.Descriptor, fd, 0, out is_header);
        }

        /// <summary>
        /// Keyed by field or enum value descriptor and never pruned; concurrent because the static
        /// methods may run on several threads at once.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<object, Dictionary<int, object>> _options_cache =
            new System.Collections.Concurrent.ConcurrentDictionary<object, Dictionary<int, object>>();

        /// <summary>
        /// The custom options of a descriptor by number: varints as long, strings as string. No
        /// extension registry knows them, so they are read back from the options' wire bytes.
        /// </summary>
        private static Dictionary<int, object> custom_options(object descriptor, IMessage options)
        {
            // The factory ignores its key and uses the captured options, so the first call for a
            // descriptor fixes the cached result, and callers must pass that descriptor's own
            // options.
            return _options_cache.GetOrAdd(descriptor, _ =>
            {
                var result = new Dictionary<int, object>();
                // With no options every lookup misses, so the tag is the field number, not in the
                // header and not skipped.
                if (options == null) return result;
                var input = new CodedInputStream(options.ToByteArray());
                // ReadTag returns 0 at the end of the bytes, which ends the loop.
                for (uint tag; (tag = input.ReadTag()) != 0;)
                {
                    switch (WireFormat.GetTagWireType(tag))
                    {
                        // Bool options arrive here as 0 or 1 in a long, which is why get_tag casts
                        // to long before comparing. A repeated number overwrites the earlier
                        // value.
                        case WireFormat.WireType.Varint: result[WireFormat.GetTagFieldNumber(tag)] = input.ReadInt64(); break;
                        case WireFormat.WireType.LengthDelimited: result[WireFormat.GetTagFieldNumber(tag)] = input.ReadString(); break;
                        // Fixed-width options are skipped, so such an option is never visible to
                        // lookups.
                        default: input.SkipLastField(); break;
                    }
                }
                return result;
            });
        }

        /// <summary>
        /// A FIX UTCTimestamp (YYYYMMDD-HH:MM:SS[.fraction]), the digits-only form CME history
        /// uses (YYYYMMDDHHMMSS then up to 9 fraction digits), or a bare date YYYYMMDD, all UTC.
        /// </summary>
        public static Google.Protobuf.WellKnownTypes.Timestamp parse_timestamp(this string text)
        {
            // Separators are dropped, so "YYYYMMDD-HH:MM:SS.789" becomes 8 date digits, 6 time
            // digits and then "789".
            var digits = new string(text.Where(char.IsDigit).ToArray());
            // Fewer than 8 digits makes Substring throw. The UTC styles give a Utc-kind DateTime,
            // which Timestamp.FromDateTime requires.
            var date = DateTime.ParseExact(digits.Substring(0, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
            // Between 9 and 13 digits, the partial time is ignored and the result is midnight.
            if (digits.Length >= 14)
                date = date.Add(new TimeSpan(int.Parse(digits.Substring(8, 2)), int.Parse(digits.Substring(10, 2)), int.Parse(digits.Substring(12, 2))));
            var fraction = digits.Length > 14 ? digits.Substring(14) : "";
            // The fraction is padded to nanoseconds and cut to 9 digits: "789" becomes 789000000,
            // and extra digits are truncated.
            var nanos = fraction.Length == 0 ? 0 : int.Parse(fraction.PadRight(9, '0').Substring(0, 9));
            var ts = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(date);
            // The DateTime holds whole seconds only, so these nanos replace a zero.
            ts.Nanos = nanos;
            return ts;
        }

        /// <summary>
        /// A header field requires fix to be a full QuickFix.Message; with a plain FieldMap, such
        /// as a repeated-group entry, the cast throws.
        /// </summary>
        private static void set_field(IMessage msg, Google.Protobuf.Reflection.FieldDescriptor fd, FieldMap fix)
        {
            switch (fd.FieldType)
            {
                case Google.Protobuf.Reflection.FieldType.Bool:
                    {
                        int fieldTag = get_tag(msg, fd, out bool is_header);

                        var bval = is_header ? ((QuickFix.Message)fix).Header.GetBoolean(fieldTag) : fix.GetBoolean(fieldTag);

                        fd.Accessor.SetValue(msg, bval);
                        break;
                    }
                case Google.Protobuf.Reflection.FieldType.Float:
                    {
                        int fieldTag = get_tag(msg, fd, out bool is_header);

                        // The decimal is converted to the runtime type of the current value,
                        // float, because a boxed decimal cannot be assigned to the field.
                        var dval = Convert.ChangeType(is_header ? ((QuickFix.Message)fix).Header.GetDecimal(fieldTag) : fix.GetDecimal(fieldTag), fd.Accessor.GetValue(msg).GetType());

                        fd.Accessor.SetValue(msg, dval);
                        break;
                    }
                case Google.Protobuf.Reflection.FieldType.Double:
                    {
                        int fieldTag = get_tag(msg, fd, out bool is_header);

                        var dval = decimal.ToDouble(is_header ? ((QuickFix.Message)fix).Header.GetDecimal(fieldTag) : fix.GetDecimal(fieldTag));

                        fd.Accessor.SetValue(msg, dval);
                        break;
                    }
                case Google.Protobuf.Reflection.FieldType.Int32:
                case Google.Protobuf.Reflection.FieldType.UInt32:
                case Google.Protobuf.Reflection.FieldType.SInt32:
                    {
                        int fieldTag = get_tag(msg, fd, out bool is_header);

                        // ChangeType targets the field's own CLR type, so a negative value on a
                        // uint field throws OverflowException, which is not caught.
                        var i32val = Convert.ChangeType(is_header ? ((QuickFix.Message)fix).Header.GetInt(fieldTag) : fix.GetInt(fieldTag), fd.Accessor.GetValue(msg).GetType());

                        fd.Accessor.SetValue(msg, i32val);
                        break;
                    }
                case Google.Protobuf.Reflection.FieldType.Int64:
                case Google.Protobuf.Reflection.FieldType.UInt64:
                case Google.Protobuf.Reflection.FieldType.SInt64:
                    {
                        int fieldTag = get_tag(msg, fd, out bool is_header);
                        try
                        {
                            // Reading as decimal allows values beyond int range; ChangeType rounds
                            // any fraction to the nearest integer.
                            var i64val = Convert.ChangeType(is_header ? ((QuickFix.Message)fix).Header.GetDecimal(fieldTag) : fix.GetDecimal(fieldTag), fd.Accessor.GetValue(msg).GetType());

                            fd.Accessor.SetValue(msg, i64val);
                        }
                        catch (Exception e) when (e is FieldConvertError || e is FormatException)
                        { // sometimes weird formats are passed as float (i.e. 1.10e+8, or 1.1e8)
                            try
                            {
                                // For example, "1.1e8" parses to 110000000.0 and then to a long of
                                // 110000000. This retry always reads the body, and any failure
                                // leaves the default.
                                var i64val = Convert.ChangeType(double.Parse(fix.GetString(fieldTag), NumberStyles.Float), fd.Accessor.GetValue(msg).GetType());
                                fd.Accessor.SetValue(msg, i64val);
                            }
                            catch { }
                        }
                        break;
                    }
                case Google.Protobuf.Reflection.FieldType.Enum:
                    // A value whose fix_value text matches is preferred, so that multi-character
                    // FIX codes can map.
                    var em = find_enum_by_attribute(msg, fd, fix);
                    if (em == null)
                    {
                        int fieldTag = get_tag(msg, fd, out bool is_header);

                        char charval = is_header ? ((QuickFix.Message)fix).Header.GetChar(fieldTag) : fix.GetChar(fieldTag);
                        // The single FIX character is used as the enum number, so '1' selects 49
                        // and 'A' selects 65; an unknown character falls back to value 0.
                        em = fd.EnumType.FindValueByNumber(charval);
                        em = em ?? fd.EnumType.FindValueByNumber(0);
                    }

                    fd.Accessor.SetValue(msg, em.Number);
                    break;
                case Google.Protobuf.Reflection.FieldType.String:
                    {
                        int fieldTag = get_tag(msg, fd, out bool is_header);
                        var val = is_header ? ((QuickFix.Message)fix).Header.GetString(fieldTag) : fix.GetString(fieldTag);
                        fd.Accessor.SetValue(msg, val);
                        break;
                    }
                case Google.Protobuf.Reflection.FieldType.Message:
                    handle_message(msg, fd, fix);
                    break;
                default:
                    throw new NotSupportedException("unsupported field type " + fd.FieldType.ToString());
            }

        }

        /// <summary>
        /// If several values share a fix_value, the first in declaration order wins. A missing tag
        /// throws here and is handled by fix_to_imsg like the other branches.
        /// </summary>
        private static Google.Protobuf.Reflection.EnumValueDescriptor find_enum_by_attribute(IMessage msg, Google.Protobuf.Reflection.FieldDescriptor fd, FieldMap fix)
        {
            int fieldTag = get_tag(msg, fd, out bool is_header);

            var enum_str = is_header ? ((QuickFix.Message)fix).Header.GetString(fieldTag) : fix.GetString(fieldTag);

            // The value whose fix_value option is the FIX text; null when no value declares one.
            return fd.EnumType.Values.FirstOrDefault(v => custom_options(v, v.GetOptions()).TryGetValue(FIX_VALUE, out var s) && (string)s == enum_str);
        }

        private static void handle_timestamp(IMessage msg, Google.Protobuf.Reflection.FieldDescriptor fd, FieldMap fix)
        {
            int fieldTag = get_tag(msg, fd, out bool is_header);
            var fix_val = is_header ? ((QuickFix.Message)fix).Header.GetString(fieldTag) : fix.GetString(fieldTag);
            
            var val = fix_val.parse_timestamp();
            fd.Accessor.SetValue(msg, val);
        }

        private static void handle_quantitymeasure(IMessage msg, Google.Protobuf.Reflection.FieldDescriptor fd, FieldMap fix)
        {
            int fieldTag = get_tag(msg, fd, out bool is_header);
            var result = is_header ? ((QuickFix.Message)fix).Header.GetInt(fieldTag) : fix.GetInt(fieldTag);
            // Only Absolute is set, so the sign is dropped: -5 stores 5.
            var qt = new QuantityMeasure { Absolute = Math.Abs(result) };

            fd.Accessor.SetValue(msg, qt);
        }

        private static void handle_message(IMessage msg, Google.Protobuf.Reflection.FieldDescriptor fd, FieldMap fix)
        {
            if (fd.MessageType.ClrType == typeof(Google.Protobuf.WellKnownTypes.Timestamp))
            {
                handle_timestamp(msg, fd, fix);
                return;
            }

            if (fd.MessageType.ClrType == typeof(QuantityMeasure))
            {
                handle_quantitymeasure(msg, fd, fix);
                return;
            }

            // A single nested message reads its tags from the parent's map, and fields missing
            // from it are left at their defaults, so an empty instance is still assigned.
            if (!fd.IsRepeated)
            {
                var nested_field = create_message(fd.MessageType, fix);
                fd.Accessor.SetValue(msg, nested_field);
                return;
            }

            // The field's tag carries the group's entry count, which is always read from the body.
            int fieldTag = get_tag(msg, fd, out bool is_header);
            var t = fix.GetInt(fieldTag);
            var repeated_fields = (System.Collections.IList)fd.Accessor.GetValue(msg);

            if (t == 1)
                repeated_fields.Add(create_message(fd.MessageType, fix));
            else
            { // we need to de-interleave our repeated data
                // The group message's first declared field acts as the delimiter that starts each
                // entry, using its field number rather than get_tag.
                var first_fd = fd.MessageType.Fields.InDeclarationOrder()[0].FieldNumber;

                var repeated_tags = new List<QuickFix.Fields.IField>();
                // Only later occurrences of a repeated tag are in RepeatedTags. The first
                // occurrence is looked up in the map and placed first, to rebuild the wire order:
                // with delimiter 600 and entries 600=A,601=X,600=B,601=Y, the list becomes
                // A,X,B,Y.
                var repeated_unique_tags = fix.RepeatedTags.Select(x => x.Tag).Distinct();
                var fix_fields = EnumerableExtensions.ToDictionary(fix);

                foreach (var tag in repeated_unique_tags)
                    if (fix_fields.TryGetValue(tag, out var x))
                        repeated_tags.Add(x);
                repeated_tags.AddRange(fix.RepeatedTags);

                FieldMap partial_fieldmap = null;
                foreach (var field in repeated_tags)
                {
                    // Each delimiter closes the previous entry and starts a new map; fields seen
                    // before the first delimiter are dropped.
                    if (field.Tag == first_fd)
                    {
                        if (partial_fieldmap != null)
                        {
                            var msg_field = create_message(fd.MessageType, partial_fieldmap);
                            repeated_fields.Add(msg_field);
                        }

                        partial_fieldmap = new FieldMap();
                    }
                    if (partial_fieldmap != null)
                        partial_fieldmap.SetField(field);
                }
                // The last entry has no delimiter after it, so it is flushed here.
                if (partial_fieldmap != null && partial_fieldmap.Count() > 0)
                {
                    var msg_field = create_message(fd.MessageType, partial_fieldmap);
                    repeated_fields.Add(msg_field);
                }
            }
        }

    }
}
