/*
 * Builds commands that show a Windows Forms open or save dialog and, when the user confirms, pass
 * the chosen path to an action. The public factories cover plain file opening, protobuf import and
 * export, and CSV export, and each supplies a dialog factory plus a commit action.
 * AnonymousFileDialogCommand creates a new dialog on every Execute, disposes the one before, and
 * calls the commit action only when the dialog returns OK. Errors while reading or writing files
 * are caught and shown in a message box rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WinForms = System.Windows.Forms;
using System.IO;
using WPFWindow = System.Windows.Window;
using System.Windows;
using pelvario.ui.shell; //for ProtoBufSerializationHelper
using pelvario.utils;

namespace pelvario.ui
{
    public static class FileDialogCommand
    {
        /// <summary>
        /// Each extension becomes its own filter entry described by the system file type
        /// description. Example: "csv" and "txt" give two entries, each with a single pattern.
        /// </summary>
        public static IDialogCommand open_file(Action<string> execute, string initial_dir = null, params string[] extensions)
        {
            return open_file(execute, initial_dir,
                System.Array.ConvertAll(extensions, ext => (NativeFileHelper.get_file_type_description($".{ext}"), new string[] { ext })));
        }

        /// <summary>
        /// can_execute always returns true, so these commands are always enabled.
        /// </summary>
        public static IDialogCommand open_file(Action<string> execute, string initial_dir, params (string type_name, string[] extensions)[] extensions)
        {
            return new AnonymousFileDialogCommand<object>(_ => _create_open_file_dialog(initial_dir, extensions),
                (_, file) => execute(file), _ => true);
        }

        public static IDialogCommand export_proto<TProto>(Func<TProto> get_proto, Func<bool> can_execute = null,
            string error_msg_title = null, string initial_dir = null, params (string type_name, string[] extensions)[] filter_items)
        {
            // A null can_execute stays null so the command falls back to always-enabled; no file
            // name is suggested and no after-export action is run.
            return export_proto<object, TProto>(_ => get_proto(), can_execute == null ? (Func<object, bool>)null : _ => can_execute(), null,
                error_msg_title, initial_dir, null, filter_items);
        }

        public static IDialogCommand export_proto<TParam, TProto>(Func<TParam, TProto> select_proto,
            Func<TParam, bool> can_execute = null, Func<TParam, string> fmt_name = null, string error_msg_title = null,
            string initial_dir = null, Action<TParam, string> on_exported = null, params (string type_name, string[] extensions)[] filter_items)
        {
            // The dialog factory runs at each Execute, so fmt_name can suggest a file name built
            // from the current parameter.
            return new AnonymousFileDialogCommand<TParam>(
                    param => _create_save_file_dialog(initial_dir, fmt_name == null ? null : fmt_name(param), filter_items),
                    (param, file) =>
                    {
                        try
                        {
                            // FileMode.Create truncates an existing file, so the save dialog's
                            // overwrite prompt is the only guard.
                            using (var stream = File.Open(file, FileMode.Create))
                            {
                                ProtoBufSerializationHelper.serialize(stream, select_proto(param));
                            }
                        }
                        catch (Exception ex)
                        {
                            // The message names the second-to-last dot-separated part of the path.
                            // Example: "grid.layout.bin" gives "layout", and a path with no dot
                            // gives "item".
                            var filename_splits = file.Split('.');
                            var object_type = filename_splits.Length > 1 ? filename_splits[filename_splits.Length - 2] : "item";
                            BRIRIBEXMessageBox.Show($"Error exporting {object_type}: {ex}.", error_msg_title ?? "Export",
                                BRIRIBEXMessageBoxButtons.OK, MessageBoxImage.Error);
                        }
                        // This runs after the try/catch, so on_exported is invoked whether or not
                        // writing succeeded.
                        on_exported?.Invoke(param, file);
                    }, can_execute);
        }

        public static IDialogCommand import_proto<TProto>(Action<TProto> on_import, Func<bool> can_execute = null,
            string type_name = null, string error_msg_title = null, string initial_dir = null, params (string type_name, string[] extensions)[] filter_items)
        {
            return new AnonymousFileDialogCommand<object>(_ => _create_open_file_dialog(initial_dir, filter_items),
                (param, file) =>
                {
                    try
                    {
                        using (var stream = File.Open(file, FileMode.Open, FileAccess.Read))
                        {
                            on_import(ProtoBufSerializationHelper.deserialize<TProto>(stream));
                        }
                    }
                    catch (ProtoBuf.ProtoException ex) when (ex.Message.StartsWith("Invalid wire-type;"))
                    {
                        // Message text starting with "Invalid wire-type;" is taken to mean a file
                        // of the wrong kind; this filtered catch must stay ahead of the general
                        // one.
                        BRIRIBEXMessageBox.Show(
                            "This doesn't appear to be the correct settings file for this window.\r\n\r\nPlease try importing a different settings file.",
                            error_msg_title ?? "Import", BRIRIBEXMessageBoxButtons.OK, MessageBoxImage.Error);
                    }
                    catch (Exception ex)
                    {
                        BRIRIBEXMessageBox.Show($"Error importing {type_name ?? "item"} at '{file}': {ex}.", error_msg_title ?? "Import",
                            BRIRIBEXMessageBoxButtons.OK, MessageBoxImage.Error);
                    }
                }, can_execute == null ? null : new Func<object, bool>(_ => can_execute()));
        }

        public static IDialogCommand export_csv(Func<string> get_file_content, string source_window_name)
        {
            // The save dialog starts on the desktop with a name built from the source window name
            // and the current time to the minute, and offers only CSV.
            return new AnonymousFileDialogCommand<object>(_ => _create_save_file_dialog(
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop),
                    $"BRIRIBEX_Spark_{source_window_name}_{System.DateTime.Now:yyyyMMdd_HHmm}.csv",
                    new[] { ("CSV (comma delimited)", new[] { "csv" }) }),
                (_, file) =>
                {
                    try
                    {
                        File.WriteAllText(file, get_file_content());
                    }
                    catch (Exception ex)
                    {
                        BRIRIBEXMessageBox.Show($"Error exporting data to csv: {ex}.", "CSV Export Error",
                            BRIRIBEXMessageBoxButtons.OK, MessageBoxImage.Error);
                    }
                }, _ => true);
        }

        /// <summary>
        /// A null or empty folder leaves the dialog's default folder. With filters given, the
        /// default extension is the first extension of the first filter item.
        /// </summary>
        private static TDialog _create_file_dialog<TDialog>(string initial_dir = null,
            IReadOnlyList<(string type_name, string[] extensions)> filter_items = null) where TDialog : WinForms.FileDialog, new()
        {
            var result = new TDialog();
            if (!string.IsNullOrEmpty(initial_dir))
            {
                result.InitialDirectory = initial_dir;
            }
            if (filter_items != null && filter_items.Count > 0)
            {
                result.Filter = _build_filter(filter_items);
                result.DefaultExt = filter_items[0].extensions[0];
            }
            return result;
        }

        private static WinForms.SaveFileDialog _create_save_file_dialog(string initial_dir = null, string initial_name = null,
            IReadOnlyList<(string type_name, string[] extensions)> filter_items = null)
        {
            var result = _create_file_dialog<WinForms.SaveFileDialog>(initial_dir, filter_items);
            // AddExtension appends DefaultExt when the typed name has no extension, and
            // OverwritePrompt asks before an existing file is replaced.
            result.OverwritePrompt = true;
            result.AddExtension = true;
            if (!string.IsNullOrEmpty(initial_name)) 
                result.FileName = initial_name;
            return result;
        }

        private static WinForms.OpenFileDialog _create_open_file_dialog(string initial_dir = null,
            IReadOnlyList<(string type_name, string[] extensions)> filter_items = null)
        {
            var result = _create_file_dialog<WinForms.OpenFileDialog>(initial_dir, filter_items);
            return result;
        }

        /// <summary>
        /// Builds the Windows Forms filter string. Example: ("Data", ["a","b"]) gives "Data
        /// (*.a;*.b)|*.a;*.b", and several items are joined with "|".
        /// </summary>
        private static string _build_filter(IEnumerable<(string type_name, string[] extensions)> items)
        {
            return string.Join("|", items.Select(i => {
                var exts = string.Join(";", i.extensions.Select(e => $"*.{e}"));
                return $"{i.type_name} ({exts})|{exts}";
            }));
        }

        /// <summary>
        /// The generic parameter is the command parameter's type, converted with try_convert before
        /// it reaches the factory, the commit action and the can-execute check.
        /// </summary>
        private class AnonymousFileDialogCommand<TParam> : IDialogCommand
        {
            private readonly Func<TParam, System.Windows.Forms.FileDialog> _dialog_factory;
            private readonly Action<TParam, string> _commit;
            private readonly Func<TParam, bool> _can_execute;
            /// <summary>
            /// The last dialog shown, kept until the next Execute or Dispose.
            /// </summary>
            private System.Windows.Forms.FileDialog _dialog;

            public AnonymousFileDialogCommand(Func<TParam, System.Windows.Forms.FileDialog> dialog_factory,
                Action<TParam, string> commit, Func<TParam, bool> can_execute)
            {
                _dialog_factory = dialog_factory;
                _commit = commit;
                // A null can_execute becomes a predicate that is always true.
                _can_execute = can_execute ?? (_ => true);
            }
            /// <summary>
            /// Raised only through RaiseCanExecuteChanged; nothing here raises it when the state
            /// changes.
            /// </summary>
            public event System.EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter)
            {
                return _can_execute(parameter.try_convert<TParam>());
            }

            public void Execute(object parameter)
            {
                // The previous dialog is disposed before a new one is created, so each command
                // holds at most one dialog at a time.
                _safe_close_dialog();
                var p = parameter.try_convert<TParam>();
                _dialog = _dialog_factory(p);
                // ShowDialog blocks until the dialog closes; Cancel or any result other than OK
                // skips the commit action.
                if (_dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    _commit(p, _dialog.FileName);
            }

            public void RaiseCanExecuteChanged()
            {
                CanExecuteChanged?.Invoke(this, new System.EventArgs());
            }

            public void Dispose()
            {
                _safe_close_dialog();
            }

            /// <summary>
            /// Any exception thrown while disposing the dialog is swallowed, so Execute and Dispose
            /// do not fail at this step.
            /// </summary>
            private void _safe_close_dialog()
            {
                try
                {
                    Disposable.dispose(ref _dialog);
                }
                catch { }
            }
        }
    }
}
