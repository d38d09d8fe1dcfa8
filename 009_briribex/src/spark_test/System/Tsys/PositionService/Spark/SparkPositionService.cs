/*
 * Position service backed by the briribex ServiceContext. The constructor locates the admin and
 * position services and records the user and the logger. get_account_id resolves an account name
 * through the admin service with a bounded wait. get_initial_position reads start-of-day positions
 * from a dictionary keyed by value-compared PositionId. Dispose requests a stop, then tears down
 * the context, the position service and any data subscription.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using briribex;
using briribex.api.admin;
using briribex.api.core;
using briribex.api.position;
using briribex.tests;
using spark_test.System.Tsys.Common;

namespace spark_test.System.Tsys.PositionService.Spark
{
    partial class SparkPositionService : IPositionService, IModule, IDisposable
    {
        private readonly (string name, uint id) _user;
        private readonly ServiceContext _context;
        private readonly briribex.api.position.PositionService _position_service;
        private readonly AdminService _admin_service;
        private readonly briribex.Logger _logger;
        /// <summary>
        /// Optional. Dispose uses a null-conditional call, so it may never be assigned.
        /// </summary>
        private IDisposable _position_data_sub;
        
        private bool _stop_requested;
        private bool _position_service_ready;
        
        public event EventHandler<PositionChangedEventArgs> position_changed;

        private static readonly PositionIdEqualityComparer _comparer = new PositionIdEqualityComparer();
        /// <summary>
        /// Uses the shared comparer so lookups match on security and account id, not on object
        /// identity.
        /// </summary>
        private readonly ConcurrentDictionary<PositionId, TsysPosition> _initial_position
            = new ConcurrentDictionary<PositionId, TsysPosition>(_comparer);

        internal SparkPositionService(PositionFactory.PositionOptions opts)
        {
            // The admin and position services both come from this one context, so they are located
            // right after it is created.
            _context = new ServiceContext();
            _admin_service = _context.locate<AdminService>();
            _position_service = _context.locate<briribex.api.position.PositionService>();
            _user = (opts.UserName, opts.UserId);
            _logger = opts.Logger;
            Status = ModuleStatus.Created;
        }
        /// <summary>
        /// Completes at once. No work is started here.
        /// </summary>
        public async Task Start()
        {
            await Task.CompletedTask;
        }
        
        /// <summary>
        /// Returns 0 both on timeout and when the account is not found, so callers cannot tell the
        /// two apart. 0 is never returned for a found account unless its Id is 0.
        /// </summary>
        public uint get_account_id(string account_name)
        {   
            Log.Testing.info("Getting account data from admin service.");
               
            var task = AdminUtilities.get_account_data(_admin_service, account_name);
            // The wait is capped at 3000 ms; if the task hasn't finished by then, the account
            // is treated as not found.
            if (!task.Wait(3000))
            {
                return 0;
            }
            var account_result = task.Result;
            if (account_result != null) // found
            {
                return account_result.Value.Id;
            }
            return 0;
        }
        
        /// <summary>
        /// Returns null when no start-of-day position is stored for the key.
        /// </summary>
        public TsysPosition get_initial_position(PositionId position_id)
        {
            // fetch sod position
            if (!_initial_position.TryGetValue(position_id, out var position))
            {
                return null;
            }

            return position;
        }
        public void RequestStop() => _stop_requested = true;

        public ModuleStatus Status { get; private set; }
        /// <summary>
        /// The stop flag is set before Stop runs. The subscription is disposed last and only if it
        /// is present.
        /// </summary>
        public void Dispose()
        {
            RequestStop();
            Stop();
            _context.Dispose();
            _position_service.Dispose();
            _position_data_sub?.Dispose();
        }
    }
}
