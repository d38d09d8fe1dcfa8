/*
 * Base class for factories that save and restore one kind of shell window state T with protobuf.
 * save writes a header with the factory's name and version and then the state, each
 * length-prefixed with Fixed32. A module reads that header and calls load_window. load_window
 * deserializes T only when the stored version equals the current one, and otherwise hands off to
 * try_upgrade_state.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Threading.Tasks;
using pelvario;
using pelvario.ui;

namespace briribex.shell
{
	internal abstract class ShellWindowFactory<T> : IShellWindowFactory, ISaveWindow<T>
	{
		/// <summary>
		/// Subclasses assign this, and the base Dispose releases it.
		/// </summary>
		protected IDisposable _dispose;

		public ShellWindowFactory(IShellModule owner, string name, int version = 1)
		{
			this.name = name;
			this.version = version;
			module = owner;
		}

		public string name { get; }
		public virtual int version { get; }
		public IShellModule module { get; }

		public abstract Task<IShellWindow> load(T state);

		public virtual void Dispose()
		{
			Disposable.dispose(ref _dispose);
		}

		protected virtual Task<IShellWindow> try_upgrade_state(Stream load_stream, int version)
		{
			// By default there is no upgrade path, so a stored version that differs from the
			// current one yields null rather than a task.
			return null;
		}

		public Task<IShellWindow> load_window(Stream load_stream, int version)
		{
			if (version == this.version)
			{
				var state = ProtoBuf.Serializer.DeserializeWithLengthPrefix<T>(load_stream, ProtoBuf.PrefixStyle.Fixed32);
				return load(state);
			}
			else
			{
				return try_upgrade_state(load_stream, version);
			}
		}

		public void save(T data, Stream output)
		{
			var header = new ShellSerializationHeader
			{
				name = name,
				version = version
			};
			ProtoBuf.Serializer.SerializeWithLengthPrefix(output, header, ProtoBuf.PrefixStyle.Fixed32);
			// The state follows the header in the same stream, which is the order in which
			// load_window expects to read them.
			ProtoBuf.Serializer.SerializeWithLengthPrefix(output, data, ProtoBuf.PrefixStyle.Fixed32);
		}
	}
}
