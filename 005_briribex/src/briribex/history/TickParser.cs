/*
 * Iterates length-delimited protobuf messages from a stream it owns and disposes, pairing each
 * message with an empty string. The stream comes from a file path, from a given stream, or from a
 * later IParser.init call after the parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using briribex;
using briribex.api.core;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;

namespace briribex.history
{
    class TickParser : IParser, IDisposable
    {
        public const string prefix = "TICK2";
        Stream _stream;

        public TickParser(string path)
        {
            init(File.Open(path, FileMode.Open));
        }

        public TickParser(Stream s3stream)
        {
            init(s3stream);
        }

        public TickParser()
        {
        }

        void IParser.init(Stream stream)
        {
            init(stream);
        }

        void init(Stream stream)
        {
            _stream = stream;
        }

        public IEnumerable<Tuple<T, string>> next<T>(string msgtype = null,
            Func<T, bool> pred = null,
            Func<string, bool> pre_pred = null)
            where T : IMessage, new()
        {
            // The iterator body runs only when enumeration starts, so this check fires on the
            // first MoveNext rather than at the call.
            Log.assert(_stream != null);


            while (_stream.Position < _stream.Length)
            {
                var ev = new T();
                // A message whose parsing throws is still passed to pred. It may then be yielded
                // with only the fields merged before the failure.
                try
                {
                    ev.MergeDelimitedFrom(_stream);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }

                var output = Tuple.Create<T, string>(ev, string.Empty);
                if (pred == null || pred(ev))
                {
                    yield return output;
                }
            }
        }

        public void Dispose()
        {
            if (_stream != null)
            {
                _stream.Dispose();
            }
        }
    }
}
