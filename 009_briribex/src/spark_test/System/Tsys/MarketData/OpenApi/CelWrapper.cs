/*
 * Keeps one shared connection object and fans its events out to subscribers. Callers get the
 * single instance through get_instance, register with start_cel, then call request_expression,
 * which returns an id that _expression_requests maps to the requesting subscriber. Expression
 * events (resolved, added, inserted, removed, updated) are looked up by id, stored in
 * _id_expression and forwarded only to the subscriber that made the request. Errors and connection
 * status changes go to every registered subscriber. remove_expression can only act on an id once
 * an expression object has been stored for it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using QUAREVIA;

namespace spark_test.System.Tsys.MarketData.OpenApi
{
    [Obsolete("Don't use this class, use IMarketData & MarketDataFactory")]
    internal partial class CelWrapper
    {
        private static CelWrapper _instance;
        /// <summary>
        /// start_cel and request_expression both call initialize_cel while this is still null.
        /// </summary>
        private CQGCEL _cel;
        /// <summary>
        /// Set true by quareviaCEL_CELStarted; request_expression tests _cel.IsStarted rather than
        /// this flag.
        /// </summary>
        public bool is_started { get; set; }
        public eConnectionStatus connection_status { get; set; }

        /// <summary>
        /// Receives the broadcast errors and status changes; start_cel keeps it free of duplicates.
        /// </summary>
        private readonly List<ISubscriber> _subscribers = new List<ISubscriber>();

        /// <summary>
        /// Maps the id returned by RequestExpression to the subscriber that asked for it; events
        /// for ids not in this map are ignored.
        /// </summary>
        private readonly Dictionary<string, ISubscriber> _expression_requests = new Dictionary<string, ISubscriber>();

        /// <summary>
        /// Written only by the expression event handlers, so an id appears here after the first
        /// event for it arrives.
        /// </summary>
        private readonly Dictionary<string, QUAREVIAExpression> _id_expression = new Dictionary<string, QUAREVIAExpression>();

        private CelWrapper()
        {

        }

        /// <summary>
        /// Creates the instance on the first call, and every later call returns that same object.
        /// </summary>
        public static CelWrapper get_instance()
        {
            if (_instance == null)
            {
                _instance = new CelWrapper();
            }

            return _instance;
        }

        public void start_cel(ISubscriber subscriber)
        {
            // The Contains check stops a subscriber being added twice, so it receives each
            // broadcast once.
            if (!_subscribers.Contains(subscriber))
            {
                _subscribers.Add(subscriber);
            }
            if (_cel == null)
            {
                initialize_cel();
            }
        }

        private void quareviaCEL_CELStarted()
        {
            is_started = true;
        }

        private void quareviaCEL_DataError(object error, string errorDescription)
        {
            foreach (var subscriber in _subscribers)
            {
                subscriber.on_error(errorDescription);
            }
        }

        private void cgqCEL_DataConnectionStatusChanged(eConnectionStatus new_status)
        {
            connection_status = new_status;
            foreach (var subscriber in _subscribers)
            {
                subscriber.connection_status_changed(new_status);
            }
        }

        public string request_expression(ISubscriber subscriber, List<FormulaAlias> expression_formulas, int request_range)
        {
            // Stays empty when no request is made, so callers get "" after the subscriber has been
            // told of the error.
            var request_id = "";
            if (_cel == null)
            {
                initialize_cel(); 
            }

            // The property pattern is false if _cel is still null after initialization or not
            // started yet; then no request is sent.
            if (_cel is { IsStarted: true })
            {
                request_id = make_expression_request(subscriber, expression_formulas, request_range);
            }
            else
            {
                subscriber.on_error("Cel is not started");
            }

            return request_id;
        }

        private string make_expression_request(ISubscriber subscriber, List<FormulaAlias> expression_formulas,
            int request_range)
        {
            var request = _cel.CreateExpressionRequest();
            request.SessionsFilter = 31;
            request.Continuation = eTimeSeriesContinuationType.tsctActive;
            request.EqualizeCloses = true;
            request.RangeStart = 0;
            // The range runs from 0 to the caller's value, for example request_range 100 gives
            // RangeStart 0 and RangeEnd 100.
            request.RangeEnd = request_range;
            request.SubscriptionLevel = eTimeSeriesSubscriptionLevel.tslEachTick;
            request.UpdatesEnabled = true;
            request.IntradayPeriod = 1;
            foreach (var formula_alias in expression_formulas)
            {
                // Each alias names its formula's sub-expression within the one request.
                request.AddSubExpression(formula_alias.formula, formula_alias.alias);
            }

            var request_id = _cel.RequestExpression(request).Id;

            // Recorded after the request is sent; a repeated id would replace the earlier
            // subscriber.
            _expression_requests[request_id] = subscriber;
            return request_id;
        }

        public void remove_expression(ISubscriber subscriber, string request_id)
        {
            // Looks in _id_expression, so an id whose expression has had no event yet reaches the
            // error branch instead of being removed.
            if (_id_expression.TryGetValue(request_id, out var expression))
            {
                _cel.RemoveExpression(expression);
                _expression_requests.Remove(request_id);
                _id_expression.Remove(request_id);
            }
            else
            {
                subscriber.on_error("Subscriber doesn\'t have expression request: " + request_id);
            }
        }

        private void quareviaCEL_ExpressionResolved(QUAREVIAExpression quarevia_expression, QUAREVIAError quarevia_error)
        {
            var expression_id = quarevia_expression.Id;
            // Events for ids not created by make_expression_request stop here.
            if (!_expression_requests.TryGetValue(expression_id, out var subscriber)) return;
            // A null error means the expression resolved, so it is stored and handed to the
            // subscriber; otherwise only the description is passed on.
            if (quarevia_error == null)
            {
                _id_expression[expression_id] = quarevia_expression;
                subscriber.expression_resolved(expression_id, quarevia_expression);
            }
            else
            {
                subscriber.on_error(quarevia_error.Description);
            }
        }

        private void quareviaCEL_ExpressionAdded(QUAREVIAExpression quarevia_expression)
        {
            var expression_id = quarevia_expression.Id;
            if (!_expression_requests.TryGetValue(expression_id, out var subscriber)) return;
            _id_expression[expression_id] = quarevia_expression;
            subscriber.expression_added(expression_id, quarevia_expression);
        }

        private void quareviaCEL_ExpressionInserted(QUAREVIAExpression quarevia_expression, int index)
        {
            var expression_id = quarevia_expression.Id;
            if (!_expression_requests.TryGetValue(expression_id, out var subscriber)) return;
            _id_expression[expression_id] = quarevia_expression;
            subscriber.expression_inserted(expression_id, quarevia_expression, index);
        }

        private void quareviaCEL_ExpressionRemoved(QUAREVIAExpression quarevia_expression, int index)
        {
            var expression_id = quarevia_expression.Id;
            if (!_expression_requests.TryGetValue(expression_id, out var subscriber)) return;
            // The removed event stores the expression too, the same as the added, inserted and
            // updated handlers.
            _id_expression[expression_id] = quarevia_expression;
            subscriber.expression_removed(expression_id, quarevia_expression, index);
        }

        private void quareviaCEL_ExpressionUpdated(QUAREVIAExpression quarevia_expression, int index)
        {
            var expression_id = quarevia_expression.Id;
            if (!_expression_requests.TryGetValue(expression_id, out var subscriber)) return;
            _id_expression[expression_id] = quarevia_expression;
            subscriber.expression_updated(expression_id, quarevia_expression, index);
        }

        public void unsubscribe(ISubscriber subscriber)
        {
            // Does nothing for an unknown subscriber; entries already mapped to it in
            // _expression_requests are left in place.
            if (_subscribers.Contains(subscriber))
            {
                _subscribers.Remove(subscriber);
            }
        }
    }
}
