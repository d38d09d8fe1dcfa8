/*
 * Builds position services from a chosen kind and a set of options. Only the Spark kind yields a
 * service, a SparkPositionService built from the options. The Unknown kind and any undefined enum
 * value throw ArgumentOutOfRangeException.
 */
using System;
using spark_test.System.Tsys.PositionService.Spark;
using briribex;

namespace spark_test.System.Tsys.PositionService
{
    public static class PositionFactory
    {
        public enum PositionTypeEnum
        {
            Spark,
            Unknown
        }

        /// <summary>
        /// Carries the user name and id, a data file path and a logger. The string properties
        /// default to empty and the logger defaults to null.
        /// </summary>
        public class PositionOptions
        {
            public string UserName { get; set; } = string.Empty;
            public uint UserId { get; set; } // typically will be located locally
            public string DataFilePath { get; set; } = string.Empty;
            public Logger Logger { get; set; }
        }

        static private IPositionService CreateSparkPositionService(PositionOptions opts)
            => new SparkPositionService(opts);
        
        /// <summary>
        /// Dispatches on kind. The Unknown branch and the default branch both throw, so callers
        /// must pass Spark to get a service.
        /// </summary>
        static public IPositionService CreatePositionService(PositionTypeEnum kind, PositionOptions opts)
        {
            switch (kind)
            {
                case PositionTypeEnum.Spark:
                    return CreateSparkPositionService(opts);
                case PositionTypeEnum.Unknown:
                    throw new ArgumentOutOfRangeException(nameof(kind), kind, null);
                default:
                    throw new ArgumentOutOfRangeException(nameof(kind), kind, null);
            }
        }
    }
}
