/*
 * Works out which trading accounts a named user may see from the admin data, and uses that to
 * filter live position, order and fill streams. The constructor calls search_admin once to find
 * the user's per-account permission entries. It keeps only accounts where the trading or admin
 * permission unit HasPermissions, and caches them as a list plus name and id sets. The
 * can_view_account overloads check those sets. Each PermissionFilter extension turns every wrapper
 * emitted by the admin stream into a predicate and hands that predicate stream to Filter.
 */
using briribex.api.admin;
using System;
using System.Collections.Generic;
using System.Linq;

namespace briribex.api.core
{
	public class AdminModelWrapper {
		/// <summary>
		/// When null, search_admin returns nothing, so the user gets no accounts apart from the
		/// name check in can_view_account.
		/// </summary>
		private readonly AdminDataImmutable? _admin_data;
		private readonly string _user_name;
		private readonly HashSet<string> _allowed_account_names = new HashSet<string>();
		private readonly HashSet<uint> _allowed_account_ids = new HashSet<uint>();
		private readonly List<BRIRIBEXAccountImmutable> _allowed_accounts;

		public AdminDataImmutable? admin_data { get { return _admin_data; } }

		public AdminModelWrapper(AdminDataImmutable? admin_data = null, string user_name = null) {
			_admin_data = admin_data;
			// A null name is stored as empty, so the ToLower calls in can_view_account never see
			// null.
			_user_name = user_name ?? string.Empty;
			// The && terms bind before ||, so an account is kept when either its trading unit or
			// its admin unit is present and HasPermissions.
			_allowed_accounts = search_admin( (BRIRIBEXUserImmutable u) => u.Name == _user_name)
				.Where(x => x.Item2 != null && x.Item2.HasPermissions || (x.Item3!= null && x.Item3.HasPermissions))
				.Select(xx => xx.Item1)
				.ToList();
			// The name and id sets hold the same accounts as the list, so lookups by either key
			// agree.
			foreach (var a in _allowed_accounts) {
				_allowed_account_names.Add(a.Name);
				_allowed_account_ids.Add(a.Id);
			}
		}

		public IEnumerable<BRIRIBEXAccountImmutable> viewable_accounts() {
			return _allowed_accounts;
		}
  public bool can_view_account(string account) {
    // Account names match exactly, but the user name is compared ignoring case, so "ALGO" or
    // "Algo" may view any account even with an empty list.
    return _allowed_account_names.Contains(account)||_user_name.ToLower().Equals("algo");
		}
    public bool can_view_account(uint account_id) {
     return _allowed_account_ids.Contains(account_id)||_user_name.ToLower().Equals("algo");
    }
		/// <summary>
		/// Returns each account the single matching user holds a permission entry for, paired with
		/// that entry's trading and admin units.
		/// </summary>
		private IEnumerable<(BRIRIBEXAccountImmutable, TradingPermissionUnit, AdminPermissionUnit)> search_admin(System.Func<BRIRIBEXUserImmutable, bool> predicate) {
			var ret = new List<(BRIRIBEXAccountImmutable, TradingPermissionUnit, AdminPermissionUnit)>();
			if (_admin_data.HasValue) {
				var users = _admin_data.Value.Users.Where(predicate);
				// Zero matching users or a duplicated user name both give an empty result.
				if (null != users && 1 == users.Count()) {
					var u = users.ElementAt(0);
					if (u.HasUserData) {
						if (u.UserData.HasAccountPermissions) {
							foreach (var p in u.UserData.AccountPermissions.AccountPermissions) {
								var account_id = p.Key;
								var accounts = _admin_data.Value.Accounts.Where(a => a.Id == account_id);
								// A permission key that matches no account id, or more than one
								// account, is skipped without error.
								if (null != accounts && 1 == accounts.Count()) {
									var a = accounts.ElementAt(0);
									ret.Add((a, p.Value.TradingPermission, p.Value.AdminPermission));
								}
							}
						}
					}
				}
			}
			return ret;
		}
	}
	public static class PermissionFilters {
		public static System.IObservable<Update<briribex.api.position.PositionUnitImmutable, int>>
			PermissionFilter(this System.IObservable<Update<briribex.api.position.PositionUnitImmutable, int>> source, System.IObservable<AdminModelWrapper> am) {
			// Observable.Create subscribes to am again for each subscriber, and every wrapper
			// emitted becomes a fresh predicate passed on to Filter.
			var f =
				System.Reactive.Linq.Observable
				.Create<System.Func<briribex.api.position.PositionUnitImmutable, bool>>(
					observer => am.Subscribe(
					x => {
						System.Func<briribex.api.position.PositionUnitImmutable, bool> f2 = null;
						f2 = z => x.can_view_account(z.Account);
						observer.OnNext(f2);
					}
					)
				);
			return source.Filter<briribex.api.position.PositionUnitImmutable, int>(f);
		}

		public static System.IObservable<Update<briribex.api.orderman.OrderRecordImmutable, uint>>
			PermissionFilter(this System.IObservable<Update<briribex.api.orderman.OrderRecordImmutable, uint>> source, System.IObservable<AdminModelWrapper> am) {
			var f =
				System.Reactive.Linq.Observable
				.Create<System.Func<briribex.api.orderman.OrderRecordImmutable, bool>>(
					observer => am.Subscribe(
					x => {
						System.Func<briribex.api.orderman.OrderRecordImmutable, bool> f2 = null;
						// An order with a null account is checked as the empty string.
						f2 = z => x.can_view_account(z.Def.Account ?? string.Empty);
						observer.OnNext(f2);
					}
					)
				);
			return source.Filter<briribex.api.orderman.OrderRecordImmutable, uint>(f);
		}
        public static System.IObservable<Update<briribex.api.orderman.FillImmutable, string>>
            PermissionFilter(this System.IObservable<Update<briribex.api.orderman.FillImmutable, string>> source, System.IObservable<AdminModelWrapper> am) {
            var f =
                System.Reactive.Linq.Observable
                .Create<System.Func<briribex.api.orderman.FillImmutable, bool>>(
                    observer => am.Subscribe(
                    x => {
                    System.Func<briribex.api.orderman.FillImmutable, bool> f2 = null;
                    // Fills are checked by their AccountId value, not by an account name.
                    f2 = z => x.can_view_account(z.AccountId);
                    observer.OnNext(f2);
                    }
                    )
                );
            return source.Filter<briribex.api.orderman.FillImmutable, string>(f);
        }
    }
}
