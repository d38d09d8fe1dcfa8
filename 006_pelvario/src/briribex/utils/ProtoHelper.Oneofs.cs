using System;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace briribex.utils
{
    internal static partial class ProtoHelper
    {
        /// <summary>
        /// The oneof of message T that a case property names: "ContractCase" (or "Contract")
        /// names the oneof "contract". Underscores and letter case are ignored.
        /// </summary>
        public static OneofDescriptor get_oneof_descriptor<T>(string prop_name) where T : IMessage, new()
        {
            var name = prop_name.EndsWith(_case_suffix) ? prop_name.Substring(0, prop_name.Length - _case_suffix.Length) : prop_name;
            return Descriptor<T>().Oneofs.First(o => string.Equals(o.Name.Replace("_", ""), name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
