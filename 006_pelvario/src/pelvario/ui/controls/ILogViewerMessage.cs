/*
 * A log line's text together with the category it belongs to.
 */
namespace pelvario.ui.controls
{
    public interface ILogViewerMessage
    {
        ILogViewerCategory category { get; }
        string             message  { get; }
    }
}
