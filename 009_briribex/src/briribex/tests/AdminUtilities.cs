/*
 * Test helpers that read an account or user from the admin service's first published admin
 * snapshot, then look up, add, replace or remove its per-product clip limits and position limits,
 * or turn their enforcement on or off. Every change follows the same path: the account is cloned
 * to a mutable copy, the affected list is rebuilt, and the complete account is sent through
 * update_account_async, whose success flag is returned. Each overload that takes an account name
 * fetches a fresh snapshot first and then calls the overload that takes account data. The
 * account-data overloads work only on the snapshot they are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.admin;
using briribex.api.core;
using Google.Protobuf.Collections;

namespace briribex.tests
{
    public class AdminUtilities
    {
        public static async Task<BRIRIBEXAccountImmutable?> get_account_data(AdminService admin_service, string account_name)
        {
            // FirstAsync takes only the first value the subscription emits, so this reads one
            // snapshot instead of following later changes; only the first entry of its all
            // collection is searched.
            var admin_data = await admin_service.subscribei_admin_data(null).FirstAsync();
            // Returns the first account whose Name equals account_name exactly (ordinal string
            // equality), or null when none matches.
            foreach (var admin_account_name in admin_data.all.First().Accounts)
                if (admin_account_name.Name == account_name)
                    return admin_account_name;
            return null;
        }

        public static async Task<BRIRIBEXUserImmutable?> get_user_data(AdminService admin_service, string user_name)
        {
            var admin_data = await admin_service.subscribei_admin_data(null).FirstAsync();
            // Same one-shot lookup as get_account_data, but over the snapshot's Users list.
            foreach (var admin_user_name in admin_data.all.First().Users)
                if (admin_user_name.Name == user_name)
                    return admin_user_name;
            return null;
        }

        /// <summary>
        /// account_data must hold a value, because .Value on an empty nullable throws
        /// InvalidOperationException. A row matches only if symbol, exchange and security type all
        /// match, so a row stored with a real venue is not found under the default Venue.Unset.
        /// </summary>
        public static ClipLimitImmutable? get_clip_limit_row(BRIRIBEXAccountImmutable? account_data, string symbol, SecurityType security_type = SecurityType.Equity, Venue venue = Venue.Unset)
        {
            // Where is deferred, so Any and First below each run the filter; the first match wins
            // when duplicates exist.
            var rows = account_data.Value.ClipLimits.ProductLimits.Where(r => r.Product.SecuritySymbol == symbol &&
                                                                             r.Product.Exchange == venue &&
                                                                             r.Product.SecurityType == security_type);
            if (!rows.Any())
                return null;
            return rows.First();
        }

        /// <summary>
        /// Returns null both when no row matches and, through the row lookup, never for an empty
        /// account, which throws instead.
        /// </summary>
        public static int? get_clip_limit(BRIRIBEXAccountImmutable? account_data, string symbol, SecurityType security_type = SecurityType.Equity, Venue venue = Venue.Unset)
        {
            var row = get_clip_limit_row(account_data, symbol, security_type, venue);
            if (row == null) return null;
            return row.Value.Limit;
        }

        /// <summary>
        /// Reads a fresh snapshot by name; an unknown name gives a null account and the lookup then
        /// throws rather than returning null.
        /// </summary>
        public static async Task<int?> get_clip_limit(AdminService admin_service, string account_name, string symbol, SecurityType security_type = SecurityType.Equity, Venue venue = Venue.Unset)
        {
            return get_clip_limit(await AdminUtilities.get_account_data(admin_service, account_name), symbol, security_type, venue);
        }

        public static async Task<bool> set_clip_limit(AdminService admin_service, int clip_value, string account_name, string symbol, SecurityType security_type = SecurityType.Equity, Venue venue = Venue.Unset)
        {
            var account_data = await AdminUtilities.get_account_data(admin_service, account_name);
            return await set_clip_limit(admin_service, clip_value, account_data, symbol, security_type, venue);
        }

        public static async Task<bool> set_clip_limit(AdminService admin_service, int clip_value,
                                                        BRIRIBEXAccountImmutable? account_data, string symbol,
                                                        SecurityType security_type = SecurityType.Equity,
                                                        Venue venue = Venue.Unset)
        {
            // Any existing row for the same symbol, venue and security type is dropped and a new
            // one appended, so an updated row moves to the end of the list; for example rows [A,
            // B, C] with B updated become [A, C, B'].
            var row = get_clip_limit_row(account_data, symbol, security_type, venue);
            var as_list = account_data.Value.ClipLimits.ProductLimits.ToList();
            if (row.HasValue)
            {
                // Only the one matched row is removed, so if the list held duplicates for this
                // product, the others stay alongside the new row.
                as_list.Remove(row.Value);
            }
            var new_row = new ClipLimit
            {
                Product = new ProductScope
                {
                    SecuritySymbol = symbol,
                    Exchange = venue,
                    SecurityType = security_type
                },
                Limit = clip_value
            };
            // Assigning the mutable ClipLimit to the nullable immutable type relies on a
            // conversion between the two types, giving the value that is added to the list copy.
            ClipLimitImmutable? new_row_immutable = new_row;
            as_list.Add(new_row_immutable.Value);
            // The whole account is cloned and only ProductLimits is replaced, so every other field
            // is sent back exactly as it was in the snapshot passed in.
            var account_copy = account_data.Value.CloneToMutable();
            account_copy.ClipLimits.ProductLimits.Clear();
            // Each immutable row is cloned back to a mutable message because the mutable account's
            // repeated field holds mutable rows.
            account_copy.ClipLimits.ProductLimits.AddRange(as_list.Select(x => x.CloneToMutable()));

            // CompleteData carries the whole account, so the update is built entirely from this
            // snapshot, not from the account as it may stand now.
            var update_args = new AccountUpdateAPIArgument { CompleteData = account_copy };

            var update_result = await admin_service.update_account_async(update_args);
            return update_result.success;
        }

        public static async Task<bool> clear_all_limits(AdminService admin_service, String account_name)
        {
            var account_data = await AdminUtilities.get_account_data(admin_service, account_name);
            return await clear_all_limits(admin_service, account_data);
        }

        public static async Task<bool> clear_all_limits(AdminService admin_service, BRIRIBEXAccountImmutable? account_data)
        {
            // The @with copy swaps in fresh default ClipLimits and ProductPositionLimits objects,
            // so both row lists and everything else those objects hold, including their Enforce
            // setting, take the new objects' default values.
            var account_copy = account_data.Value.@with(clip_limits: new ClipLimits(), product_position_limits: new ProductPositionLimits());
            var update_args = new AccountUpdateAPIArgument { CompleteData = account_copy.CloneToMutable() };

            var update_result = await admin_service.update_account_async(update_args);
            return update_result.success;
        }

        public static async Task<bool> enforce_clip_limits(AdminService admin_service, String account_name, bool enforce)
        {
            var account_data = await AdminUtilities.get_account_data(admin_service, account_name);
            return await enforce_clip_limits(admin_service, account_data, enforce);
        }

        public static async Task<bool> enforce_clip_limits(AdminService admin_service, BRIRIBEXAccountImmutable? account_data, bool enforce)
        {
            // The only guard against an empty account in this class: when account_data has no
            // value, no update is sent and false is returned, which the caller cannot tell apart
            // from a failed update.
            if (account_data.HasValue)
            {
                var account_copy = account_data.Value.CloneToMutable();
                // Only the Enforce flag changes; the clip limit rows are sent back unchanged.
                account_copy.ClipLimits.Enforce = enforce;
                var update_args = new AccountUpdateAPIArgument { CompleteData = account_copy };

                var update_result = await admin_service.update_account_async(update_args);
                return update_result.success;
            }
            return false;
        }

        public static async Task<bool> remove_clip_limit(AdminService admin_service, string account_name, string symbol, SecurityType security_type = SecurityType.Equity, Venue venue = Venue.Unset)
        {
            var account_data = await AdminUtilities.get_account_data(admin_service, account_name);
            return await remove_clip_limit(admin_service, account_data, symbol, security_type, venue);
        }

        public static async Task<bool> remove_clip_limit(AdminService admin_service, BRIRIBEXAccountImmutable? account_data, string symbol,
                                                        SecurityType security_type = SecurityType.Equity,
                                                        Venue venue = Venue.Unset)
        {
            // Throws when account_data is empty, because the row lookup calls .Value.
            var row = get_clip_limit_row(account_data, symbol, security_type, venue);
            var as_list = account_data.Value.ClipLimits.ProductLimits.ToList();
            // When no row matches, nothing is sent and false is returned, so removing a limit that
            // is not there reports the same result as a failed update.
            if (row.HasValue)
            {
                as_list.Remove(row.Value);
                var account_copy = account_data.Value.CloneToMutable();
                account_copy.ClipLimits.ProductLimits.Clear();

                // The remaining rows keep their original order, since only the matched row was
                // taken out of the list copy.
                account_copy.ClipLimits.ProductLimits.AddRange(as_list.Select(x => x.CloneToMutable()));

                var copy_of_clip_value = account_copy;
                var update_args = new AccountUpdateAPIArgument { CompleteData = copy_of_clip_value };

                var update_result = await admin_service.update_account_async(update_args);
                return update_result.success;
            }
            return false;
        }

        public static async Task<ProductPositionLimitImmutable?> get_position_limit_row(AdminService admin_service, string account_name, string symbol, 
                                                                            SecurityType security_type = SecurityType.Equity, 
                                                                            Venue venue = Venue.Unset)
        {
            // Reads a fresh snapshot by name; an unknown account name makes the lookup throw,
            // because a null account is passed on.
            return get_position_limit_row(await AdminUtilities.get_account_data(admin_service, account_name), symbol, security_type, venue);
        }

        public static ProductPositionLimitImmutable? get_position_limit_row(BRIRIBEXAccountImmutable? account_data, string symbol,
                                                                            SecurityType security_type = SecurityType.Equity,
                                                                            Venue venue = Venue.Unset)
        {
            // Same three-field match as get_clip_limit_row, but over ProductPositionLimits; the
            // first match wins.
            var rows = account_data.Value.ProductPositionLimits.ProductLimits.Where(r => r.Product.SecuritySymbol == symbol &&
                                                                                        r.Product.Exchange == venue &&
                                                                                        r.Product.SecurityType == security_type);
            if (!rows.Any())
                return null;

            return rows.First();
        }

        public static async Task<bool> enforce_position_limits(AdminService admin_service, String account_name, bool enforce)
        {
            var account_data = await get_account_data(admin_service, account_name);
            return await enforce_position_limits(admin_service, account_data, enforce);
        }

        public static async Task<bool> enforce_position_limits(AdminService admin_service, BRIRIBEXAccountImmutable? account_data, bool enforce)
        {
            // As with enforce_clip_limits, an empty account gives false without any call to the
            // service.
            if (account_data.HasValue)
            {
                var account_copy = account_data.Value.CloneToMutable();
                account_copy.ProductPositionLimits.Enforce = enforce;
                var update_args = new AccountUpdateAPIArgument { CompleteData = account_copy };

                var update_result = await admin_service.update_account_async(update_args);
                return update_result.success;
            }
            return false;
        }

        public static async Task<bool> remove_position_limit(AdminService admin_service, string account_name, string symbol,
                                                        SecurityType security_type = SecurityType.Equity,
                                                        Venue venue = Venue.Unset)
        {
            var account_data = await get_account_data(admin_service, account_name);
            return await remove_position_limit(admin_service, account_data, symbol, security_type, venue);
        }

        public static async Task<bool> remove_position_limit(AdminService admin_service, BRIRIBEXAccountImmutable? account_data, string symbol,
                                                             SecurityType security_type = SecurityType.Equity,
                                                             Venue venue = Venue.Unset)
        {
            // Throws when account_data is empty; when no row matches, the account is left
            // untouched and false is returned.
            var row = get_position_limit_row(account_data, symbol, security_type, venue);
            var as_list = account_data.Value.ProductPositionLimits.ProductLimits.ToList();
            if (row.HasValue)
            {
                as_list.Remove(row.Value);
                var account_copy = account_data.Value.CloneToMutable();
                account_copy.ProductPositionLimits.ProductLimits.Clear();

                // Rebuilds the position limit list from the remaining rows, keeping their order,
                // while the clip limits and all other fields are sent back as read.
                account_copy.ProductPositionLimits.ProductLimits.AddRange(as_list.Select(x => x.CloneToMutable()));

                var copy_of_clip_value = account_copy;
                var update_args = new AccountUpdateAPIArgument { CompleteData = copy_of_clip_value };

                var update_result = await admin_service.update_account_async(update_args);
                return update_result.success;
            }
            return false;
        }


        /// <summary>
        /// long_limit and short_limit are passed through without checks; their meaning and allowed
        /// range are left to the service.
        /// </summary>
        public static async Task<bool> set_position_limit(AdminService admin_service, string account_name, string symbol,
                                           int long_limit, int short_limit,
                                           SecurityType security_type = SecurityType.Equity,
                                           Venue venue = Venue.Unset)
        {
            var account_data = await AdminUtilities.get_account_data(admin_service, account_name);
            return await set_position_limit(admin_service, account_data, symbol, long_limit, short_limit, security_type, venue);
        }

        public static async Task<bool> set_position_limit(AdminService admin_service, BRIRIBEXAccountImmutable? account_data, string symbol,
                                                            int long_limit, int short_limit,
                                                            SecurityType security_type = SecurityType.Equity,
                                                            Venue venue = Venue.Unset)
        {
            // An existing row is updated in place of the old one and moved to the end of the list;
            // a missing row is created, so this both adds and replaces.
            var row = get_position_limit_row(account_data, symbol, security_type, venue);
            var as_list = account_data.Value.ProductPositionLimits.ProductLimits.ToList();
            if (row.HasValue)
            {
                as_list.Remove(row.Value);
                var old_row = row.Value;
                // with keeps the old row's product scope and any other fields it holds, and
                // replaces only the two limits.
                row = old_row.with(long_limit: long_limit, short_limit: short_limit);
            }
            // we are going to add a row
            else
            {
                // A new row carries only the product scope and the two limits; all its other
                // fields keep their defaults.
                var new_row = new ProductPositionLimit
                {
                    Product = new ProductScope
                    {
                        SecuritySymbol = symbol,
                        SecurityType = security_type,
                        Exchange = venue
                    },
                    LongLimit = long_limit,
                    ShortLimit = short_limit
                };
                row = new_row;
            }

            // row always has a value here, because both branches above assign it.
            as_list.Add(row.Value);
            // The account is cloned from the snapshot passed in, so all fields except the rebuilt
            // position limit list are sent back unchanged.
            var account_copy = account_data.Value.CloneToMutable();
            account_copy.ProductPositionLimits.ProductLimits.Clear();

            account_copy.ProductPositionLimits.ProductLimits.AddRange(as_list.Select(x => x.CloneToMutable()));

            var copy_of_clip_value = account_copy;
            var update_args = new AccountUpdateAPIArgument { CompleteData = copy_of_clip_value };

            var update_result = await admin_service.update_account_async(update_args);
            return update_result.success;
        }
    }
}
