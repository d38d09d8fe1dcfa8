/*
 * Defines routed commands for opening a URI and for copying text, along with the handlers that a
 * view wires into its command bindings. The open-URI handlers take a bus and a URI string as the
 * command parameter. The two can be packed in either order, as a ValueTuple or a Tuple; the
 * converter builds the bus-first form from a multi-binding. A valid absolute URI is not opened
 * here but posted on the bus under the ShowUri tag.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using briribex;
using briribex.api;
using pelvario.spark;
using pelvario.ui.converters;
using pelvario.ui.utility;

namespace pelvario.ui
{
    internal static class ApplicationCommandsEx
    {
        public static readonly RoutedCommand OpenUriCommand = new();

        public static readonly RoutedCommand CopyToClipboardCommand = new();

        /// <summary>
        /// The command is enabled only when the parameter unpacks and its string is a well-formed
        /// absolute URI, so a relative string such as "docs/a" disables it.
        /// </summary>
        public static readonly CanExecuteRoutedEventHandler OpenUriCanExecuteHandler = (s, e) =>
        {
            var args = _try_get_uri_args(e.Parameter);

            e.CanExecute = args != null
                && Uri.IsWellFormedUriString(args.Value.uri, UriKind.Absolute);
        };

        public static readonly ExecutedRoutedEventHandler OpenUriExecutedHandler = (s, e) =>
        {
            var args = _try_get_uri_args(e.Parameter);

            // TryCreate parses the string again to get the Uri object, and a string that fails to
            // parse posts nothing.
            if (args != null && Uri.TryCreate(args.Value.uri, UriKind.Absolute, out var uri))
            {
                args.Value.bus.post<Uri>(pelvario.spark.SparkTags.ShowUri, uri);
            }
        };

        public static readonly IMultiValueConverter BusUriArrayToTupleConverter = ValueConverter.create(
            (IBus bus, string uri) => (bus: bus, uri: uri));

        /// <summary>
        /// Any other parameter type, including null, gives null, and every accepted shape is
        /// normalised to bus-first order.
        /// </summary>
        private static (IBus bus, string uri)? _try_get_uri_args(object obj)
        {
            switch (obj)
            {
                case ValueTuple<IBus, string> bus_uri: return bus_uri;
                case ValueTuple<string, IBus> uri_bus: return (uri_bus.Item2, uri_bus.Item1);
                case Tuple<IBus, string> bus_uri: return (bus_uri.Item1, bus_uri.Item2);
                case Tuple<string, IBus> uri_bus: return (uri_bus.Item2, uri_bus.Item1);
                default: return null;
            }
        }

        public static readonly ExecutedRoutedEventHandler CopyToClipboardExecutedHandler = (s, e) =>
        {
            // A parameter that is not a string is ignored without error.
            if (e.Parameter is string text)
            {
                ClipboardHelper.CopyTextToClipboard(text);
            }
        };
    }
}
