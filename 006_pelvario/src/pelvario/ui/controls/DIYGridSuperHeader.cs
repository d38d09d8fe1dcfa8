/*
 * Describes a header that spans grid columns, holding its width, full and short labels and style
 * name; TemplateName and DataContext are never set here.
 */
namespace pelvario.ui.controls {
	using System.Linq;

	class DIYGridSuperHeader {

		public DIYGridSuperHeader(int width, string header, string shortheader = null, string style = "") {
			this.Width = width;
			this.FullHeader = header;
			// With no short header given, the capitals of the full header are used, so "Total
			// Price" becomes "TP".
			this.ShortHeader = shortheader ?? string.Join("", header.Where(char.IsUpper));
			this.StyleName = style;
		}

		public int Width { get; private set; }
		public string FullHeader { get; private set; }
		public string ShortHeader { get; private set; }
		public string StyleName { get; private set; }
		public string TemplateName { get; private set; }
		public object DataContext { get; private set; }

		public override string ToString() {
			return $"{this.FullHeader}-{this.Width}";
		}

	}
}
