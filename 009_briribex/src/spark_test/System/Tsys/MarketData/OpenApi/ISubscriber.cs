/*
 * Receives QUAREVIA expression callbacks, each tagged with a request id, plus error text and
 * connection status changes; its methods mirror the _ICQGCELEvents delegates, with an index passed
 * for inserted, removed and updated expressions.
 */
using briribex.api.core;
using QUAREVIA;

namespace spark_test.System.Tsys.MarketData.OpenApi
{
    interface ISubscriber
    {
        void expression_resolved(string request_id, QUAREVIAExpression quarevia_expression);
        void expression_added(string request_id,  QUAREVIAExpression quarevia_expression);
        void expression_inserted(string request_id, QUAREVIAExpression quarevia_expression, int index);
        void expression_removed(string request_id, QUAREVIAExpression quarevia_expression, int index);
        void expression_updated(string request_id, QUAREVIAExpression quarevia_expression, int index);
        void on_error(string errorMessage);
        void connection_status_changed(eConnectionStatus new_status);
    }
}
