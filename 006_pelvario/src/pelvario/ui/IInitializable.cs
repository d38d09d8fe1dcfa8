namespace pelvario.ui
{
    // registry by priority order, all IInitializables executed at start up 
    public interface IInitializable
    {
        int priority { get; }
        /// <summary>
        /// May rely only on work done by initializables ordered before it.
        /// </summary>
        void initialize();
    }
}
