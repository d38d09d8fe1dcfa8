// Stand-in for the back end (sparkd): `sparkd run -ConfigServer <conf> [-data <file>]` brings up a ServiceContext on
// the libspark stand-in (its quickbus node listens on 127.0.0.1 at the conf's QuickbusNodeCfg my_port) and serves every
// service class of this folder (each derives from the project's server base and takes (ServiceContext, Store)) until
// Ctrl+C or SIGTERM. The data file defaults to sparkd.data.json beside the program (a copy of stubs/sparkd/data.json).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using briribex;
using briribex.api.core;

namespace sparkd
{
    static class Program
    {
        static int Main(string[] args)
        {
            briribex.utils.BRIRIBEXNativeMethods.provide_command_line(args, args.Length);
            var rest = BRIRIBEX.remove_config_arg(args).ToList();
            if (rest.FirstOrDefault() != "run")
            {
                Console.Error.WriteLine("usage: sparkd run -ConfigServer <conf> [-data <file>]");
                return 1;
            }
            var at = rest.IndexOf("-data");
            var data = at > 0 && at + 1 < rest.Count ? rest[at + 1] : Path.Combine(AppContext.BaseDirectory, "sparkd.data.json");
            var port = (int)pelvario.config.Configuration.get<briribex.config.QuickbusNodeCfg>().my_port;
            if (port == 0)
            {
                Console.Error.WriteLine("sparkd: the conf gives no [briribex.config.QuickbusNodeCfg] my_port to listen on");
                return 1;
            }
            try { var probe = new TcpListener(IPAddress.Loopback, port); probe.Start(); probe.Stop(); }
            catch (SocketException e)
            {
                Console.Error.WriteLine($"sparkd: cannot listen on 127.0.0.1:{port}: {e.Message}");
                return 1;
            }

            var store = Store.load(data);
            var context = new ServiceContext();
            var services = typeof(Program).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && typeof(ApiServer).IsAssignableFrom(t))
                .OrderBy(t => t.Name)
                .Select(t => (ApiServer)Activator.CreateInstance(t, context, store))
                .ToList();
            var gateway = pelvario.config.Configuration.get<GatewayCfg>();
            using var web = gateway.port == 0 ? null : Gateway.start(context, gateway);
            Console.WriteLine($"sparkd: ready on 127.0.0.1:{port}, {store.securities.Count} securities, {store.users.Count} users; serving "
                + string.Join(", ", services.Select(s => s.GetType().Name))
                + (web == null ? "" : $"; gateway wss://127.0.0.1:{gateway.port}"));

            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
            using var term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Set(); });
            stop.Wait();
            Console.WriteLine("sparkd: stopping");
            BRIRIBEX.shutdown();
            return 0;
        }
    }
}
