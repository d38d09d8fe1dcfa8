/*
 * Turns identifiers into readable text and orders or abbreviates lists of names. Camel-case names
 * get spaces and optional lower-casing, and snake-case names become title case; converters expose
 * both to bindings. compare_alpha_numeric orders strings so embedded numbers compare by value,
 * reading each numeric run with _try_pop_double. get_word_tree_abbreviations gives each name the
 * shortest abbreviation that no other unresolved name shares, built by Abbrev from the name's
 * words.
 */
namespace pelvario.ui.utilities
{
	using briribex;
	using briribex.collections;
	using converters;
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Windows.Data;
	using briribex.utils;


	internal enum TextCapitalizationFormat
	{
		Default = 0,
		FirstLetterFirstWord,
		FirstLetterEveryWord
	}
	
	
	internal static class DisplayNameHelper
	{
		/// <summary>
		/// Spaces go in first, so "parseXMLValue" becomes "parse XML Value". FirstLetterEveryWord
		/// then lowercases each word's first letter unless the next letter is an upper-case ASCII
		/// letter, giving "parse XML value"; FirstLetterFirstWord only touches words preceded by a
		/// space, so the first word keeps its case.
		/// </summary>
		public static string camel_to_title_case(this string? name, TextCapitalizationFormat capitalization_format=TextCapitalizationFormat.Default)
		{
			if( null==name )
				return string.Empty;

			var result = _insert_spaces_to_camel_case(name);
			switch( capitalization_format )
			{
				case TextCapitalizationFormat.FirstLetterFirstWord:
					return Regex.Replace(result, @"\b \b\w(?![A-Z])", m=>_first_letter_lower_case(m.Value));
				case TextCapitalizationFormat.FirstLetterEveryWord:
					return Regex.Replace(result, @"\b\w(?![A-Z])", m=>_first_letter_lower_case(m.Value));
				case TextCapitalizationFormat.Default:
				default:
					return result;
			}
		}


		public static IValueConverter CamelCaseSpacesConverter = ValueConverter.create(obj=>_insert_spaces_to_camel_case(obj?.ToString() ?? string.Empty));
		
		public static string snake_to_title_case(string? name, string regex="[A-Za-z0-9_\\-\\s\\(\\)]*")
		{
			if( null==name )
				return string.Empty;

			// Only the leading run of allowed characters is kept; with the default pattern an
			// empty match still succeeds and yields an empty string.
			var match = Regex.Match(name, regex);
			if( !match.Success )
				return string.Empty;

			// $+ is the last captured group, so leading underscores and hyphens are dropped:
			// "__max_speed" becomes "max_speed" and then "Max Speed".
			name = Regex.Replace(match.Value, @"(_|-)*(.*)", "$+");
			name = name.Replace('_',' ');
			return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(name);
		}
		
		public static IValueConverter SnakeToTitleCaseConverter = ValueConverter.create(obj=>snake_to_title_case(obj?.ToString()));
		public static IValueConverter ExpressionSnakeToTitleCaseConverter = ValueConverter.create(obj=>snake_to_title_case(obj?.ToString(), "[A-Za-z0-9_\\-\\s\\(\\)<>=]*"));


		/// <summary>
		/// Nulls sort first. Numeric runs compare by value, so "item9" orders before "item10";
		/// where only one side starts a number, that side orders first. Other characters compare
		/// one at a time in the current culture, and a string that is a prefix of the other orders
		/// first.
		/// </summary>
		public static int compare_alpha_numeric(this string? a, string? b)
		{
			if( null==a ) {
				if( null!=b )
					return -1;

				return 0;
			}

			if( null==b )
				return 1;


			int i=0, j=0, result = 0;
			for( ; i<a.Length; ) {
				if( j==b.Length )
					return 1;

				if( _try_pop_double(a, ref i, out var a_value) ) {
					if( _try_pop_double(b, ref j, out var b_value) ) {
						result = a_value.CompareTo(b_value);
					}
					else {
						return -1;
					}
				}
				else if( _try_pop_double(b, ref j, out double b_value) ) {
					return 1;
				}
				else {
					result = string.Compare(a, i++, b, j++, 1);
				}

				if( result!=0 )
					return result;
			}

			if( j!=b.Length )
				return -1;

			return 0;
		}


		public static Dictionary<string,string> get_word_tree_abbreviations(IEnumerable<string> names) => get_word_tree_abbreviations(names, n=>n);


		public static Dictionary<T,string> get_word_tree_abbreviations<T>(IEnumerable<T> keys, Func<T,string> fmt) => get_word_tree_abbreviations(keys, fmt, EqualityComparer<T>.Default);

		public static Dictionary<T,string> get_word_tree_abbreviations<T>(IEnumerable<T> keys, Func<T,string> fmt, IEqualityComparer<T> key_comparer)
		{
			var abbreviations = new Dictionary<T,string>(key_comparer);
			var abrevs = new List<(T,Abbrev)>(keys.Select(n=>(n,new Abbrev(fmt(n)))));

			// Each round tries candidates of char_count characters. A name is assigned and removed
			// once no other remaining name yields the same candidate, or once char_count reaches
			// its full length. Removal leaves i in place because the next entry shifts into slot
			// i. Candidates can be longer than char_count; see Abbrev.abbreviate.
			for( var char_count=1; abrevs.Count>0; ++char_count ) {
				for( var i = 0; i<abrevs.Count; ) {
					string candidate;
					if( char_count==abrevs[i].Item2.full_name.Length ) {
						candidate = abrevs[i].Item2.full_name;
					}
					else {
						candidate = abrevs[i].Item2.abbreviate_str(char_count);

						if( abrevs.ExceptAt(i).Any(a=>candidate==a.Item2.abbreviate_str(char_count)) ) {
							++i;
							continue;
						}
					}

					abbreviations.Add(abrevs[i].Item1, candidate);
					abrevs.RemoveAt(i);
				}
			}

			return abbreviations;
		}


		/// <param name="names"></param>
		/// <returns>
		/// key: unique logical word
		/// value: first letter of each logical word
		/// </returns>
		private static Dictionary<string,string> get_logical_abbreviations(IEnumerable<string> names)
		{
			var result = new Dictionary<string,string>();
			var remaining = names.Where(n=>!string.IsNullOrEmpty(n)).ToList();
			switch( remaining.Count )
			{
				case 0:
					break;
				

				case 1:
					result.Add(remaining[0], new string(remaining[0][0],1));
					break;
				

				default:
					for( var i = 0; i<remaining.Count; ) {
						if( remaining[i].Length==1 ) {
							result.Add(remaining[i], remaining[i]);
							remaining.RemoveAt(i);
						}
						else {
							++i;
						}
					}

					// Names are grouped by first letter and the recursion runs on their tails, so
					// a lone name in a group still gains its second letter. Trace for "apple" and
					// "avocado": the tails "pple" and "vocado" become "pp" and "vo", giving "app"
					// and "avo".
					foreach( var kv in remaining.GroupBy(n=>n[0]).ToDictionary(g=>g.Key, g=>g.ToList()) ) {
						var tails = get_logical_abbreviations(kv.Value.Select(n=>n.Substring(1)));
						foreach( var name in kv.Value ) {
							result[name] = string.Concat(name[0].ToString(), tails[name.Substring(1)]);
						}
					}
					break;
			}
			return result;
		}


		private static string _first_letter_lower_case(string word)
		{
			if( null==word )
			{
				return word;
			}

			// The first letter after any leading non-letters is lowered, so " Word" from the
			// camel-case regex becomes " word".
			int index = word.TakeWhile((char c) => !Char.IsLetter(c)).Count();
			if( index<word.Length )
			{
				var charArray = word.ToCharArray();
				charArray[index] = char.ToLower(charArray[index]);
				word = new string(charArray);
			}
			return word;
		}
		
		
		/// <summary>
		/// Trim is needed because the first alternative also matches at position 0 of a name like
		/// "MyName", leaving a leading space.
		/// </summary>
		private static string _insert_spaces_to_camel_case(string name) => Regex.Replace(name, @"(?=\p{Lu}\p{Ll})|(?<=\p{Ll})(?=\p{Lu})", " ").Trim();


		private static bool _is_numeric_related(char ch)
		{
			switch( ch )
			{
			case '0': case '1': case '2':
			case '3': case '4': case '5':
			case '6': case '7': case '8':
			case '9': case '-': case '.':
			case ',':
				return true;

			default:
				return false;
			}
		}


		private static bool _try_pop_double(string str, ref int pos, out double result)
		{
			char[] sub = System.Array.Empty<char>();
			var count = 0;
			for( ; pos+count<str.Length && _is_numeric_related(str[pos+count]); ++count ) {
				ArrayHelper.ensure_capacity(ref sub, count + 1);
				sub[count] = str[pos+count];
			}

			// The whole run must parse. A lone "-" fails, and pos stays unchanged so the caller
			// compares that character as text.
			if( double.TryParse(new string(sub), NumberStyles.Any, CultureInfo.CurrentCulture, out result) ) {
				pos += count;
				return true;
			}

			result = 0;
			return false;
		}


		private struct Abbrev
		{
			public readonly string full_name;


			public Abbrev(string full_name)
			{
				this.full_name = full_name;
			}


			/// <summary>
			/// Splits at each lower-to-upper change and upper-cases the first character, so a run
			/// of capitals stays with what follows: "maxXMLSize" yields "Max" and "XMLSize".
			/// </summary>
			public IEnumerable<string> words {
				get {
					System.Text.StringBuilder? word = null;
					char previous = default;
					foreach( char ch in full_name ) {
						if( null==word ) 
						{
							previous = char.ToUpper(ch);
							word = new System.Text.StringBuilder();
							word.Append(previous);
							continue;
						}

						if( !char.IsUpper(ch) )
						{
							word.Append(ch);
						}
						else if( char.IsUpper(previous) )
						{
							word.Append(ch);
						}
						else
						{
							yield return word.ToString();
							word.Clear();
							word.Append(ch);
						}

						previous = ch;
					}

					if( null==word )
						yield break;

					string end = word.ToString();
					if( string.IsNullOrEmpty(end) )
						Log.assert(false, "Empty End");
					yield return end;
				}
			}


			public string abbreviate_str(int count)
			{
				char[] result = new char[count];
				int i = 0;
				var chars = abbreviate(count);
				if( chars.Count()>count )
					result = new char[chars.Count()];
				foreach( var ch in chars )
				{
					result[i++] = ch;
				}
				return new string(result);
			}


			public IEnumerable<char> abbreviate(int count)
			{
				if( count>=full_name.Length )
				{
					foreach( char ch in full_name )
					{
						yield return ch;
					}

					yield break;
				}


				var word_set = words.ToList();
				// With fewer characters than words, only the initials of the first count words are
				// used.
				if( count<word_set.Count ) {
					for( int i=0; i<count; ++i ) {
						yield return word_set[i][0];
					}
					yield break;
				}


				// Characters are dealt round-robin, one more per word per pass, until count is
				// reached or every word is used up. A pass can overshoot: "Max" and "Size" with
				// count 3 take two each and give "MaSi", which is why abbreviate_str may enlarge
				// its buffer.
				var set_counts = new int[word_set.Count];
				for( int total_set_count=0; total_set_count<count; ) {
					int entry_val = total_set_count;
					for( int j = 0; j<word_set.Count; ++j ) {
						if( word_set[j].Length>set_counts[j] ) {
							set_counts[j]++;
							total_set_count++;
						}
					}

					if( entry_val==total_set_count )
						break;
				}

				for( int i=0; i<word_set.Count; ++i ) {
					for( int j=0; j<set_counts[i]; ++j ) {
						yield return word_set[i][j];
					}
				}
			}
		}
	}
}
