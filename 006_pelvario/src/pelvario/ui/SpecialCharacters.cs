/*
 * The bullet character, both as a string and as a char.
 */
namespace pelvario.ui
{
    static class SpecialCharacters
    {
        public const string Dot = "•";
        public const char DotChar = '•';
    }
}
