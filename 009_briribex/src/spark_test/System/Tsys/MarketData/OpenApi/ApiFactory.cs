/*
 * Creates the API COM object from a fixed class ID on the first read of ApiInstance and caches it
 * statically, so later reads return that object.
 */
using QUAREVIA;
using System;
using System.Runtime.InteropServices;

namespace spark_test.System.Tsys.MarketData.OpenApi
{
    public static class ApiFactory
    {
        private static QUAREVIA.CQGCEL? _apiInstance = null;

        public static CQGCEL? ApiInstance
        {
            get
            {
                var guid = new Guid("66788B5C-4C99-4663-84C2-7DEDF4EA30F8");
                return _apiInstance ??= (CQGCEL)Activator.CreateInstance(Type.GetTypeFromCLSID(guid));
            }
        }
    }
}
