using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using briribex.api;
using pelvario.config;

namespace briribex.history
{
    /// <summary>
    /// The market data bucket ("cme-briribex-datamine") holds one file per kind (MBO: FIX lines, TICK2:
    /// delimited HistoryRows), day, mic, symbol and security type, keyed
    /// "yyyy/MM/dd/KIND_yyyyMMdd_MIC_SYMBOL_TYPE.gz". A bucket is the directory of its name under the
    /// configured data path; keys are paths inside it.
    /// </summary>
    class DataDownloader
    {
        readonly string _prefix;
        readonly string _bucket;

        public DataDownloader(string prefix, string bucket)
        {
            _prefix = prefix;
            _bucket = bucket;
        }

        public static string config_data_path => Configuration.get<config.System>().data_path;

        public static string data_path_no_config_path(DateTime dt) => dt.ToString("yyyy/MM/dd/");

        public static string data_path(DateTime dt) => config_data_path + "/" + data_path_no_config_path(dt);

        public static string file_name(string prefix, DateTime dt, CMEMics mic, string sym, SecurityType sectype)
            => $"{prefix}_{dt:yyyyMMdd}_{mic}_{sym}_{sectype}.gz";

        public string key(DateTime dt, CMEMics mic, string sym, SecurityType sectype)
            => data_path_no_config_path(dt) + file_name(_prefix, dt, mic, sym, sectype);

        public string path(string key) => Path.Combine(config_data_path ?? "", _bucket, key);

        /// <summary>The object as a stream, unzipped when its key ends with .gz.</summary>
        public Task<Stream> download(string key)
        {
            Stream s = File.OpenRead(path(key));
            return Task.FromResult(key.EndsWith(".gz") ? new GZipStream(s, CompressionMode.Decompress) : s);
        }
    }

    /// <summary>Puts objects into a bucket of the data path (see DataDownloader).</summary>
    class DataUploader
    {
        public readonly string bucket_name;

        public DataUploader(string bucket) { bucket_name = bucket; }

        /// <summary>Stores the whole stream (from its start) under the key.</summary>
        public async Task upload_s3(string key, Stream data)
        {
            var p = new DataDownloader(null, bucket_name).path(key);
            Directory.CreateDirectory(Path.GetDirectoryName(p));
            data.Position = 0;
            using (var f = File.Create(p)) await data.CopyToAsync(f);
        }
    }
}
