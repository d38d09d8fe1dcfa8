/*
 * Exported to MEF as a shell daemon. Its importing constructor builds a diagnostics service server
 * from the injected container and context, and holds it for the daemon's lifetime.
 */
using System.ComponentModel.Composition;

namespace briribex.spark
{
  [Export(typeof(pelvario.ui.IShellDaemon))]
  class DiagnosticDaemon : pelvario.ui.IShellDaemon
  {
    [ImportingConstructor]
    public DiagnosticDaemon(api.core.ServiceContext context, System.ComponentModel.Composition.Hosting.CompositionContainer container)
    {
      _service = new api.diagnostic.ShellDiagnosticsServiceServer(container, context);
    }

    private readonly api.diagnostic.ShellDiagnosticsServiceServer _service;
  }
}
