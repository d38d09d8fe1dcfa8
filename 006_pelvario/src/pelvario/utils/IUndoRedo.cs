namespace pelvario.utils
{
    /// <summary>
    /// An editor that can step back and forth through its edits (UndoRedoExtensions).
    /// </summary>
    internal interface IUndoRedo
    {
        bool can_undo { get; }
        bool can_redo { get; }
        void undo();
        void redo();
    }
}
