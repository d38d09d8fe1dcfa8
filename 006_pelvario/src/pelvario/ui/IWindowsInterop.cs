namespace pelvario.ui
{
    // Methods that can determine state about particular windows
    public interface IWindowsInterop
    {
        void MakeVisible( IShellWindow window );

        void AlertWindow( IShellWindow window );

        /// <summary>
        /// GetPosition is the only member here that IWindowManager does not also declare.
        /// </summary>
        shell.WindowPosition GetPosition(IShellWindow window);

        bool IsVisible( IShellWindow window );
    }
}
