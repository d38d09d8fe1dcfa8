/*
 * Keeps a set of profiles of type T, keyed by uint id, inside the UserSettings held by a hub. The
 * two delegates read that dictionary out of a snapshot and build a new snapshot around a replaced
 * dictionary. Each change reads _hub.current, builds the new dictionary and passes the result to
 * save_default without awaiting it. An id of 0 marks a profile that still needs an id.
 * subscribe_all maps every default-settings snapshot to its profile dictionary and feeds it to
 * Table.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Reactive.Linq;
using briribex.api.core;
using pelvario.spark;

namespace pelvario.persist
{
    // Concrete service for saving and retrieving 'profiles'.
    internal class SettingsProfileService<T> : ISettingsProfileService<T> where T : class, IEquatable<T>
    {
        private readonly UserSettingsHub _hub;
        private readonly Func<UserSettings, ImmutableDictionary<uint, SettingsProfile<T>>> _get_profiles;
        private readonly Func<UserSettings, IReadOnlyDictionary<uint, SettingsProfile<T>>, UserSettings> _set_profiles;

        public SettingsProfileService(UserSettingsHub hub, Func<UserSettings, ImmutableDictionary<uint, SettingsProfile<T>>> get_profiles, Func<UserSettings, IReadOnlyDictionary<uint, SettingsProfile<T>>, UserSettings> set_profiles)
        {
            _hub = hub;
            _get_profiles = get_profiles;
            _set_profiles = set_profiles;
        }

        public uint add_or_update(SettingsProfile<T> value)
        {
            var current = _hub.current;
            var profiles = _get_profiles(current);
            // With next_ladder_profile_id at 12, a profile passed with id 0 is stored and returned
            // as 12; SetItem replaces any profile already under that id.
            if (value.id == 0) value = value.with(id: current.next_ladder_profile_id);
            _hub.save_default(_set_profiles(current, profiles.SetItem(value.id, value))).ignore();
            return value.id;
        }

        public IReadOnlyList<uint> add_or_update(IEnumerable<SettingsProfile<T>> values)
        {
            var current = _hub.current;
            var ids = new List<uint>();
            var profiles = _get_profiles(current).ToBuilder();
            var next_id = current.next_ladder_profile_id;
            foreach (var new_profile in values)
            {
                if (new_profile.id == 0)
                {
                    // New ids run on from the snapshot's next id, one per new profile: from 12,
                    // two new profiles get 12 and 13. The builder's Add throws if a profile
                    // already holds that id.
                    profiles.Add(next_id, new_profile.with(id: next_id));
                    ids.Add(next_id);
                    ++next_id;
                }
                else
                {
                    profiles[new_profile.id] = new_profile;
                    ids.Add(new_profile.id);
                }
            }

            _hub.save_default(_set_profiles(current, profiles.ToDictionary())).ignore();
            return ids;
        }

        public void remove(uint id)
        {
            var current = _hub.current;
            // Removing an absent id leaves the dictionary unchanged, but the save still runs.
            _hub.save_default(_set_profiles(current, _get_profiles(current).Remove(id))).ignore();
        }

        public IObservable<TableUpdate<SettingsProfile<T>, uint>> subscribe_all()
        {
            return _hub.subscribe_default_settings().Select(_get_profiles).Table(SettingsProfile<T>.key_fn);
        }
    }
}
