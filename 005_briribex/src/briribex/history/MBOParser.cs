/*
 * Reads a text stream of FIX messages line by line and exposes it as lazy sequences: next parses
 * accepted lines into protobuf messages of type T, and next_line yields raw lines with an optional
 * field value. A parser built with the parameterless constructor needs IParser.init before either
 * call, and both sequences read from one reader, so lines taken by one are gone for the other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using QuickFix;
using QuickFix.Fields;
using Google.Protobuf;
using briribex.fix;


namespace briribex.history
{
	class MBOParser : IParser, IDisposable
	{
		public const string prefix = "MBO";

		public MBOParser(string path)
		{
			init(File.Open(path, FileMode.Open));
		}

		public MBOParser(Stream s3stream)
		{
			init(s3stream);
		}

		public MBOParser () {}

		void IParser.init(Stream stream)
		{
			init(stream);
		}

		void init(Stream stream)
		{
			_reader = new StreamReader(stream, Encoding.UTF8);
		}

		public IEnumerable<Tuple<T, string>> next<T> (string msgtype = null, Func<T, bool> pred = null, Func<string, bool> pre_pred = null) where T : IMessage, new()
		{
			Log.assert(_reader != null);

			while (_reader.Peek() != -1)
			{
				++_line;
				string     line  = _reader.ReadLine();

				// Lines are filtered by FIX message type, then by pre_pred on the raw text, so
				// rejected lines are never parsed.
				if (msgtype == null || ((StringField) QuickFix.Message.IdentifyType(line)).getValue() == msgtype)
				{
					if (pre_pred != null && !pre_pred(line))
					{
						continue;
					}

					T fix  = default(T);
					try
					{
						fix = ProtoFix.parse_fix<T>(line);
					}
					catch (QuickFix.MessageParseError)
					{}

					// A parse error leaves fix null, so a bad line is reported and skipped instead
					// of ending the sequence.
					if (fix == null)
					{
						Console.WriteLine("FIX Parse Error");
						continue;
					}

					if (pred == null || pred(fix))
					{
						yield return Tuple.Create(fix, line);
					}
				}
			}

		}

		public IEnumerable<Tuple<string, string>> next_line(int peek_field = 0)
		{
			Log.assert(_reader != null);

			while (_reader.Peek() != -1)
			{
				++_line;

				string line = _reader.ReadLine();
				string val = string.Empty;
				// With peek_field 0 no field is read and the value stays empty.
				if (peek_field != 0)
				{
					val = ProtoFix.peek_field(line, peek_field);
				}

				yield return Tuple.Create(val, line);
			}
		}

		public void Dispose()
		{
			_reader?.Dispose();
		}

		StreamReader            _reader;
		int                     _line;
		IMessageFactory         _defaultMsgFactory = new DefaultMessageFactory();
	}
}
