using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using IronPython.Hosting;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;
using briribex.api.core;

namespace briribex.api.diagnostic
{
    /// <summary>
    /// The shell's diagnostic server: each create makes a ShellScriptHost, found by the handle's id, that runs the
    /// Python lines it receives (with "context" and "container" in scope) and publishes what they print as output.
    /// One default host, under the id "", serves clients that create none (the Excel add-in's sync calls and output).
    /// </summary>
    internal class ShellDiagnosticsServiceServer : ShellDiagnosticServiceBase
    {
        private readonly ServiceContext _context;
        private readonly CompositionContainer _container;
        private readonly ConcurrentDictionary<string, ScriptHost> _hosts = new ConcurrentDictionary<string, ScriptHost>();

        public ShellDiagnosticsServiceServer(ServiceContext context) : this(null, context) { }

        public ShellDiagnosticsServiceServer(CompositionContainer container, ServiceContext context) : base(context, "")
        {
            _context = context;
            _container = container;
            _hosts[""] = new ScriptHost(this, "");
        }

        public override Task<ShellScriptHostHandle> create(VoidMessage request)
        {
            var id = Guid.NewGuid().ToString();
            _hosts[id] = new ScriptHost(this, id);
            return Task.FromResult(new ShellScriptHostHandle { Id = id });
        }

        private class ScriptHost : ShellScriptHostBase
        {
            private readonly ShellDiagnosticsServiceServer _server;
            private readonly string _id;
            private readonly ScriptEngine _engine = Python.CreateEngine();
            private readonly ScriptScope _scope;
            private readonly MemoryStream _out = new MemoryStream();
            private readonly OutputPublisher _output;
            private string _pending = "";
            private int _next_output;

            public ScriptHost(ShellDiagnosticsServiceServer server, string id) : base(server._context, id)
            {
                _server = server;
                _id = id;
                _engine.Runtime.IO.SetOutput(_out, Encoding.UTF8);
                _engine.Runtime.IO.SetErrorOutput(_out, Encoding.UTF8);
                _scope = _engine.CreateScope();
                _scope.SetVariable("context", server._context);
                _scope.SetVariable("container", server._container);
                _output = make_output_publisher();
            }

            /// <summary>
            /// Lines gather until they form a whole statement; as in an interactive console a blank line ends a block.
            /// Runs off the bus thread, so a script may call services.
            /// </summary>
            public override Task<ScriptResultMessage> run(ScriptLines request) => Task.Run(() =>
            {
                lock (_out)
                {
                    var text = string.Join("\n", request.Lines);
                    _pending += text + "\n";
                    var source = _engine.CreateScriptSourceFromString(_pending, SourceCodeKind.InteractiveCode);
                    var parse = source.GetCodeProperties();
                    if (parse == ScriptCodeParseResult.IncompleteToken || parse == ScriptCodeParseResult.IncompleteStatement && text.Trim() != "")
                        return new ScriptResultMessage { Res = ScriptResult.Incomplete };
                    _pending = "";
                    var result = new ScriptResultMessage { Res = ScriptResult.Complete };
                    try
                    {
                        source.Execute(_scope);
                    }
                    catch (SyntaxErrorException e)
                    {
                        result = new ScriptResultMessage { Res = ScriptResult.Invalid, Message = e.Message };
                    }
                    catch (Exception e)
                    {
                        result = new ScriptResultMessage { Res = ScriptResult.RunError, Message = e.Message };
                    }
                    publish_output();
                    return result;
                }
            });

            private void publish_output()
            {
                var printed = Encoding.UTF8.GetString(_out.ToArray());
                _out.SetLength(0);
                if (printed.Length == 0) return;
                _output.append(new ScriptLines { Id = ++_next_output, End = true, Lines = { printed.TrimEnd('\n').Split('\n') } });
            }

            public override Task<VoidMessage> dispose(VoidMessage request)
            {
                _server._hosts.TryRemove(_id, out _);
                Dispose();
                return Task.FromResult(new VoidMessage());
            }
        }
    }
}
