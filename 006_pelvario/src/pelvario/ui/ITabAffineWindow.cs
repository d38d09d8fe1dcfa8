namespace pelvario.ui
{
    // ShellWindows are given the option of opening into tabs instead of new surfaces
    // The tab grouping is performed on this key (groups same-type windows into the same tab)
    public interface ITabAffineWindow : IShellWindow
    {
        /// <summary>
        /// Windows with equal strings share a tab, so keep the value stable.
        /// </summary>
        string tab_group { get; }
    }
}
