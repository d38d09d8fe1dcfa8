// For job tests (not a test itself): runs the back-end stand-in bin/sparkd on a free loopback port for the life of
// the object. The sparkd conf and the client conf are copies of stubs/sparkd/sparkd.conf and client.conf in a
// temporary folder with that port; a client joins with `-ConfigServer <client_conf>`. Its gateway listens on another
// free port (gateway_port) with the certificate every test sparkd shares (certificate), which this process trusts from
// its start (SSL_CERT_FILE). Dispose kills sparkd.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;

namespace tests
{
    public sealed class Sparkd : IDisposable
    {
        public readonly int port;
        public readonly int gateway_port;
        public static readonly string certificate = Path.Combine(Path.GetTempPath(), "sparkd-tests-gateway.pem");
        public readonly string client_conf;
        public readonly string root;
        readonly string _dir;
        readonly Process _process;
        readonly List<string> _output = new List<string>();

        /// <summary>OpenSSL reads SSL_CERT_FILE from the native environment. setenv is not safe beside other threads, so it is
        /// set once, as this assembly loads, before any test has started a thread.</summary>
        [ModuleInitializer]
        internal static void trust_the_gateway() => setenv("SSL_CERT_FILE", certificate, 1);

        [DllImport("libc")] static extern int setenv(string name, string value, int overwrite);

        /// <summary>The repository's folder (the one holding briribex.slnx), above the tests' output.</summary>
        internal static string repository()
        {
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "briribex.slnx"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            return root;
        }

        /// <summary>Loopback ports free now, all different.</summary>
        internal static int[] free_ports(int count)
        {
            var probes = Enumerable.Range(0, count).Select(_ => new TcpListener(IPAddress.Loopback, 0)).ToList();
            probes.ForEach(p => p.Start());
            var ports = probes.Select(p => ((IPEndPoint)p.LocalEndpoint).Port).ToArray();
            probes.ForEach(p => p.Stop());
            return ports;
        }

        public Sparkd(int timeout_seconds = 30)
        {
            root = repository();
            var ports = free_ports(2);
            (port, gateway_port) = (ports[0], ports[1]);
            _dir = Directory.CreateTempSubdirectory("sparkd-").FullName;
            string conf(string name)
            {
                var text = Regex.Replace(File.ReadAllText(Path.Combine(root, "stubs", "sparkd", name)), @"^(\s*(my_port|parent_port|port)\s+\d+\s*=\s*)\d+",
                    m => m.Groups[1].Value + (m.Groups[2].Value == "port" ? gateway_port : port), RegexOptions.Multiline);
                text = Regex.Replace(text, @"^(\s*certificate\s+\d+\s*=\s*)"".*""", m => m.Groups[1].Value + $"\"{certificate}\"", RegexOptions.Multiline);
                File.WriteAllText(Path.Combine(_dir, name), text);
                return Path.Combine(_dir, name);
            }
            var server_conf = conf("sparkd.conf");
            client_conf = conf("client.conf");

            var ready = new ManualResetEventSlim();
            var start = new ProcessStartInfo(Path.Combine(root, "bin", "sparkd"), new[] { "run", "-ConfigServer", server_conf })
            {
                RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false, WorkingDirectory = root,
            };
            _process = new Process { StartInfo = start };
            DataReceivedEventHandler keep = (_, e) =>
            {
                if (e.Data == null) return;
                lock (_output) _output.Add(e.Data);
                if (e.Data.StartsWith("sparkd: ready")) ready.Set();
            };
            _process.OutputDataReceived += keep;
            _process.ErrorDataReceived += keep;
            _process.Start();
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            var until = DateTime.UtcNow.AddSeconds(timeout_seconds);
            while (!ready.Wait(100) && !_process.HasExited && DateTime.UtcNow < until) { }
            if (!ready.IsSet || !accepts())
            {
                Dispose();
                throw new InvalidOperationException($"bin/sparkd did not come up on port {port}:\n{output}");
            }
        }

        bool accepts()
        {
            try { using var c = new TcpClient(); c.Connect(IPAddress.Loopback, port); return true; }
            catch (SocketException) { return false; }
        }

        /// <summary>What sparkd wrote so far (stdout and stderr).</summary>
        public string output { get { lock (_output) return string.Join("\n", _output); } }

        public void Dispose()
        {
            if (!_process.HasExited) { _process.Kill(); _process.WaitForExit(5000); }
            _process.Dispose();
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }
    }
}
