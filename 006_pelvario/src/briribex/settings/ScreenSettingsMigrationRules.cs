using pelvario.ui.settings;

namespace briribex.settings
{
    /// <summary>
    /// The migration rules of the old P&amp;L window's grid settings (exported by PAndLWindowFactory,
    /// imported by UserSettingsHub).
    /// </summary>
    internal interface IPAndLGridSettingsMigrationRule : ISettingsMigrationRule<GridSettings>
    {
    }

    /// <summary>
    /// The migration rules of the synthetic management grid settings (exported by
    /// SyntheticManagementWindowFactory, imported by UserSettingsHub).
    /// </summary>
    internal interface ISyntheticManagementMigrationRule : ISettingsMigrationRule<GridSettings>
    {
    }

    /// <summary>
    /// The migration rules of the market view grid settings (imported by UserSettingsHub).
    /// </summary>
    internal interface IMarketViewGridSettingsMigrationRule : ISettingsMigrationRule<GridSettings>
    {
    }
}
