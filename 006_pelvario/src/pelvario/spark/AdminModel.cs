/*
 * Works out which accounts and users the signed-in user may see from the admin data stream, and
 * uses that to filter other update streams. The constructor builds each stream once. A single
 * internal subscription keeps the shared account stream connected and mirrors its latest map into
 * _account_map for get_default_account. Admins see every user they can access and pass items
 * through unfiltered. Other users see only themselves, and only items whose account is in their
 * map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using briribex;
using briribex.api.admin;
using briribex.api.core;
using briribex.utils;

namespace pelvario.spark
{
    [Export]
    class AdminModel : IDisposable
    {
        [ImportingConstructor]
        AdminModel(AdminService service, UserTuple user, ServiceContext sc)
        {
            this.user = user;
            // Each admin update becomes a map of account id to name. If the first snapshot, a user
            // entry with this user's name, its user data or its account permissions can't be
            // obtained, an empty map is emitted instead, and the filters below then drop every
            // item for non-admins.
            on_accounts = service.subscribei_admin_data().Select(up =>
            {
                if (!up.all.TryGetFirst(out var ad) ||
                    !ad.Users.Where(u => u.Name == user.name).TryGetSingle(out var b) || !b.HasUserData ||
                    !b.UserData.HasAccountPermissions)
                    return new Dictionary<uint, string>(0);

                // An account stays only if it has trading or admin permissions, its id is found in
                // the snapshot's account list and it is present. For example, permissions on ids 3
                // and 7, where 7 is not present, give {3: name of 3}.
                return b.UserData.AccountPermissions.AccountPermissions
                    .Where(kv => (kv.Value.TradingPermission != null && kv.Value.TradingPermission.HasPermissions) ||
                                 (kv.Value.AdminPermission != null && kv.Value.AdminPermission.HasPermissions))
                    .Select(kv => ad.Accounts.Where(a => a.Id == kv.Key).TryGetSingle(out var c)
                        ? c
                        : default(BRIRIBEXAccountImmutable?))
                    .Where(acc => acc.HasValue && acc.Value.IsPresent)
                    .Select(acc => acc.Value)
                    .ToDictionary(acc => acc.Id, acc => acc.Name);
            }).Replay(1).RefCount();

            on_users = Observable.Return<IReadOnlyDictionary<uint, string>>(
                DictionaryHelper.wrap_value(user.id, user.name));

            // For admins, the table is rebuilt from each snapshot's first item, keeping the users
            // that can_access_user_data allows. Everyone else gets a fixed table holding just
            // their own tuple.
            all_user_tuples = user.permissions == UserTuple.Permissions.Admin
                ? service.subscribei_admin_data().Select(u => u.all.TryFirst()).Where(ad => ad.HasValue).Select(ad =>
                        ad.Value.Users.Where(u => user.can_access_user_data(u.Id))
                            .Select(u => new UserTuple(u.Id, u.Name)).ToDictionary(UserTuple.key_fn))
                    .Table(UserTuple.key_fn).Cache()
                : Observable.Return(TableUpdate<UserTuple, uint>.mk_empty(UserTuple.key_fn)
                    .with_added(new[] { user }));

            // This subscription holds the Replay(1).RefCount stream connected until Dispose. Later
            // subscribers therefore get the last map at once, and _account_map stays current.
            _dispose = on_accounts.Subscribe(map => _account_map = map);
        }

        public IObservable<IReadOnlyDictionary<uint, string>> on_users { get; }

        public IObservable<IReadOnlyDictionary<uint, string>> on_accounts { get; }

        public IObservable<TableUpdate<UserTuple, uint>> all_user_tuples { get; }

        public IObservable<IReadOnlyList<AccountTuple>> on_account_tuples =>
            on_accounts.Select(d => d.Select(kv => new AccountTuple(kv.Key, kv.Value)).ToListSorted(a => a.name));

        public IObservable<Update<T, TKey>> permission_filter<T, TKey>(IObservable<Update<T, TKey>> positions,
            Func<T, uint> get_account_id) where TKey : IEquatable<TKey> => user.permissions == UserTuple.Permissions.Admin
            ? positions
            : positions.Filter(on_accounts.Select(map => new Func<T, bool>(p => map.ContainsKey(get_account_id(p)))));


        /// <summary>
        /// The name set is built once per account map, so each item costs one set lookup. Accounts
        /// sharing a name count as one entry.
        /// </summary>
        public IObservable<Update<T, TKey>> permission_filter<T, TKey>(IObservable<Update<T, TKey>> positions,
            Func<T, string> get_account_name) where TKey : IEquatable<TKey> => user.permissions == UserTuple.Permissions.Admin
            ? positions
            : positions.Filter(on_accounts.Select(map =>
            {
                var hash = new HashSet<string>(map.Values);
                return new Func<T, bool>(v => hash.Contains(get_account_name(v)));
            }));

        /// <summary>
        /// Returns null before the first map arrives or when the map is empty. The entry picked
        /// follows the dictionary's enumeration order.
        /// </summary>
        public AccountTuple? get_default_account() => _account_map
            .Select(kv => new AccountTuple(kv.Key, kv.Value)).TryFirst();

        public void Dispose() => Disposable.dispose(ref _dispose);

        public bool is_wheel() => user.permissions == UserTuple.Permissions.Admin;

#pragma warning disable 169, 649

        IDisposable _dispose;
        IReadOnlyDictionary<uint, string> _account_map = DictionaryHelper.empty<uint, string>();
        public readonly UserTuple user;
    }
}
