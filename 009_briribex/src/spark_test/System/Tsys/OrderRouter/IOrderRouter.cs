/*
 * Event-argument types for order changes and gateway-connection changes, plus a static factory
 * that builds an IOrderRouter for the chosen back end from one shared options object.
 * CreateOrderRouter maps the enum to the Spark or OpenApi constructor. The options carry the user
 * identity, the logger, a data path and settings for each back end.
 */
using briribex;
using QUAREVIA;
using spark_test.System.Tsys.Common;
using System;

namespace spark_test.System.Tsys.OrderRouter
{
    public class OrderChangedEventArgs : EventArgs
    {
        public IOrder Order { get; set; }
    }

    public class GwConnectionStatusChangedEventArgs : EventArgs
    {
        public eConnectionStatus Status { get; set; }
    }

    public static class OrderRouterFactory
    {
        public static IOrderRouter CreateOpenApiOrderRouter(OrderRouterOptions opts)
        {
            return new OpenApi.OpenApiOrderRouter(opts);
        }

        public static IOrderRouter CreateSparkOrderRouter(OrderRouterOptions opts)
        {
            return new Spark.SparkOrderRouter(opts);
        }

        /// <summary>
        /// Unknown, and any integer cast to RouterTypeEnum outside the named values, falls to
        /// default and throws ArgumentOutOfRangeException carrying the rejected value.
        /// </summary>
        public static IOrderRouter CreateOrderRouter(RouterTypeEnum kind, OrderRouterOptions opts)
        {
            switch (kind)
            {
                case RouterTypeEnum.Spark:
                    return CreateSparkOrderRouter(opts);
                case RouterTypeEnum.OpenApi:
                    return CreateOpenApiOrderRouter(opts);
                case RouterTypeEnum.Unknown:
                default:
                    throw new ArgumentOutOfRangeException(nameof(kind), kind, null);
            }
        }

        public enum RouterTypeEnum
        {
            Spark,
            OpenApi,
            Unknown
        }

        public class OrderRouterOptions
        {
            public string UserName { get; set; } = string.Empty;

            public uint UserId { get; set; }

            public string DataFilePath { get; set; } = string.Empty;

            public Logger Logger { get; set; }

            /// <summary>
            /// SparkOptions holds no settings; OpenApiOptions carries a CQGCEL instance in Api.
            /// </summary>
            public SparkOptions Spark { get; set; }

            public OpenApiOptions OpenApi { get; set; }

            public class SparkOptions
            {
            }

            public class OpenApiOptions
            {
                public CQGCEL Api { get; set; }
            }
        }
    }
}
