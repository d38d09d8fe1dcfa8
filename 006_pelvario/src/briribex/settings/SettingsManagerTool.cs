/*
 * Interactive console tool that lists one user's saved workspace settings, then copies, deletes or
 * exports a chosen workspace. It locates the auth service and the "settings" persistence service,
 * prompts for a source user by login, and loads that user's "workspace" entries through
 * UserUISettings. It prints each workspace's window counts grouped by owner, then asks for a
 * workspace and an action. Copy writes the same definition under a possibly new name for another
 * user, delete clears the entry, and export writes it to a file as a length-prefixed protobuf
 * message.
 */
using System;
using System.IO;
using System.Linq;
using briribex.test;
using pelvario.persist;
using pelvario.ui.shell;

namespace briribex.settings
{
	public class SettingsManagerTool
	{
		public static void run ()
		{
			var context = new briribex.api.core.ServiceContext ();
			var auth = context.locate<api.user.AuthService> ();
			var persist = context.locate<briribex.api.persistence.PersistenceService> ("settings");
			var user_list = auth.get_users (new api.user.GetUsersRequest ());
			var user_names = user_list.Users.Select (u => u.Login);
			var from = ConsoleEx.prompt ("From User", user_names);	
			// The choice comes from the login list, so First finds that user's Id; the settings
			// object is bound to that user and to the "settings" persistence store.
			var daniel = new UserUISettings (user_list.Users.First (u => u.Login == from).Id, persist, null);

			// The pattern ".*" matches every workspace key, and Result blocks until the query
			// finishes.
			var workspaces = daniel.query<WorkspaceDefinition>("workspace", ".*").Result;
			ConsoleEx.WriteLine ("Workspace Descriptions", ConsoleColor.Cyan);
			foreach (var w in workspaces) {
				// Workspaces without a window list are left out of this listing but are still
				// offered in the prompt below.
				if (w.value.windows == null) {
					continue;
				}
				// Windows are counted per owner module. Replace strips every "briribex.shell."
				// occurrence, not only a leading one.
				var grouped = w.value.windows.GroupBy (ws => ws.owner).Select (grouping => new { key = grouping.Key.Replace ("briribex.shell.", ""), window_count = grouping.Count () });
				var output = "";
				foreach(var o in grouped)
				{ 
					// Example: two windows owned by "briribex.shell.Market" add a new tab-indented
					// line reading "2 - Market".
					output += string.Format ("{0}\t{1} - {2}", Environment.NewLine, o.window_count, o.key);
				}
				ConsoleEx.Write (w.key ?? "", ConsoleColor.Yellow);
				// named_windows may be null, and "?." then gives null, which string.Format prints
				// as an empty count.
				ConsoleEx.WriteLine (
					string.Format (" - {0} windows - {1} named windows - {2}", w.value.windows?.Count, 
					               w.value.named_windows?.Count, 
					               output), 
					ConsoleColor.Gray);
			}

			ConsoleEx.WriteLine ("", ConsoleColor.Gray);

			var selected_ws = ConsoleEx.prompt ("Choose workspace:", workspaces.Select( w => w.key));



			var copy = "Copy to another user";
			var delete = "Delete it";
			var export = "Export to file";

			var action = ConsoleEx.prompt ("What do you want to do with '" + selected_ws + "'", copy, delete, export);

			if (action == copy) {
				var to = ConsoleEx.prompt ("To User", user_names);
				var new_selected_ws = ConsoleEx.input_prompt ("Rename workspace?", selected_ws);
				if (ConsoleEx.prompt ("copy workspace '" + selected_ws + "' from " + from + " to " + to + " and name it '" +  new_selected_ws + "'. Confirm?", "Yes", "No") == "Yes") {
					// The same definition object is written under the new name, and the source
					// user's entry is left in place.
					var ws = workspaces.First (w => w.key == selected_ws).value;
					var billy = new UserUISettings (user_list.Users.First (u => u.Login == to).Id, persist, null);
					// Wait blocks until the write to the target user's settings completes.
					billy.set ("workspace", new_selected_ws, ws).Wait ();
					Console.WriteLine ("Done");
				}
			} else if (action == delete) {
				if (ConsoleEx.prompt ("Delete workspace `" + selected_ws + "` from " + from + ". Confirm?", "Yes", "No") == "Yes") {
					var guid_record = workspaces.First (w => w.key == selected_ws);
					// The entry is cleared by the record's own namespace and key rather than by
					// the literal "workspace".
					daniel.clear (guid_record.ns, guid_record.key).Wait ();
					Console.WriteLine ("Done");
				}
			} else if (action == export) {
				var filename = ConsoleEx.input_prompt ("Filename: ", selected_ws + ".workspace");
				if (File.Exists (filename)) {
					// Only an explicit "No" cancels; "Yes" goes on and writes to the existing
					// file.
					if (ConsoleEx.prompt ("'" + filename + "' exists. Overwrite?", "Yes", "No") == "No") {
						//Cancelled
						return;
					}
				}
				var ws = workspaces.First (w => w.key == selected_ws).value;
				using (var fs = File.OpenWrite (filename)) {
					// A Fixed32 prefix puts a 4-byte length before the message, the same framing
					// ShellWindowFactory.save uses.
					ProtoBuf.Serializer.SerializeWithLengthPrefix (fs, ws, ProtoBuf.PrefixStyle.Fixed32);
				}
				Console.WriteLine ("Export '" + selected_ws + "' to '" + filename + "'. Done.");
			}
		}
	}
}
