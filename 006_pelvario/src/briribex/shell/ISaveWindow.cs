/*
 * Writes window data of type T to an output stream and names the shell module it belongs to.
 */
using System.IO;
using pelvario.ui;

namespace briribex.shell
{
	public interface ISaveWindow<T>
	{
		IShellModule module { get; }

		void save(T data, Stream output);
	}
}
