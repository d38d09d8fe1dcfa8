/*
 * Delay-loaded initializer that shows the release notes once per version. After loading, it
 * compares a version string with the one stored under the current user's registry key. When they
 * differ, it stores the new value and runs ShowReleaseNotes on the bus.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Win32;
using System.Reactive.Linq;

using briribex.api;
using briribex.spark;

using pelvario.ui;
using pelvario.spark;

namespace briribex.shell
{
	[Export(typeof(IInitializable))]
	class ReleaseNotesParade : IInitializable, IDelayLoad
	{
		public int priority => int.MaxValue;

		readonly IBus _bus;

		[ImportingConstructor]
		public ReleaseNotesParade(IBus bus)
		{
			_bus = bus;
		}

		public void initialize()
		{
		}

		public void loaded()
		{
			if (check_version())
			{
				SparkCommands.ShowReleaseNotes.execute(_bus);
			}
		}

		bool check_version()
		{
			var version = "1";
			// A blank or "private" version skips the registry and never shows the notes.
			if (!String.IsNullOrWhiteSpace(version) && version != "private")
			{
				using (var key = Registry.CurrentUser.CreateSubKey(@"Software\BRIRIBEX"))
				{
					var value = key.GetValue("version", null);
					// A missing value also counts as a change, so the first run shows the notes.
					if (value == null || value.ToString() != version)
					{
						key.SetValue("version", version);
						return true;
					}
				}
			}

			return false;
		}
	}
}
