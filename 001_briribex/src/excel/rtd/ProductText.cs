using briribex.api;

namespace briribex.excel.rtd
{
    /// <summary>Product (symbol, security type, exchange) from and to the text a sheet holds.</summary>
    public static class ProductText
    {
        extension(Product)
        {
            /// <summary>Names as Utilities.parse_venue and parse_security_type read them; one that does not parse stays Unset.</summary>
            public static Product parse(string symbol, string security_type, string exchange)
            {
                Utilities.parse_venue(exchange ?? "", out var venue);
                Utilities.parse_security_type(security_type ?? "", out var type);
                return new Product { Symbol = symbol ?? "", Type = type, Exchange = venue };
            }
        }

        /// <summary>The product as its protobuf JSON text.</summary>
        public static string product_to_string(this Product product) => product.ToString();
    }
}
