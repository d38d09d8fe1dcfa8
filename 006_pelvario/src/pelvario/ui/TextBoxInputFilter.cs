using System.Text.RegularExpressions;

namespace pelvario.ui
{
    /// <summary>
    /// The text a TextBox accepts as input: what matches the regex (everything when there is none).
    /// </summary>
    internal class TextBoxInputFilter
    {
        readonly Regex _regex;

        TextBoxInputFilter(Regex regex) { _regex = regex; }

        public static TextBoxInputFilter create(Regex regex) => new TextBoxInputFilter(regex);

        public bool accepts(string text) => _regex == null || _regex.IsMatch(text);
    }
}
