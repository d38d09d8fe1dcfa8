using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading.Tasks;
using Amazon.S3;
using briribex.api;
using pelvario.config;

namespace briribex.history
{
    /// <summary>
    /// The market data bucket ("cme-briribex-datamine") holds one file per kind (MBO: FIX lines, TICK2:
    /// delimited HistoryRows), day, mic, symbol and security type, keyed
    /// "yyyy/MM/dd/KIND_yyyyMMdd_MIC_SYMBOL_TYPE.gz", in S3. The client takes its endpoint, region and
    /// credentials from the AWS SDK's own settings (AWS_ENDPOINT_URL_S3, AWS_REGION, AWS_ACCESS_KEY_ID,
    /// AWS_SECRET_ACCESS_KEY or ~/.aws), with path-style addressing so that an endpoint such as
    /// http://127.0.0.1:4568 (stubs/s3) works.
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

        public static AmazonS3Client client() => new AmazonS3Client(new AmazonS3Config { ForcePathStyle = true });

        public bool exists(string key)
        {
            try { using (var s3 = client()) s3.GetObjectMetadataAsync(_bucket, key).GetAwaiter().GetResult(); return true; }
            catch (AmazonS3Exception e) when (e.StatusCode == HttpStatusCode.NotFound) { return false; }
        }

        /// <summary>The object as a stream, unzipped when its key ends with .gz.</summary>
        public async Task<Stream> download(string key)
        {
            var s = new MemoryStream();
            using (var s3 = client())
            using (var o = await s3.GetObjectAsync(_bucket, key))
                await o.ResponseStream.CopyToAsync(s);
            s.Position = 0;
            return key.EndsWith(".gz") ? new GZipStream(s, CompressionMode.Decompress) : s;
        }
    }

    /// <summary>Puts objects into an S3 bucket (see DataDownloader).</summary>
    class DataUploader
    {
        public readonly string bucket_name;

        public DataUploader(string bucket) { bucket_name = bucket; }

        /// <summary>Stores the whole stream (from its start) under the key.</summary>
        public async Task upload_s3(string key, Stream data)
        {
            data.Position = 0;
            // One signed body, not aws-chunked: the stand-in (stubs/s3) would store the chunk framing as data.
            using (var s3 = DataDownloader.client())
                await s3.PutObjectAsync(new Amazon.S3.Model.PutObjectRequest { BucketName = bucket_name, Key = key, InputStream = data, AutoCloseStream = false, UseChunkEncoding = false });
        }
    }
}
