/*
 * Maps protobuf message descriptors and fields to CLR types. Descriptor<T> and the per-message
 * oneof tables live in static generic classes, so each closed type builds its data once and later
 * calls read a cached reference. A oneof table is built by matching each field of the oneof to a
 * case enum value by name, then pairing the field descriptor with the CLR type from
 * get_field_type.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using pelvario.utils;
using System;
using System.Collections.Generic;
using System.Linq;

using static pelvario.ui.utility.EnumHelper;

namespace briribex.utils
{
    internal static partial class ProtoHelper
    {

        const string _case_suffix = "Case";

        /// <summary>
        /// The descriptor is read from a throwaway new T() once per T, when
        /// _DescriptorImpl&lt;T&gt; is first initialized.
        /// </summary>
        public static MessageDescriptor Descriptor<T>() where T : IMessage, new() =>
            _DescriptorImpl<T>.value;

        /// <summary>
        /// Several wire encodings share one CLR type: Int32, SInt32 and SFixed32 all give
        /// int. Any field type not listed, such as Group, throws.
        /// </summary>
        public static Type get_field_type(FieldDescriptor field_descriptor) => field_descriptor.FieldType switch
        {
            FieldType.Bool      => typeof(bool),
            FieldType.Bytes     => typeof(ByteString),
            FieldType.Double    => typeof(double),
            FieldType.Float     => typeof(float),
            FieldType.Fixed32   => typeof(uint),
            FieldType.Fixed64   => typeof(ulong),
            FieldType.Int32     => typeof(int),
            FieldType.Int64     => typeof(long),
            FieldType.SFixed32  => typeof(int),
            FieldType.SFixed64  => typeof(long),
            FieldType.SInt32    => typeof(int),
            FieldType.SInt64    => typeof(long),
            FieldType.String    => typeof(string),
            FieldType.UInt32    => typeof(uint),
            FieldType.UInt64    => typeof(ulong),
            FieldType.Enum      => field_descriptor.EnumType.ClrType,
            FieldType.Message   => field_descriptor.MessageType.ClrType,
            _                   => throw ExceptionBuilder.Argument.unexpected_case(field_descriptor.FieldType, nameof(field_descriptor))
        };


        private static class _DescriptorImpl<T> where T : IMessage, new()
        {
            public static readonly MessageDescriptor value = new T().Descriptor;

            public static class OneofImpl<TOneofCase> where TOneofCase : struct
            {

                /// <summary>
                /// Keyed by oneof property name; once published, a dictionary is replaced, never
                /// mutated.
                /// </summary>
                private static Dictionary<string, IReadOnlyDictionary<TOneofCase, (FieldDescriptor, Type)>>
                    _descriptor_case_indices =
                        new Dictionary<string, IReadOnlyDictionary<TOneofCase, (FieldDescriptor, Type)>>();

                /// <summary>
                /// Copy-on-write: on a miss the index is built, the current table is copied, the
                /// new entry is added to the copy, and the field then points at the copy, so
                /// readers holding the older table never see it change.
                /// </summary>
                public static IReadOnlyDictionary<TOneofCase, (FieldDescriptor, Type)> get_descriptor_case_index(string prop_name)
                {
                    var old_table = _descriptor_case_indices;
                    if(!old_table.TryGetValue(prop_name, out var ret_val))
                    {
                        ret_val = get_oneof_descriptor_index<TOneofCase>(get_oneof_descriptor<T>(prop_name))
                            .ToDictionary(kv => kv.Key, kv => (kv.Value, ProtoHelper.get_field_type(kv.Value)));
                        old_table = old_table.ToDictionary(kv => kv.Key, kv => kv.Value);
                        old_table.Add(prop_name, ret_val);
                        _descriptor_case_indices = old_table;
                    }
                    return ret_val;
                }

            }


        }


        /// <summary>
        /// Underscores are stripped before parsing, so a field named last_trade is looked up as
        /// lasttrade; two fields that yield the same case make ToDictionary throw.
        /// </summary>
        public static IReadOnlyDictionary<TOneofCase, FieldDescriptor> 
            get_oneof_descriptor_index<TOneofCase>(OneofDescriptor descriptor) where TOneofCase : struct =>
        descriptor.Fields.ToDictionary(fd => parse<TOneofCase>(fd.Name.Replace("_", "")));

    }
}
