/*
 * Backs the workspace dialog: it exposes the workspace list held by WorkspacesModel and turns user
 * actions into calls on that model. Load, delete and overwrite act on the selected workspace and
 * are enabled only while one is selected, and delete and overwrite first ask for a Yes/No
 * confirmation. Saving a new workspace checks SaveName and reports problems as validation errors
 * on that property, which each completed action clears again.
 */
using pelvario.ui.shell;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace pelvario.ui.shell
{
    public class WorkspacesDialogViewModel : ViewModelBaseWithValidation
    {
        public WorkspacesDialogViewModel(WorkspacesModel wm) 
        {
            _work_model = wm;
        }

        public ObservableCollection<WorkspaceViewModel> Workspaces 
        {
            // Returns the model's own collection, so saves, deletes and undos made through the
            // model show in the dialog at once.
            get { return _work_model.Workspaces; }
        }

        public string SaveName { get; set; }

        public bool IsPublicWorkspace { get; set; }

        public bool ShowWorkspaces { get; set; }

        private WorkspacesModel _work_model;

        private IRaiseCanExecuteChangedCommand _load_command;

        private IRaiseCanExecuteChangedCommand _delete_command;

        private IRaiseCanExecuteChangedCommand _save_command;

        private WorkspaceViewModel _selected_workspace;

        public WorkspaceViewModel selected_workspace
        {
            get { return _selected_workspace; }
            set
            {
                // Command availability depends on the selection, so each command is told to
                // re-query CanExecute only when the value actually changed.
                if (Set(ref _selected_workspace, value))
                {
                    LoadCommand.TryRaiseCanExecuteChanged();
                    DeleteCommand.TryRaiseCanExecuteChanged();
                    SaveCommand.TryRaiseCanExecuteChanged();
                }
            }
        }

        private bool _command_can_execute()
        {
            // Shared CanExecute for the load, delete and overwrite commands; all three read
            // selected_workspace when they run.
            return selected_workspace != null;
        }

        private void _clear_error_state()
        {
            clear_error(nameof(SaveName));
        }

        public ICommand LoadCommand
        {
            get
            {
                // Created on first access and cached, so the same instance is handed out each time
                // and is the one the selected_workspace setter notifies.
                return _load_command ??
                    (_load_command = new DelegateCommand(() =>
                    {
                        // Loading with undo: true lets the model record the current layout on the
                        // undo stack before replacing it, provided the name is not empty.
                        _work_model.load_workspace(selected_workspace.Definition, selected_workspace.Name, undo: true)
                                   .ignore();

                        _clear_error_state();

                    }, _command_can_execute)
                );
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                return _delete_command ??
                    (_delete_command = new DelegateCommand(() =>
                    {
                        const string caption = "Delete Existing Workspace Confirmation";
                        string question = $"Delete the \"{selected_workspace.Name}\" workspace?";

                        // The delete only proceeds on Yes; any other answer leaves the workspace
                        // in place.
                        var result = BRIRIBEXMessageBox.Show(question, caption, BRIRIBEXMessageBoxButtons.Yes | BRIRIBEXMessageBoxButtons.No, MessageBoxImage.Question);
                        if (result == BRIRIBEXMessageBoxButtons.Yes)
                        {
                            // Name and definition are both passed because a private and a shared
                            // workspace can share a base name, and the model tells them apart by
                            // sharing.
                            _work_model.delete_workspace(selected_workspace.Name, selected_workspace.Definition).ignore();

                            _clear_error_state();
                        }

                    }, _command_can_execute)
                );
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                return _save_command ??
                    (_save_command = new DelegateCommand(() =>
                    {
                        const string caption = "Save Existing Workspace Confirmation";
                        string question = $"Overwrite \"{selected_workspace.Name}\" with current layout?";

                        var result = BRIRIBEXMessageBox.Show(question, caption, BRIRIBEXMessageBoxButtons.Yes | BRIRIBEXMessageBoxButtons.No, MessageBoxImage.Question);
                        if (result == BRIRIBEXMessageBoxButtons.Yes)
                        {
                            // An overwrite keeps the workspace's existing private or shared
                            // visibility; a shared name loses its moniker, which save_workspace
                            // adds again.
                            _work_model.save_workspace(selected_workspace.Name.Replace(WorkspacesModel.SHARED_MONIKER, string.Empty), ispublic: selected_workspace.Definition.is_shared);

                            _clear_error_state();
                        }

                    }, _command_can_execute)
                );
            }
        }

        public ICommand SaveNewWorkspace
        {
            get
            {
                return new DelegateCommand((arg) =>
                {
                    // Errors from an earlier attempt are cleared first so only the current failure
                    // is shown.
                    _clear_error_state();

                    if (string.IsNullOrEmpty(SaveName))
                    {
                        set_error(nameof(SaveName), "Workspace must be named");
                        return;
                    }
                    else if (SaveName.Contains(WorkspacesModel.ACTIVE_WORKSPACE_PREFIX))
                    {
                        // Names containing the recovery prefix are refused because the model hides
                        // entries with that prefix from the list when loading.
                        set_error(nameof(SaveName), $"Workspace name cannot contains '{WorkspacesModel.ACTIVE_WORKSPACE_PREFIX}'");
                        return;
                    }
                    else if (Workspaces.Any(x => x.Name.Replace(WorkspacesModel.SHARED_MONIKER, string.Empty) == SaveName && x.IsShared == IsPublicWorkspace))
                    {
                        // The duplicate test strips the shared moniker and matches on visibility,
                        // so one base name may exist once as private and once as shared; with
                        // "Alpha (shared)" listed, saving "Alpha" privately passes while saving it
                        // as public is rejected.
                        set_error(nameof(SaveName), $"Workspace already exists '{SaveName}'");
                        return;
                    }

                    // The model appends the moniker for public saves and replaces any entry with
                    // the same name and visibility.
                    _work_model.save_workspace(SaveName, ispublic: IsPublicWorkspace);
                });
            }
        }
    }
}
