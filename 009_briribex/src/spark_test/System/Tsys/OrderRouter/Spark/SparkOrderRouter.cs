/*
 * Spark back end of IOrderRouter. It opens a ServiceContext, locates the OrderService that
 * SparkOrder uses for cancellation, and owns the OrderBook in which each created order is counted.
 * Instances are built only through OrderRouterFactory, since the constructor is internal.
 */
using System;
using System.Threading.Tasks;
using briribex;
using briribex.api.core;
using briribex.api.orderman;
using spark_test.System.Tsys.Common;
using spark_test.System.Tsys.MarketData;
using spark_test.System.Tsys.OrderRouter.Common;

namespace spark_test.System.Tsys.OrderRouter.Spark
{
    partial class SparkOrderRouter : IOrderRouter
    {
        // Private members

        // User
        private readonly (string, uint) _user;

        // Gateway wrapper api
        private readonly ServiceContext _context;
        private readonly OrderService _orderService;
        private readonly Logger _logger;
        private IDisposable _ordersSub;
        
        // Initializer
        internal SparkOrderRouter(OrderRouterFactory.OrderRouterOptions opts)
        {
            _context = new ServiceContext();
            _orderService = _context.locate<OrderService>(string.Empty);
            _user = (opts.UserName, opts.UserId);
            _logger = opts.Logger;
            // The book is created here, before any order exists, because SparkOrder's constructor
            // casts this property to OrderBook.
            OrderBook = new OrderBook(_logger);
            Status = ModuleStatus.Created;
        }

        public async Task Start()
        {
        }

        // Loop control
        private bool _stopRequested;

        public void RequestStop()
        {
            _stopRequested = true;
        }

        
        public ModuleStatus Status { get; private set; }
        
        /// <summary>
        /// Stop is requested before the context and the order service are disposed, and the orders
        /// subscription is released last; _ordersSub may be null, hence the null-conditional call.
        /// </summary>
        public void Dispose()
        {
            RequestStop();
            Stop();
            _context.Dispose();
            _orderService.Dispose();
            _ordersSub?.Dispose();
        }

        public IOrder CreateOrder(PlacementInfo place)
        {
            // Each order is counted in the book as soon as it is constructed.
            var result = new SparkOrder(this, _logger, place);
            OrderBook.CountOrder(result);
            return result;
        }

        public IOrderBook OrderBook { get; }

        public event EventHandler<GwConnectionStatusChangedEventArgs> GwConnectionStatusChanged;
        public event EventHandler<OrderChangedEventArgs> OrderChanged;


        internal OrderService OrderService => _orderService;
    }

    internal class OrderEventArgs : EventArgs
    {
        public uint request_id { get; set; }
        public OrderRecordImmutable order { get; set; }
    }
}
