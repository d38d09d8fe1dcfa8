/*
 * Hands out a fresh string id for a shell window thread on each call to next_id.
 */
namespace briribex.shell
{
	internal interface IShellWindowThreadIDProvider
	{
		string next_id();
	}
}
