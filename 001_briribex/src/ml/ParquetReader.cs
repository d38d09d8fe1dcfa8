using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace briribex.ml
{
    /// <summary>Reads the rows of a Parquet file into T's public fields, matched to the columns by name.</summary>
    public static class ParquetReader<T> where T : new()
    {
        public static IEnumerable<T> read_values(string filepath)
        {
            using var stream = File.OpenRead(filepath);
            var table = Parquet.Serialization.ParquetSerializer.DeserializeUntypedAsync(stream).GetAwaiter().GetResult();
            var fields = typeof(T).GetFields();
            return table.Data.Select(row =>
            {
                object record = new T();
                foreach (var f in fields)
                    if (row.TryGetValue(f.Name, out var value) && value != null)
                        f.SetValue(record, Convert.ChangeType(value, f.FieldType));
                return (T)record;
            }).ToList();
        }
    }
}
