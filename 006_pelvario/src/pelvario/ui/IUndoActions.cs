using System;

namespace pelvario.ui
{
    /// <summary>
    /// Callers own each returned disposer. It must be disposed before the same push is repeated.
    /// </summary>
    public interface IUndoActions
    {
        // Note: This represents a single level of undo
        // Only if an undo is selected, is the "push" action performed
        // At that point, "push" will call back into the module to save recent work

        // Returned disposer must be called for every push before the same push is called again
        IDisposable push(
            string title,        // Displayed if no title specified for undo action, at the time of the undo
            Action undo       // Move back to our prior state
        );
    }
}
