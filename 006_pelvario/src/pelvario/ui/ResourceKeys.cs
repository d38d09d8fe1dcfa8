/*
 * String keys for shared resources, each equal to its own constant name.
 */
namespace pelvario.ui
{
    static class ResourceKeys
    {
        public const string Securities = "Securities";
        public const string Accounts = "Accounts";
        public const string Users = "Users";
        public const string Sides = "Sides";
    }
}
