/*
 * Turns AlgoStudioOptions into resource keys mapped to booleans that govern which algo toolbar
 * buttons are shown.
 */
using System.Collections.Generic;
using System.Reactive;
using System.Windows;
using briribex;
using briribex.api.core;
using briribex.api.orderman.algo;
using briribex.persist.algo;
using pelvario.ui.controls;
using DynamicResourceDictionary = System.Collections.Generic.IReadOnlyDictionary<object, object>;

namespace pelvario.spark
{
    static class AlgoStudioModelUtils
    {
        /// <summary>
        /// Rename and save need both the modify permission and the show flag: if
        /// can_modify_definition_name is true but show_algo_toolbar_rename is false, the rename key
        /// is false. Revert and undo/redo follow their show flags alone.
        /// </summary>
        public static DynamicResourceDictionary get_dynamic_resources(briribex.config.AlgoStudioOptions ui_configuration)
        {
            return new Dictionary<object, object>
                   {
                       { "ShowAlgoToolBarRenameDefinitionKey", ui_configuration.can_modify_definition_name   && ui_configuration.show_algo_toolbar_rename },
                       { "ShowAlgoToolBarSaveDefinitionKey",   ui_configuration.can_modify_definition_values && ui_configuration.show_algo_toolbar_save },
                       { "ShowAlgoToolBarRevertDefinitionKey", ui_configuration.show_algo_toolbar_revert },
                       { "ShowAlgoToolBarUndoRedoDefinitionKey", ui_configuration.show_algo_toolbar_undo_redo },
                   };
        }
    }
}
