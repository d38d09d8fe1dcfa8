/*
 * JSON helpers for tests: json serializes with Newtonsoft, indented by default, and deep_compare
 * treats two values as equal when their compact JSON strings match exactly, so members that are
 * not serialized are ignored.
 */
using Newtonsoft.Json;
using static Newtonsoft.Json.JsonConvert;

namespace pelvario.test
{
    public static class TestExtensions {
        public static string json<T>(this T obj, bool indent = true) {
            var settings = indent == false
               ? new JsonSerializerSettings()
               : new JsonSerializerSettings() {
                   Formatting = Formatting.Indented
               };

            return SerializeObject(obj, settings);
        }

        public static bool deep_compare<T>(this T left, T right) {
            return left.json(false) == right.json(false);
        }
    }
}
