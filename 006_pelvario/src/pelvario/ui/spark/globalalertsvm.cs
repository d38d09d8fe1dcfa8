/*
 * View models for the global alerts dialog form a tree: GlobalAlertsVM holds a TradeAlertsVM list,
 * and each TradeAlertVM holds a predicate and a sound model. load_from pushes a
 * GlobalAlertSettings down through the tree, and create rebuilds a new settings value from the
 * current edits. OK and Apply raise request_commit for listeners, and OK then raises RequestClose.
 * Cancel only raises RequestClose, so its edits are never committed by this class.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using briribex.shell;
using pelvario.spark;
using pelvario.ui.shell;
using pelvario.ui.utility;
using Guid = System.Guid;

namespace pelvario.ui.spark {
	internal class GlobalAlertsVM : ViewModelBase,
		IValueFactory<GlobalAlertSettings>,
		IRequestViewClose
	{
		public TradeAlertsVM trade_alerts { get; } = new TradeAlertsVM();

		/// <summary>
		/// OK commits before closing, so a listener on request_commit sees the edits before the
		/// view closes.
		/// </summary>
		public GlobalAlertsVM() {
			ok_cmd = new DelegateCommand(() => {
				_commit();
				RequestClose?.Invoke(this, EventArgs.Empty);
			});
			apply_cmd = new DelegateCommand(_commit);
			cancel_cmd = new DelegateCommand(() 
				=> RequestClose?.Invoke(this, EventArgs.Empty));
		}

		public event Action request_commit;

		public event EventHandler RequestClose;

		public ICommand  apply_cmd { get; }
		public ICommand     ok_cmd { get; }
		public ICommand cancel_cmd { get; }

		IReadOnlyDictionary<uint, SecurityMD> _security_map = DictionaryHelper.empty<uint, SecurityMD>();
		public IReadOnlyDictionary<uint, SecurityMD> security_map {
			get => _security_map;
			set {
				_security_map = value;
				RaisePropertyChanged(nameof(security_map));
			}
		}

		/// <summary>
		/// Builds a fresh settings object on each call; the view models keep no link to it.
		/// </summary>
		public GlobalAlertSettings create()
		=> new GlobalAlertSettings(trade_alerts.create().ToArray());

		public void load_from(GlobalAlertSettings value) {
			trade_alerts.load_from(value.trade_alerts);
		}

		/// <summary>
		/// With no subscriber to request_commit, Apply and OK commit nothing.
		/// </summary>
		void _commit() {
			request_commit?.Invoke();
		}
	}

	class TradeAlertVM : ViewModelBase,
		IValueFactory<TradeAlert>
	{
		bool _is_enabled;
		public bool is_enabled {
			get => _is_enabled;
			set => Set(ref _is_enabled, value);
		}

		/// <summary>
		/// The predicate and sound come from their own sub-models, so the result reflects whatever
		/// those currently hold.
		/// </summary>
		public TradeAlert create()
		=> new TradeAlert(
			predicate.create(),
			sound.create(),
			is_enabled
		);

		public void load_from(TradeAlert value) {
			predicate.load_from(value.predicate);
			sound.load_from(value.sound);
			is_enabled = value.is_enabled;
		}

		public TradeAlertPredicateVM predicate { get; } = new TradeAlertPredicateVM();
		public SoundNotificationVM      sound  { get; } = new SoundNotificationVM();
	}



	class TradeAlertPredicateVM : ViewModelBase,
		IValueFactory<TradeAlertPredicate>
	{
		SecurityCriteria _security_criteria;
		public SecurityCriteria security_criteria {
			get => _security_criteria;
			set => Set(ref _security_criteria, value);
		}

		public DoublePredicateVM quantity { get; } = new DoublePredicateVM();
		public DoublePredicateVM   price  { get; } = new DoublePredicateVM();

		briribex.api.Side _side;
		public briribex.api.Side side {
			get => _side;
			set => Set(ref _side, value);
		}

		/// <summary>
		/// Only Buy and Sell are offered, and each is a flag that side may combine.
		/// </summary>
		public IEnumerable<briribex.api.Side> side_options {
			get {
				yield return briribex.api.Side.Buy;
				yield return briribex.api.Side.Sell;
			}
		}

		public void load_from(TradeAlertPredicate value) {
			security_criteria = value.security_criteria;
			quantity.load_from(value.quantity);
			price.load_from(value.price);
			// Folds the side array into one flags value by OR; [Buy, Sell] gives Buy|Sell, and an
			// empty array gives the default Side.
			side = value.side.Aggregate(default(briribex.api.Side), (flags, s) => flags | s);
		}

		/// <summary>
		/// split_flags turns the combined side back into an array, mirroring the fold done in
		/// load_from.
		/// </summary>
		public TradeAlertPredicate create()
		=> new TradeAlertPredicate(
			security_criteria,
			quantity.create(),
			price.create(),
			side.split_flags().ToArray()
		);
	}

	class TradeAlertsVM : ViewModelBase,
		IValueFactory<IReadOnlyList<TradeAlert>>
	{
		public ObservableCollection<TradeAlertVM> alerts { get; } = new ObservableCollection<TradeAlertVM>();

		/// <summary>
		/// A new alert starts from _default_alert, so it is enabled for both sides.
		/// </summary>
		public TradeAlertsVM() {
			add_alert_cmd = new DelegateCommand(() => {
				var alert = new TradeAlertVM();
				alert.load_from(_default_alert());
				alerts.Add(alert);
			});
			// Removes that exact view model; one not in the list leaves the list unchanged.
			delete_alert_cmd = new DelegateCommand<TradeAlertVM>(alert
				=> alerts.Remove(alert)
			);
		}

		public ICommand add_alert_cmd    { get; }
		public ICommand delete_alert_cmd { get; }

		public IReadOnlyList<TradeAlert> create()
		=> alerts.Select(a => a.create())
			.ToList();

		/// <summary>
		/// Matching the view models to the given alerts is left to sync_with_models.
		/// </summary>
		public void load_from(IReadOnlyList<TradeAlert> value)
		=> alerts.sync_with_models(value);

		/// <summary>
		/// Criteria, quantity and price are null, meaning no condition is set yet; both sides are
		/// on, the bell counter sound is chosen, and the alert is enabled.
		/// </summary>
		static TradeAlert _default_alert()
		=> new TradeAlert(
			new TradeAlertPredicate(
				null,
				null,
				null,
				new[] {
					briribex.api.Side.Buy,
					briribex.api.Side.Sell
				}
			),
			new SoundNotification {
				system_sound = SoundNotification.SystemSound.BellCounter
			},
			true
		);
	}
}
