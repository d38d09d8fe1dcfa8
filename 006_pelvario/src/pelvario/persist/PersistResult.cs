/*
 * Carries one value read from settings storage with the user, namespace and key it came from. Also
 * wraps IPersist set and get in try_ methods that catch any exception and return a success flag
 * and the exception text instead of throwing.
 */
using System.Threading.Tasks;
using NLog;
using pelvario.user.settings;

namespace pelvario.persist
{
    public class PersistResult<T>
    {
        public string user { get; set; }
        public string ns { get; set; }
        public string key { get; set; }
        public T value { get; set; }

        /// <summary>
        /// Joins the parts with '#', the same separator UISettingsBase uses when it prefixes a
        /// namespace with the user.
        /// </summary>
        public override string ToString() { return $"{user}#{ns}#{key}"; }
    }

    internal static class IPersistExtensions
    {
        public static async Task<(bool success, string error)> try_set<T>(this IPersist persist, string ns, string key, T value, LogLevel log_level = null)
        {
            try
            {
                await persist.set(ns, key, value);
                return (true, null);
            }
            catch (System.Exception ex)
            {
                // Logging happens only when the caller passes a level; the error text is returned
                // either way.
                if (log_level != null) briribex.Log.Persist.Log(log_level, $"Exception writing '{ns}.{key}' {typeof(T)}: {ex}.");
                return (false, ex.ToString());
            }
        }

        public static async Task<(bool success, T value, string error)> try_get<T>(this IPersist persist, string ns, string key, LogLevel log_level = null)
        {
            try
            {
                var value = await persist.get<T>(ns, key);
                return (true, value, null);
            }
            catch (System.Exception ex)
            {
                if (log_level != null) briribex.Log.Persist.Log(log_level, $"Exception reading '{ns}.{key}' {typeof(T)}: {ex}.");
                // On failure value is default(T), which UISettingsBase.get also returns with
                // success for a missing key, so callers must test success, not the value.
                return (false, default(T), ex.ToString());
            }
        }
    }
}
