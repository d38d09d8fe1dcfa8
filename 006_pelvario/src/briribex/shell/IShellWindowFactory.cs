/*
 * A disposable factory with a name and a version that loads a shell window asynchronously from a
 * stream; LicenseType lists the license kinds.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using pelvario.ui;

namespace briribex.shell
{
	internal interface IShellWindowFactory : IDisposable
	{
		string name { get; }
		int version { get; }
		
		/// <summary>
		/// The version to load is passed separately from the factory's own version property.
		/// </summary>
		Task<IShellWindow> load_window(Stream load_stream, int version);
	}

	internal enum LicenseType
	{
		PublicDomain,

		AttributionLicense
	}
}
