/*
 * Stores and reads settings values through a PersistenceService, scoping every namespace to a user
 * as user#ns. This keeps the shared UISettings ('all_users') and each UserUISettings ('User <id>')
 * apart under the same names. Values are written with protobuf-net behind a fixed 32-bit length
 * prefix and read back the same way. Reads pass through check_error, which turns a failed call or
 * a missing namespace or key into default(T) or no records. Failures are reported to the
 * ErrorReporter when one is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Threading.Tasks;
using briribex;
using briribex.api.core;
using briribex.api.persistence;
using briribex.spark;
using Google.Protobuf;
using ProtoBuf;

namespace pelvario.persist
{
    public abstract class UISettingsBase : IPersist, IDisposable, IUserPersist
    {
        private PersistenceService _persist = null;
        private ErrorReporter _errors = null;
        private const string _settings_change_base = "/ui/settingschange/";

        protected abstract string user();

        /// <summary>
        /// For UserUISettings with id 42 and ns 'grid' this gives 'User 42#grid'.
        /// </summary>
        private string uns(string ns) { return $"{user()}#{ns}"; }

        public UISettingsBase(PersistenceService persist, ErrorReporter errors)
        {
            _persist = persist;
            _errors = errors;
        }

        public Task set<T>(string ns, string key, T value)
        {
            return _persist.store_async(new StoreRequest
            {
                Ns = uns(ns),
                Record = {new Record { Key = key, Value = serialize(value) } }
            });
        }

        public Task clear(string ns, string key)
        {
            return _persist.remove_async(new RemoveRequest
            {
                Ns = uns(ns),
                Key = { key }
            });
        }

        public async Task<T> get<T>(string ns, string key)
        {
            var response = await _persist.retrieve_async(new RetrieveRequest
            {
                Ns = uns(ns),
                Key = { key }
            });
            bool ok_empty;
            // check_error reports a failed call itself, so get returns default(T) instead of
            // throwing, both for a failure and for a missing key.
            check_error(response, ns, key, out ok_empty);
            if (ok_empty) return default(T);

            // Single throws unless the response holds exactly one record.
            return deserialize<T>(response.value.Record.Single().Value);
        }

        private ByteString serialize<T>(T obj)
        {
            var ms = new MemoryStream();
            // deserialize reads with the same Fixed32 style, so the two must change together.
            Serializer.SerializeWithLengthPrefix(ms, obj, PrefixStyle.Fixed32);
            // Rewinds after writing; otherwise FromStream would start at the end and copy nothing.
            ms.Seek(0, SeekOrigin.Begin);
            return ByteString.FromStream(ms);
        }

        private T deserialize<T>(ByteString buffer)
        {
            return Serializer.DeserializeWithLengthPrefix<T>(new MemoryStream(buffer.ToByteArray()), PrefixStyle.Fixed32);
        }

        private void check_error(Result<RetrieveResponse> result, string ns, string key, out bool empty)
        {
            if (!result.success)
            {
                report_failure();
                empty = true;
                return;
            }

            // Any result not listed, like Ok, counts as holding data.
            switch (result.value.Result)
            {
                case RetrieveResponse.Types.Result.NoSuchNs:
                case RetrieveResponse.Types.Result.NoSuchKey:
                    empty = true;
                    break;
                case RetrieveResponse.Types.Result.EmptyKey:
                case RetrieveResponse.Types.Result.EmptyNs:
                    report_invalid_key();
                    empty = true;
                    break;
                case RetrieveResponse.Types.Result.Ok:
                default:
                    empty = false;
                    break;
            }
            // The reports are methods of their own, so check_error runs where WPF is absent (sparkcmd settingsmanager on Linux).
            void report_failure() => _errors?.report_error($"There was an error communicating with the settings server: '{result.error_message}'", "Failed to retrieve settings from the server");
            // Both reports are skipped when no ErrorReporter was given, which UserUISettings
            // allows by default.
            void report_invalid_key() => _errors?.report_error($"Invalid Key {result} '{key}'", "Requested Invalid Settings Key", MessageBoxImage.Asterisk);
        }

        public async Task<IEnumerable<PersistResult<T>>> query<T>(string ns, string pattern)
        {
            // IsMatch is unanchored, so pattern 'px' matches any key containing 'px'; use ^ and $
            // to match whole keys.
            var re = new Regex(pattern);
            var response = await _persist.retrieve_all_async(new RetrieveAllRequest
            {
                Ns = uns(ns)
            });

            bool ok_empty;
            check_error(response, ns, "", out ok_empty);
            if (ok_empty) return Enumerable.Empty<PersistResult<T>>();

            // ToList deserializes every matching record before returning, so a bad record throws
            // here, not at enumeration.
            return response.value.Record
                .Where(r => re.IsMatch(r.Key))
                .Select(r => new PersistResult<T> { user = user(), ns = ns, key = r.Key, value = deserialize<T>(r.Value) })
                .ToList();
        }

        public IDisposable subscribe<T>(string ns, string pattern, System.Action<IEnumerable<PersistResult<T>>> callback)
        {
            return subscribe<T>(ns, pattern).Subscribe(callback);
        }

        public IObservable<IEnumerable<PersistResult<T>>> subscribe<T>(string ns, string pattern)
        {
            // The pattern is compiled once per call, and only each update's added records are
            // tested against it.
            var re = new Regex(pattern);
            // Updates are delivered on the subscriber's context, when it has one.
            var context = System.Threading.SynchronizationContext.Current;
            // The namespace is the subscription's qualifier.
            var updates = _persist.subscribe_ns(uns(ns)).Select(update => update.added
                .Where(item => re.IsMatch(item.Key))
                .Select(item => new PersistResult<T> { user = user(), ns = ns, key = item.Key, value = deserialize<T>(item.Value) }));
            // The context is the one current when subscribe is called. Each emitted sequence is
            // lazy, so its records are deserialized every time it is enumerated.
            return context == null ? updates : updates.ObserveOn(context);
        }

        public void Dispose()
        {

        }
    }

    [Export(typeof(IPersist))]
    public class UISettings : UISettingsBase
    {
        /// <summary>
        /// Every instance of this class reads and writes under the same 'all_users' prefix.
        /// </summary>
        protected override string user() => "all_users";

        [ImportingConstructor]
        public UISettings([Import("settings")] PersistenceService p, ErrorReporter err) : base(p, err) {}
    }

    [Export(typeof(IUserPersist))]
    public class UserUISettings : UISettingsBase
    {
        private string _user;

        public UserUISettings(uint user_id, [Import("settings")] PersistenceService persist, ErrorReporter err = null): base(persist, err)
        {
            _user = $"User {user_id}";
        }

        /// <summary>
        /// MEF uses this constructor, scoping storage to the imported user's id.
        /// </summary>
        [ImportingConstructor] private UserUISettings(UserTuple user, [Import("settings")] PersistenceService persist, ErrorReporter err) : this(user.id, persist, err) {}

        protected override string user() { return _user; }
    }
}
