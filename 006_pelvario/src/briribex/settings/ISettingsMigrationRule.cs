/*
 * apply returns a bool and hands back the resulting settings through its out parameter.
 */
namespace briribex.settings
{
	internal interface ISettingsMigrationRule<T>
	{
		bool apply(T settings, out T new_settings);
	}
}
