// For job tests (not a test itself): runs the S3 stand-in (stubs/s3, s3rver; `npm ci` there first) on a free loopback
// port over a temporary folder for the life of the object, and points the AWS SDK settings of this process, and so of
// the programs it starts, at it (AWS_ENDPOINT_URL_S3, AWS_REGION, AWS_ACCESS_KEY_ID, AWS_SECRET_ACCESS_KEY). Dispose kills it.
using System;
using System.Diagnostics;
using System.IO;

namespace tests
{
    public sealed class S3 : IDisposable
    {
        readonly string _dir;
        readonly Process _process;

        public S3()
        {
            var root = Sparkd.repository();
            var port = Sparkd.free_ports(1)[0];
            _dir = Directory.CreateTempSubdirectory("s3-").FullName;
            _process = Process.Start(new ProcessStartInfo("node", new[] { "start.js", _dir, port.ToString() })
            {
                RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false, WorkingDirectory = Path.Combine(root, "stubs", "s3"),
            });
            var line = _process.StandardOutput.ReadLineAsync();
            if (!line.Wait(30000) || line.Result?.StartsWith("listening") != true)
            {
                var error = _process.HasExited ? _process.StandardError.ReadToEnd() : "";
                Dispose();
                throw new InvalidOperationException($"stubs/s3 did not come up on port {port}: {error}");
            }
            foreach (var (name, value) in new[] { ("AWS_ENDPOINT_URL_S3", $"http://127.0.0.1:{port}"), ("AWS_REGION", "us-east-1"), ("AWS_ACCESS_KEY_ID", "S3RVER"), ("AWS_SECRET_ACCESS_KEY", "S3RVER") })
                Environment.SetEnvironmentVariable(name, value);
        }

        public void Dispose()
        {
            if (!_process.HasExited) { _process.Kill(); _process.WaitForExit(5000); }
            _process.Dispose();
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }
    }
}
