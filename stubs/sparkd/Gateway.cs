// Stand-in for the back end's WebSocket gateway, the server end of 008 WSServiceContext/WSClientChannel: a TLS WebSocket
// on 127.0.0.1 at the conf's [sparkd.GatewayCfg] port. Each binary message is a GatewayRequest, each answer a
// GatewayResponse. A login is the AuthService's authenticate_login (answered as Logon); a call and a subscription go,
// as a quickbus client of sparkd's own bus, to the service of their ServiceType/ServiceQualifier (the call's answer,
// response header and body, as CallResult under its request id; the table's reset and changes as Ticks under the
// subscription's request id). The certificate is self-signed for 127.0.0.1/localhost, kept in the PEM file the conf
// names (its key beside it, <file>.key) and made when missing; a client trusts that file.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.gateway;
using briribex.api.user;
using Google.Protobuf;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace sparkd
{
    [ProtoBuf.ProtoContract]
    public class GatewayCfg
    {
        [ProtoBuf.ProtoMember(1)] public uint port { get; set; }
        /// <summary>The certificate's PEM file, relative to the program's folder.</summary>
        [ProtoBuf.ProtoMember(2)] public string certificate { get; set; } = "sparkd-gateway.pem";
    }

    static class Gateway
    {
        public static WebApplication start(ServiceContext context, GatewayCfg cfg)
        {
            var cert = certificate(Path.Combine(AppContext.BaseDirectory, cfg.certificate));
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, (int)cfg.port, l => l.UseHttps(cert)));
            var app = builder.Build();
            app.UseWebSockets();
            app.Run(async http =>
            {
                if (!http.WebSockets.IsWebSocketRequest) { http.Response.StatusCode = 400; return; }
                using var ws = await http.WebSockets.AcceptWebSocketAsync();
                await new Connection(context, ws).serve();
            });
            app.StartAsync().Wait();
            return app;
        }

        static X509Certificate2 certificate(string path)
        {
            if (File.Exists(path) && File.Exists(path + ".key"))
                return X509CertificateLoader.LoadPkcs12(X509Certificate2.CreateFromPemFile(path, path + ".key").Export(X509ContentType.Pkcs12), null);
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            names.AddIpAddress(IPAddress.Loopback);
            names.AddDnsName("localhost");
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            using var cert = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(5));
            File.WriteAllText(path + ".key", key.ExportPkcs8PrivateKeyPem());
            File.WriteAllText(path, cert.ExportCertificatePem());
            return X509CertificateLoader.LoadPkcs12(cert.Export(X509ContentType.Pkcs12), null);
        }

        /// <summary>One WebSocket: its quickbus clients per service, its subscriptions by request id, its answers in order.</summary>
        sealed class Connection
        {
            readonly ServiceContext _context;
            readonly WebSocket _ws;
            readonly Channel<GatewayResponse> _out = Channel.CreateUnbounded<GatewayResponse>(new UnboundedChannelOptions { SingleReader = true });
            readonly ConcurrentDictionary<(string, string), IntPtr> _clients = new ConcurrentDictionary<(string, string), IntPtr>();
            readonly ConcurrentDictionary<int, (IntPtr client, IntPtr sub, ApiNativeMethods.raw_subscription_callback cb)> _subs =
                new ConcurrentDictionary<int, (IntPtr, IntPtr, ApiNativeMethods.raw_subscription_callback)>();
            readonly ConcurrentDictionary<int, ApiNativeMethods.raw_pb_callback> _calls = new ConcurrentDictionary<int, ApiNativeMethods.raw_pb_callback>();

            public Connection(ServiceContext context, WebSocket ws) { _context = context; _ws = ws; }

            public async Task serve()
            {
                var writer = Task.Run(async () =>
                {
                    await foreach (var response in _out.Reader.ReadAllAsync())
                        await _ws.SendAsync(MessageExtensions.ToByteArray(response), WebSocketMessageType.Binary, true, CancellationToken.None);
                });
                try
                {
                    var buffer = new byte[65536];
                    while (_ws.State == WebSocketState.Open)
                    {
                        using var message = new MemoryStream();
                        WebSocketReceiveResult part;
                        do
                        {
                            part = await _ws.ReceiveAsync(buffer, CancellationToken.None);
                            message.Write(buffer, 0, part.Count);
                        } while (!part.EndOfMessage);
                        if (part.MessageType == WebSocketMessageType.Close) break;
                        handle(GatewayRequest.Parser.ParseFrom(message.ToArray()));
                    }
                }
                catch (WebSocketException) { }
                finally
                {
                    foreach (var s in _subs.Values) ApiNativeMethods.api_client_unsubscribe(s.client, s.sub);
                    foreach (var c in _clients.Values) ApiNativeMethods.api_client_destroy(c);
                    _out.Writer.TryComplete();
                }
                await writer.ContinueWith(_ => { });
            }

            IntPtr client(string type, string qualifier) =>
                _clients.GetOrAdd((type, qualifier), k => ApiNativeMethods.api_client_create(_context.zalsator, k.Item1, k.Item2));

            void handle(GatewayRequest request)
            {
                switch (request.RequestCase)
                {
                case GatewayRequest.RequestOneofCase.Login: login(request.Login); break;
                case GatewayRequest.RequestOneofCase.Call: call(request.Call, request.Addendum); break;
                case GatewayRequest.RequestOneofCase.Subscribe: subscribe(request.Subscribe); break;
                case GatewayRequest.RequestOneofCase.Unsubscribe:
                    if (_subs.TryRemove(request.Unsubscribe.SubscriptionId, out var s)) ApiNativeMethods.api_client_unsubscribe(s.client, s.sub);
                    break;
                default: _out.Writer.TryWrite(new GatewayResponse { Error = $"unknown request {request.RequestCase}" }); break;
                }
            }

            async void login(GatewayLogin login)
            {
                var result = await _context.locate<briribex.api.user.AuthService>().authenticate_login_async(
                    new AuthenticateLoginRequest { Login = login.Username, Password = login.Password });
                _out.Writer.TryWrite(new GatewayResponse
                {
                    Logon = result.success
                        ? new GatewayLoginResult { IsValid = result.value.IsValid, Reason = result.value.Reason, Token = result.value.Token, IsWheel = result.value.IsWheel }
                        : new GatewayLoginResult { IsValid = false, Reason = result.error_message },
                });
            }

            unsafe void call(GatewayCallHeader call, ByteString body)
            {
                var header = new RequestHeader { Method = call.Method, RequestId = call.RequestId, Token = call.Token };
                var frame = ApiUtils.serialize<IImmutableMessage>(header, null);
                var bytes = new byte[frame.Length + body.Length];
                frame.CopyTo(bytes, 0);
                body.CopyTo(bytes, frame.Length);
                var id = call.RequestId;
                ApiNativeMethods.raw_pb_callback answer = (buffer, length, _) =>
                {
                    _out.Writer.TryWrite(new GatewayResponse
                    {
                        CallResult = ByteString.CopyFrom(new ReadOnlySpan<byte>(buffer, (int)length)), OriginalRequestId = id,
                    });
                    _calls.TryRemove(id, out var _);
                };
                _calls[id] = answer;
                ApiNativeMethods.api_client_send(client(call.ServiceType, call.ServiceQualifier), bytes, bytes.Length, answer, IntPtr.Zero);
            }

            unsafe void subscribe(GatewaySubscribe sub)
            {
                var id = sub.RequestId;
                ApiNativeMethods.raw_subscription_callback tick = (event_type, changes, count, _) =>
                {
                    var update = new SubscriptionUpdate { Id = id };
                    if (event_type == ApiNativeMethods.EventType.TABLE_RESET)
                        update.Updates.Add(new StreamGWUpdate { UpdateType = StreamGWUpdate.Types.UpdateType.Reset });
                    else if (event_type == ApiNativeMethods.EventType.TABLE_UPDATED && changes != null)
                        foreach (var change in changes)
                            update.Updates.Add(new StreamGWUpdate
                            {
                                UpdateType = change.type == ApiNativeMethods.ChangeType.CREATE ? StreamGWUpdate.Types.UpdateType.Create
                                    : change.type == ApiNativeMethods.ChangeType.REPLACE ? StreamGWUpdate.Types.UpdateType.Replace
                                    : StreamGWUpdate.Types.UpdateType.Remove,
                                Key = change.key,
                                Buffer = ByteString.CopyFrom(new ReadOnlySpan<byte>(change.buffer, change.buffer_len)),
                            });
                    else return;
                    _out.Writer.TryWrite(new GatewayResponse { Tick = update });
                };
                var c = client(sub.ServiceType, sub.ServiceQualifier);
                _subs[id] = (c, ApiNativeMethods.api_client_subscribe(c, sub.MethodName, sub.StreamQualifier, tick, IntPtr.Zero), tick);
            }
        }
    }
}
