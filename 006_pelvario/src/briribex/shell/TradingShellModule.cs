/*
 * Registers the trading shell module, which builds its window factories and menu commands, and the
 * notification service, which turns activity, order updates and trades into sound and toast
 * alerts. The module creates one factory per window kind up front and adds the two profit-and-loss
 * factories only when the options enable them. It passes saved window streams on to those
 * factories. The service subscribes to the bus, the orders model and the user settings, runs each
 * incoming item through a processor of reference-counted predicates, and gathers the matches into
 * one notifier call. Linked trade alerts also decide which securities the time-and-sales model
 * watches, and a small cache keeps recent states of each order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Media;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using System.Windows.Media;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.collections;
using briribex.md;
using briribex.shell.fills;
using briribex.shell.manual_fills;
using briribex.shell.orderbook;
using briribex.shell.pnl;
using briribex.shell.time_and_sales;
using briribex.spark;
using pelvario;
using pelvario.collections;
using pelvario.config;
using pelvario.persist;
using pelvario.spark;
using briribex.config;
using pelvario.ui;
using pelvario.ui.shell;
using pelvario.utils;
using NLog;

namespace briribex.shell
{
	using static SparkCommands;

	[Export( typeof( IShellModule ) )]
	class TradingShellModule : IShellModule
	{
		[ImportingConstructor]
		public TradingShellModule(
			IBus bus,
			IWindowManager wm,
			INotificationService notification_service,
			INotificationServiceDataCache notification_service_data_cache,
			UserSettingsHub settings_hub,
			OrdersModel orders_model,
			MBOService mbo,
			ErrorReporter error_reporter
		)
		{
			// Every factory gets this module and the shared models. The fields are readonly, so
			// the set of factories is fixed for the module's lifetime.
			_lwf = new LadderWindowFactory( this, bus, wm, settings_hub, orders_model, mbo );
			_obwf = new OrderBookWindowFactory(
				this, bus, notification_service, notification_service_data_cache, orders_model, settings_hub );
			_fwf = new FillsWindowFactory( this, bus, settings_hub, orders_model );
			// The options are read once here. Both the factories below and the actions list use
			// this snapshot, so a P&L factory exists exactly when its command is offered.
			_pnl_conf = new PNLConfig( Configuration.get<PNLOptions>() );
			if( _pnl_conf.show_new_pnl ) {
				_plwf = new PNLWindowFactory( this, bus, settings_hub, orders_model );
			}
			if( _pnl_conf.show_old_pnl ) {
				_old_plwf = new PAndLWindowFactory( this, bus, settings_hub, orders_model );
			}
			_aswf = new AlgoStudioWindowFactory( this, bus, orders_model, error_reporter );
			_mfwf = new ManualFillsWindowFactory( this, bus, orders_model );
		}

		public ImageSource icon => Icons.Trades;

		public string name => "Trading";

		public int priority => 20;

		public IEnumerable<SparkCommand> actions
		{
			get {
				// Built on first read and cached. Dispose resets it to null, so a read after
				// Dispose builds a fresh list.
				if( _actions == null ) {
					_actions = new List<SparkCommand> {
						ShowOrders.complete( () => OrderBookStartupData.Default ),
						ShowFills().complete( () => new FillsSettings() ),
					};
					if( _pnl_conf.show_new_pnl ) {
						// The new P&L command completes with a null settings value, while the
						// other commands supply defaults.
						_actions.Add( ShowPNL.complete(() => (PNLSettings) null ) );
					}
					if( _pnl_conf.show_old_pnl ) {
						_actions.Add( ShowPAndL.complete(() => new PAndLWindowFactory.PAndLStartupData() ) );
					}
					_actions.AddRange( new SparkCommand[] {
						PickLadder,
						PickOrderTicket,
						ShowAlgoStudio.complete(() => new AlgoStudioWindowFactory.StartupData() ),
						ShowManualFills().complete( () => ManualFillsSettings.Default ),
					} );
				}
				return _actions;
			}
		}

		public Task<IShellWindow> create(Stream load_stream)
		{
			// The stream is offered to the factories from _window_factories, which leaves out any
			// P&L factory that was not created.
			return load_stream.dispatch_to_factory( _window_factories.ToArray() );
		}

		public void Dispose()
		{
			if( _actions != null ) {
				// Only commands that implement IDisposable are disposed; the rest are dropped with
				// the list.
				_actions.OfType<IDisposable>().DisposeAll();
				_actions = null;
			}
			_window_factories.DisposeAll();
		}

		/// <summary>
		/// Copies the two flags out of the options so later checks don't depend on the options
		/// object.
		/// </summary>
		private readonly struct PNLConfig
		{
			public PNLConfig(PNLOptions options)
			{
				show_new_pnl = options.show_new_pnl;
				show_old_pnl = options.show_old_pnl;
			}

			public readonly bool show_new_pnl;
			public readonly bool show_old_pnl;
		}

		/// <summary>
		/// Yields the factories in a fixed order and skips the optional P&amp;L ones when they are
		/// null, so neither dispatch nor Dispose ever sees a null factory.
		/// </summary>
		private IEnumerable<IShellWindowFactory> _window_factories
		{
			get {
				yield return _lwf;
				yield return _obwf;
				yield return _fwf;
				if( _plwf != null ) { yield return _plwf; }
				if( _old_plwf != null ) { yield return _old_plwf; }
				yield return _aswf;
				yield return _mfwf;
			}
		}

		private readonly PNLConfig _pnl_conf;
		private readonly LadderWindowFactory _lwf;
		private readonly OrderBookWindowFactory _obwf;
		private readonly FillsWindowFactory _fwf;
		private readonly PAndLWindowFactory _old_plwf;
		private readonly PNLWindowFactory _plwf;
		private readonly AlgoStudioWindowFactory _aswf;
		private readonly ManualFillsWindowFactory _mfwf;
		private List<SparkCommand> _actions = null;
	}

	// This is the implementation of the exposed interface that's used for handling the notifications
	[Export(typeof( INotificationService ) )]
	class NotificationService : INotificationService
	{
		[ImportingConstructor]
		public NotificationService( IBus bus, INotifier notifier, OrdersModel orders_model, UserSettingsHub settings_hub )
		{
			this.notifier = notifier;
			// One processor per input kind, each with its own links and lock, so activity, order
			// and trade alerts share no state.
			_activity_notifications = new NotificationProcessor<Activity>( notifier );
			_order_notifications = new NotificationProcessor<OrderSecurity>( notifier );
			_trade_notifications = new NotificationProcessor<TradeInfo>( notifier );

			// The trades of the linked alerts' securities (any of their criteria) feed the trade
			// alerts; the saved alerts that are enabled are linked, again whenever they change.
			var trades = new TimeAndSalesModel( bus, _trade_criteria_subject.Select( cs => new SecurityCriteria( cs.SelectMany( c => c.clauses ) ) ) );
			// Holds the links for the current alert settings. Assigning a new value disposes the
			// previous links, and the new links are built before that assignment. As a result,
			// criteria shared by the old and new alerts briefly count twice, never drop to zero,
			// and are not republished.
			var alert_links = new System.Reactive.Disposables.SerialDisposable();

			// The subscriptions are released together by Dispose.
			_dispose = Disposable.Create(
				bus.subscribe<Activity>( SparkTags.LogActivity ).Subscribe( _on_activity ),
				orders_model.on_orders.Subscribe( _on_orders ),
				trades,
				trades.trades.Subscribe( _trade_notifications.process_items ),
				settings_hub.subscribe_default_settings().Select( s => s.alerts ).DistinctUntilChanged().Subscribe( a =>
					alert_links.Disposable = Disposable.Create( a.trade_alerts.Where( t => t.is_enabled )
						.Select( t => link_to_trades( t.predicate.security_criteria, t.predicate.create(), t.sound ) ).ToArray() ) ),
				alert_links
			);
		}

		/// <summary>
		/// Exported as its own part, so consumers of INotificationServiceDataCache get the same
		/// instance that _on_orders updates.
		/// </summary>
		[Export( typeof( INotificationServiceDataCache ) )]
		public INotificationServiceDataCache data_cache => _data_cache;

		public INotifier notifier { get; }

		public IDisposable link_to_activity( IPredicate<Activity> predicate, SoundNotification sound )
		{
			return _activity_notifications.link( predicate, sound );
		}

		public IDisposable link_to_activity( INotificationPredicate<Activity> toast_notification_predicate )
		{
			return _activity_notifications.link( toast_notification_predicate );
		}

		public IDisposable link_to_order( IPredicate<OrderSecurity> predicate, SoundNotification sound )
		{
			return _order_notifications.link( predicate, sound );
		}

		public IDisposable link_to_order( INotificationPredicate<OrderSecurity> toast_notification_predicate )
		{
			return _order_notifications.link( toast_notification_predicate );
		}

		/// <summary>
		/// A null predicate or undefined criteria only logs a warning and returns an empty
		/// disposable, so callers can dispose the result unconditionally.
		/// </summary>
		public IDisposable link_to_trades( SecurityCriteria security_criteria, IPredicate<TradeInfo> predicate, SoundNotification sound )
		{
			if( predicate == null ) {
				_log.Warn( "cannot create trade alert sound because the specified predicate is null." );
				return Disposable.empty;
			}
			if( !security_criteria.is_defined() ) {
				_log.Warn( "cannot create trade alert sound because the specified security criteria is not defined." );
				return Disposable.empty;
			}

			// The caller's predicate is combined with a security check, so the alert ignores
			// trades that the shared feed carries for other alerts' securities.
			var compound_predicate = PredicateBuilder.and<TradeInfo>( predicate,
				PredicateBuilder.create<TradeInfo>( t => ContractPickerModel.security_in_criteria( security_criteria, t.security ) ) );
			var dispose = _trade_notifications.link( compound_predicate, sound );
			// Criteria are counted by value. When the count map reports the key as added, the full
			// key set is republished; a second link with equal criteria only raises the count.
			lock( _trade_lock )
			{
				if( _trade_criteria_refs.increment_adds_key( security_criteria ) ) {
					_reset_trade_readers();
				}
			}
			// Disposing unlinks the alert first, then drops one criteria reference, and
			// republishes the key set when the map reports the key removed.
			return Disposable.Create( () => {
				Disposable.dispose( ref dispose );
				lock( _trade_lock )
				{
					if( _trade_criteria_refs.decrement_removes_key( security_criteria ) ) {
						_reset_trade_readers();
					}
				}
			} );
		}

		public void Dispose()
		{
			Disposable.dispose( ref _dispose );
		}

		private void _reset_trade_readers()
		{
			// The time-and-sales model built in the constructor flattens the clauses of all
			// published criteria into one SecurityCriteria. Callers hold _trade_lock, so
			// publications happen one at a time.
			_trade_criteria_subject.OnNext( _trade_criteria_refs.Keys );
		}

		private void _on_activity( Activity activity )
		{
			_activity_notifications.process_item( activity );
		}

		private void _on_orders( TableUpdate<(SecurityImmutable? security, OrderRecordImmutable), uint> update )
		{
			// The cache is updated before order alerts are evaluated, so anything that reads the
			// cache while alerts are evaluated sees this update's state as the latest entry.
			_data_cache.update( update.as_iincremental() );

			// Added and changed rows are alerted one at a time; removed rows never trigger order
			// alerts.
			foreach( var item in update.added.Concat( update.changed ) ) {
				_order_notifications.process_item( (OrderSecurity)item );
			}
		}

		/// <summary>
		/// Writers copy the maps under _lock and publish the copy by swapping the field. This lets
		/// process_item and process_items iterate a snapshot without locking.
		/// </summary>
		private class NotificationProcessor<T>
		{
			public NotificationProcessor( INotifier toast_notifier )
			{
				_notifier = toast_notifier;
			}

			public IDisposable link( IPredicate<T> predicate, SoundNotification sound )
			{
				sound = sound ?? SoundNotification.empty;
				lock( _lock ) {
					// Each count map is cloned too, so incrementing never mutates a map a
					// concurrent reader may be iterating.
					var trigger_refs = _sound_trigger_refs.ToDictionary( kv => kv.Key, kv => kv.Value.clone() );
					// Linking the same predicate again adds a count for its sound under the
					// existing entry. For example, two links with sound A and one with sound B
					// give A=2 and B=1, and a match plays both sounds.
					trigger_refs.AddOrUpdate(
						predicate,
						p => {
							var sound_refs = new RefCountMap<SoundNotification>();
							// A null sound is stored as SoundNotification.empty; every link and
							// the decrement on dispose use that same key.
							sound_refs.increment( sound ?? SoundNotification.empty );
							return sound_refs;
						},
						( p, sound_refs ) => {
							sound_refs.increment( sound );
						}
					);
					_sound_trigger_refs = trigger_refs;
				}
				return Disposable.Create( () => {
					lock( _lock ) {
						var trigger_refs = _sound_trigger_refs.ToDictionary( kv => kv.Key, kv => kv.Value.clone() );
						// When the predicate's last sound reference goes, the predicate itself is
						// removed and is no longer evaluated.
						var sound_refs = trigger_refs[ predicate ];
						sound_refs.decrement( sound );
						if( sound_refs.Count == 0 ) {
							trigger_refs.Remove( predicate );
						}
						_sound_trigger_refs = trigger_refs;
					}
				} );
			}

			public IDisposable link( INotificationPredicate<T> toaster )
			{
				lock( _lock ) {
					// Equal toast predicates share one counted entry, so they are evaluated once
					// per item.
					var trigger_refs = _toast_trigger_refs.clone();
					trigger_refs.increment( toaster );
					_toast_trigger_refs = trigger_refs;
				}
				return Disposable.Create( () => {
					lock( _lock ) {
						var trigger_refs = _toast_trigger_refs.clone();
						trigger_refs.decrement( toaster );
						_toast_trigger_refs = trigger_refs;
					}
				} );
			}

			public void process_item( T value )
			{
				// Sets merge duplicates, so several predicates naming the same sound add it once.
				var sounds = new HashSet<SoundNotification>();
				var toasts = new HashSet<IToastNotification>();
				foreach( var kv in _sound_trigger_refs ) {
					var predicate = kv.Key;
					if( predicate.trigger( value ) ) {
						sounds.AddRange( kv.Value.Keys );
					}
				}
				foreach( var kv in _toast_trigger_refs ) {
					var notification_predicate = kv.Key;
					var toast_notification = notification_predicate.trigger( value );
					// A toast counts only if the predicate returns one and marks it as passing.
					if( toast_notification != null && toast_notification.pass ) {
						toasts.Add( toast_notification );
					}
				}
				// The notifier is called at most once per item and not at all when nothing
				// matched.
				if( sounds.Count > 0 || toasts.Count > 0 ) {
					_notifier.notify( toasts, sounds );
				}
			}

			public void process_items( IEnumerable<T> source )
			{
				var sounds = new HashSet<SoundNotification>();
				var toasts = new HashSet<IToastNotification>();

				// The field is read once into a local, so the whole batch uses one snapshot even
				// if links change meanwhile.
				Dictionary<IPredicate<T>, RefCountMap<SoundNotification>> sound_trigger_refs = _sound_trigger_refs;
				if( sound_trigger_refs.Count > 0 ) {
					// The source is enumerated once for each map that has entries, so up to twice.
					// All matches from the batch go into one notifier call.
					foreach( var value in source ) {
						foreach( var kv in sound_trigger_refs ) {
							var predicate = kv.Key;
							if( predicate.trigger( value ) ) {
								sounds.AddRange( kv.Value.Keys );
							}
						}
					}
				}

				RefCountMap<INotificationPredicate<T>> toast_trigger_refs = _toast_trigger_refs;
				if( toast_trigger_refs.Count > 0 ) {
					foreach( var value in source ) {
						foreach( var kv in toast_trigger_refs ) {
							var notification_predicate = kv.Key;
							var toast_notification = notification_predicate.trigger( value );
							if( toast_notification != null && toast_notification.pass ) {
								toasts.Add( toast_notification );
							}
						}
					}
				}
				if( sounds.Count > 0 || toasts.Count > 0 ) {
					_notifier.notify( toasts, sounds );
				}
			}

			private readonly INotifier _notifier;
			private Dictionary<IPredicate<T>, RefCountMap<SoundNotification>> _sound_trigger_refs = new Dictionary<IPredicate<T>, RefCountMap<SoundNotification>>();
			private RefCountMap<INotificationPredicate<T>> _toast_trigger_refs = new RefCountMap<INotificationPredicate<T>>();
			private object _lock = new object();
		}

		/// <summary>
		/// Keeps the latest state of each order by key plus a short timestamped history per key,
		/// fed by _on_orders.
		/// </summary>
		private class DataCache : INotificationServiceDataCache
		{
			public IReadOnlyDictionary<uint, List<TimeStampedData<OrderSecurity>>> order_history => _order_history;

			public DateTime last_order_reset_time { get; private set; }

			public bool is_first_order_update { get; private set; }

			internal void update(IIncrementalUpdate<(SecurityImmutable? security, OrderRecordImmutable) , uint> data)
			{
				DateTime time_stamp = DateTime.Now;
				// A removal count equal to the cache size is treated as a full reset: the reset
				// time is stamped and the cache cleared. With an empty cache and no removals this
				// also holds, so the time is restamped then.
				if( data.removed.Count == _order_cache.Count ) {
					last_order_reset_time = time_stamp;
					_order_cache.Clear();
				}
				// True when this update starts filling an empty cache, including right after a
				// reset.
				is_first_order_update = _order_cache.Count == 0 && data.added.Count > 0;

				// If the key has been both removed and added it is a changed order, so push it onto the history.
				// If the key has only been removed it was removed rather than updated, so delete it.
				foreach( var kv in data.removed ) {
					if( data.added.ContainsKey( kv.Key ) ) {
						var value = data.added[ kv.Key ];
						_order_cache[ kv.Key ] = value;
						var history = _order_history[ kv.Key ];
						history.Add( new TimeStampedData<OrderSecurity>( value, time_stamp ) );
						// The oldest entry is dropped once the list reaches _buffer_size. With a
						// size of 10, each history keeps at most 9 entries after an update.
						if( history.Count >= _buffer_size ) {
							history.RemoveAt( 0 );
						}
					} else {
						_order_cache.Remove( kv.Key );
						_order_history.Remove( kv.Key );
					}
				}

				// Take everything new and create or add to an existing buffer.
				// Ignore those marked as changed, they will be recorded by removal above.
				foreach( var kv in data.added ) {
					if( data.removed.ContainsKey( kv.Key ) ) {
						// passed above
					} else {
						_order_cache.Add( kv.Key, kv.Value );
						// A reset clears the cache but not _order_history, so a re-added key
						// appends to its old history instead of starting a new list.
						_order_history.AddOrUpdate( kv.Key,
							k => new List<TimeStampedData<OrderSecurity>>() { new TimeStampedData<OrderSecurity>( kv.Value, time_stamp ) },
							( k, l ) => {
								l.Add( new TimeStampedData<OrderSecurity>( kv.Value, time_stamp ) );
								if( l.Count >= _buffer_size ) {
									l.RemoveAt( 0 );
								}
							} );
					}
				}
			}

			private const int _buffer_size = 10;
			private readonly Dictionary<uint, OrderSecurity> _order_cache = new Dictionary<uint, OrderSecurity>();
			private readonly Dictionary<uint, List<TimeStampedData<OrderSecurity>>> _order_history = new Dictionary<uint, List<TimeStampedData<OrderSecurity>>>();
		}

		private readonly NotificationProcessor<Activity> _activity_notifications;
		private readonly NotificationProcessor<OrderSecurity> _order_notifications;
		private readonly NotificationProcessor<TradeInfo> _trade_notifications;
		private IDisposable _dispose;
		private readonly Subject<IEnumerable<SecurityCriteria>> _trade_criteria_subject = new Subject<IEnumerable<SecurityCriteria>>();
		private readonly RefCountMap<SecurityCriteria> _trade_criteria_refs = new RefCountMap<SecurityCriteria>();
		private readonly object _trade_lock = new object();
		private readonly DataCache _data_cache = new DataCache();
		private readonly NLog.Logger _log = LogManager.GetLogger( "Notification Service" );
	}

	static class NotificationServiceDataCacheExtensions
	{
		/// <summary>
		/// Gets the previous state of the order before the last update.
		/// May return null if a previous order state doesn't exist.
		/// </summary>
		public static OrderSecurity? get_previous_order_state(
			this INotificationServiceDataCache notification_service_data_cache,
			uint key
		)
		{
			// The last entry is the current state, so the previous state is the one before it. An
			// unknown key or a single entry gives null.
			if( notification_service_data_cache.order_history.TryGetValue( key, out var buffer ) && buffer.Count > 1 ) {
				return buffer[ buffer.Count - 2 ].data;
			}
			return null;
		}
	}

	struct TimeStampedData<T>
	{
		public TimeStampedData( T data, DateTime time_stamp )
		{
			this.data = data;
			this.time_stamp = time_stamp;
		}

		public readonly T data;
		public readonly DateTime time_stamp;
	}

	class LicenseAttribute : Attribute
	{
		public LicenseAttribute( LicenseType license_type, string name, string author = null, string email = null,
			string link = null )
		{
			this.license_type = license_type;
			this.name = name;
			this.author = author;
			this.email = email;
			this.link = link;
		}

		public readonly LicenseType license_type;
		public readonly string name;
		public readonly string author;
		public readonly string link;
		public readonly string email;
	}

	class SilenceBufferAttribute : Attribute
	{
		public SilenceBufferAttribute( int start_position )
		{
			this.start_position = start_position;
		}

		public readonly int start_position;
	}

	/// <summary>
	/// Holds at most one sound source, either a built-in sound or a file URI. Setting one of them
	/// to a non-null value first clears both, while setting null clears only that field. Equality
	/// and hashing use both fields, so separately created empty instances compare equal and act as
	/// one key in the count maps and sets above.
	/// </summary>
	[ProtoBuf.ProtoContract]
	class SoundNotification : IEquatable<SoundNotification>
	{
		/// <summary>
		/// Returns a new instance on each read; it works as a shared key only because equality is
		/// by value.
		/// </summary>
		public static SoundNotification empty => new SoundNotification();

		public enum SystemSound
		{
			[License( LicenseType.AttributionLicense, "Game Sound Correct", "sound_author_a",
				"sound_author_a@mail.example", "https://freesound.org/people/sound_author_a" )]
			GameCorrect,
			[License( LicenseType.AttributionLicense, "Game Sound Wrong", "sound_author_a",
				"sound_author_a@mail.example", "https://freesound.org/people/sound_author_a" )]
			GameIncorrect,
			[License( LicenseType.PublicDomain, "Game Over Arcade", "sound_author_b", null,
				"https://freesound.org/people/sound_author_b/sounds/" )]
			GameOverArcade,
			[SilenceBuffer( 100000 )]
			[License( LicenseType.PublicDomain, "Whistle", "sound_author_c", null,
				"https://freesound.org/people/sound_author_c/sounds" )]
			Whistle,
			[License( LicenseType.PublicDomain, "Powerup", "sound_author_d", null,
				"https://freesound.org/people/sound_author_d/sounds/" )]
			Powerup,
			[SilenceBuffer( 130000 )]
			[License( LicenseType.AttributionLicense, "Bell, Counter, A", "sound_author_e of Freesound.org", null,
				"https://sound-author-e.example" )]
			BellCounter,
			[License( LicenseType.PublicDomain, "Cash Register Purchase", "sound_author_f", null,
				"https://freesound.org/people/sound_author_f/sounds/" )]
			CashRegister,
			[License( LicenseType.PublicDomain, "1911 Reload", "sound_author_g", null,
				"https://freesound.org/people/sound_author_d/sounds/" )]
			Reload
		}

		public enum SoundTypeOneofCase
		{
			None = 0,
			System,
			[global::System.ComponentModel.Description( "From File" )]
			Uri
		}

		/// <summary>
		/// Reports which field is set, checking the system sound first. An empty URI string counts
		/// as none.
		/// </summary>
		public SoundTypeOneofCase sound_type_case
		{
			get {
				if( _system_sound.HasValue ) {
					return SoundTypeOneofCase.System;
				}
				if( !string.IsNullOrEmpty( _uri_sound ) ) {
					return SoundTypeOneofCase.Uri;
				}
				return SoundTypeOneofCase.None;
			}
		}

		/// <summary>
		/// The protobuf field numbers identify these members in serialized data, so existing saved
		/// data loads only while they stay unchanged.
		/// </summary>
		[ProtoBuf.ProtoMember( 1 )]
		public SystemSound? system_sound
		{
			get => _system_sound;
			set => _set( ref _system_sound, value );
		}

		[ProtoBuf.ProtoMember( 2 )]
		public string uri_sound
		{
			get => _uri_sound;
			set => _set_ref_type( ref _uri_sound, value );
		}

		public bool Equals( SoundNotification other )
		{
			return
				other != null &&
				_system_sound == other._system_sound &&
				_uri_sound == other._uri_sound;
		}

		public override bool Equals( object obj )
		{
			return Equals( obj as SoundNotification );
		}

		public override int GetHashCode()
		{
			// A null system sound hashes to zero through Nullable, and a null URI is mapped to
			// zero explicitly.
			return briribex.utils.EqualityComparer.auto_phase(
				_system_sound.GetHashCode(),
				_uri_sound?.GetHashCode() ?? 0
			);
		}

		private void _set<T>(ref T? field, T? value) where T : struct
		{
			if( value.HasValue ) {
				_clear_values();
			}
			field = value;
		}

		private void _set_ref_type<T>( ref T field, T value ) where T : class
		{
			if( value != null ) {
				_clear_values();
			}
			field = value;
		}

		private void _clear_values()
		{
			_system_sound = null;
			_uri_sound = null;
		}

		private SystemSound? _system_sound;
		private string _uri_sound;
	}
}
