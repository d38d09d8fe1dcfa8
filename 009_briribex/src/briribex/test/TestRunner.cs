using briribex.api.core;
using briribex.api.test;
using System.Linq;
using System.IO;
using Newtonsoft.Json;
using System.Net;
using System.Net.Sockets;
using briribex.config;
using ProtoBuf;

namespace briribex.test
{
    public class TestRunner
    {
        /// <summary>
        /// create a service_context to use with tests. If the given port is 0, then bind port is automatically
        /// determined to be an available port.
        /// </summary>
        internal static (ServiceContext, uint) create_service_context(uint port = 0)
        {
            // Port 0 asks the OS for a free loopback port; it is freed again before the bus binds,
            // so it may be taken in between.
            if (port == 0)
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                port = (uint) ((IPEndPoint) listener.LocalEndpoint).Port;
                listener.Stop();
            }

            var cfg = new QuickbusNodeCfg
            {
                my_port = port
            };

            // The config is passed to the native call as protobuf-net bytes along with their
            // length.
            var ms = new MemoryStream();
            Serializer.Serialize(ms, cfg);

            // The chosen port is returned so callers can learn the value picked when 0 was given.
            return (new ServiceContext(
                ApiNativeMethods.api_create_quickbus(ms.ToArray(), ms.Length)), port);
        }
    }
}
