/*
 * Worksheet helpers around the API RTD server. One builds a product qualifier string and one opens
 * an RTD topic for a service method. The unpack functions turn a string reference produced by that
 * server into cell data.
 */
using System.Linq;

using ExcelDna.Integration;
using briribex.api;

namespace briribex.excel.rtd
{
    public class Subscribe
    {

        #region helpers

        [ExcelFunction(Category = "spark", Description = "Make a qualifier from some strings")]
        public static object spark_product_to_string(string symbol, string security_type, string exchange)
        {
            var product = Product.parse(symbol, security_type, exchange);
            return product.product_to_string();
        }

        [ExcelFunction(Category = "spark", Description = "Subscribe to BRIRIBEX Spark API Service")]
        public static object spark_api_subscribe(string service_type, string method_name, object parameters)
        {
            var tokens = Utilities.get_tokens(parameters);
            // Inserting at index 0 twice puts service_type first, then method_name, then the
            // parameter tokens; for example, (svc, m, [a, b]) gives svc, m, a, b.
            tokens.Insert(0, method_name);
            tokens.Insert(0, service_type);

            return XlCall.RTD(typeof(APIRTDServer).FullName, null, tokens.ToArray());
        }

        #endregion

        #region unpacking

        [ExcelFunction(Category = "spark", Description = "Unpacks BRIRIBEX Spark data from a GUID reference")]
        public static object spark_unpack(object reference)
        {
            // A reference that cannot be resolved is returned as given.
            return (Subscribe.unpack(reference, out object data) ? data : reference);
        }

        public static bool unpack(object reference, out object data)
        {
            data = null;

            // Only string references are looked up; formatters render themselves without headers,
            // and any other result goes through DataParser.scatter_data.
            if (reference is string && APIRTDServer.retrieve(reference.ToString(), out object result))
            {
                if (result is IExcelFormatter ief)
                    data = ief.format();
                else
                    data = DataParser.scatter_data(result);

                return true;
            }

            return false;
        }

        #endregion
    }
}
