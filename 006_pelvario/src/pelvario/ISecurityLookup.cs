/*
 * Looks up a SecurityTuple by its uint security key.
 */
namespace pelvario
{
	internal interface ISecurityLookup
	{
		SecurityTuple get_security(uint security_key);
	}
}
