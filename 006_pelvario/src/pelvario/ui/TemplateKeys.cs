/*
 * String key for the security template, equal to its constant name.
 */
namespace pelvario.ui
{
    static class TemplateKeys
    {
        public const string SecurityKey = "SecurityKey";
    }
}
