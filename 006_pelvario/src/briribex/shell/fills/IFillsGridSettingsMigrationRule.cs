using pelvario.ui.settings;

namespace briribex.settings
{
    /// <summary>
    /// The migration rules of the fills window's grid settings (exported by FillsWindowFactory,
    /// imported by UserSettingsHub).
    /// </summary>
    internal interface IFillsGridSettingsMigrationRule : ISettingsMigrationRule<GridSettings>
    {
    }
}
