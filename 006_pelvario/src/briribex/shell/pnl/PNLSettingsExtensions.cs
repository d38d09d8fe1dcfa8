/*
 * Converts the row, group header and header row animation lists of a PNLSettings into trigger
 * lists. Row triggers are typed on PNLRowData and the other two on PNLNormalizedData, and each
 * call builds a new list.
 */
using System.Collections.Generic;
using System.Linq;

using briribex.proto;
using pelvario.ui.settings;

namespace briribex.shell.pnl {
	static class PNLSettingsExtensions {
		public static IReadOnlyList<IPNLAnimationTrigger<PNLRowData>> triggers(this PNLSettings settings) => settings.animations.Select(a => a.to_trigger<PNLRowData>()).ToList();
		public static IReadOnlyList<IPNLAnimationTrigger<PNLNormalizedData>> group_triggers(this PNLSettings settings) => settings.group_header_animations.Select(a => a.to_trigger<PNLNormalizedData>()).ToList();
		public static IReadOnlyList<IPNLAnimationTrigger<PNLNormalizedData>> header_triggers(this PNLSettings settings) => settings.header_row_animations.Select(a => a.to_trigger<PNLNormalizedData>()).ToList();
	}
}
