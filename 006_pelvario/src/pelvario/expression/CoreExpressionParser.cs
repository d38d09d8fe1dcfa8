using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using briribex;

namespace pelvario.expression
{
	// parses simple expressions
	class CoreExpressionParser
	{
		/// <summary>
		/// Cursor over the rule text that can step back one char. It starts before the first char
		/// (index -1), so MoveNext must run before Current is read.
		/// </summary>
		class BidirectionayStringEnumerator
		{
			public BidirectionayStringEnumerator(string str)
			{
				_data = str;
			}

			public string Expression { get { return _data; } }			
			public char Current { get { return _data[index]; } }
			/// <summary>
			/// Returns '\n' past the end, so lookahead tests like Next == '=' fail instead of
			/// reading beyond the string.
			/// </summary>
			public char Next { get { return AtEnd ? '\n' : _data[index+1]; } }
			public int Position { get { return index; } }
			/// <summary>
			/// True when no char follows the current one. MoveNext then returns false and the
			/// cursor stays on the last char.
			/// </summary>
			public bool AtEnd { get { return index + 1 >= _data.Length; } }
			
			public bool MoveNext()
			{
				if(AtEnd) 
					return false;
				index += 1;
				return true;
			}
			
			public bool MoveBack()
			{
				if(index > 0)
				{
					index -= 1;
					return true;
				}
				return false;
			}
			
			string _data;
			int index = -1;
		}
	
		// try reduce a string to an expression
		// returns true on success and modifies 'result' argument
		// else, exceptions are suppressed and false is returned.
		internal bool try_parse(string str, out Token result)
		{
			// Blank input gives a null result and false without lexing.
			if(string.IsNullOrWhiteSpace(str))
				result = null;
			else
			{
				// lex is lazy, so errors thrown while lexing (e.g. a single '|') surface inside
				// tree and are caught below.
				IEnumerable<Token> tokens = lex(str);

				try
				{
					// With assert_valid false, tree throws instead of asserting, so a malformed
					// rule ends as false here.
					result = tree(tokens, assert_valid:false);
				}
				catch(Exception)
				{
					result = null;
				}
			}
			return result != null;
		}
		
		// parse string into a token tree
		// exceptions are thrown if parser fails.
		internal Token parse(string str)
		{
			// Blank input returns null rather than throwing.
			if(string.IsNullOrWhiteSpace(str))
				return null;
			
			IEnumerable<Token> tokens = lex(str);
			return tree(tokens);
		}
		
	
		// lexes a string of complex logic. 
		private IEnumerable<Token> lex(string str)
		{
			var iter = new BidirectionayStringEnumerator(str);
			
			// Each token reader leaves the cursor on its own last char, so this step lands on the
			// first unread char.
			while(iter.MoveNext())
			{
				if(char.IsWhiteSpace(iter.Current))
					continue;
				else
				{
					var token = next_token(iter);
					if(token != null)
						yield return token;
				}
			}
		}
		
		private Token next_token(BidirectionayStringEnumerator iter)
		{
			if(char.IsNumber(iter.Current))
				return lexnumber(iter);
			else if(char.IsLetter(iter.Current))
				return lexproperty(iter);
				
			switch(iter.Current)
			{
			case '_':
				return lexproperty(iter);
			case '(':
				return lex_paren(iter);
			case '[':
				return lex_list(iter);
			case '~':
				return lex_match(iter);
			case '=':
				return lex_eq(iter);
			case '>':
				return lex_gt(iter);
			case '<':
				return lex_lt(iter);
			case '|':
				// Only "||" and "&&" are accepted; a single '|' or '&' throws.
				Assume(iter, '|');
				return new OrOperator();
			case '&':
				Assume(iter, '&');
				return new AndOperator();
			case '!':
				return lex_not(iter);
			case '"':
			case '\'':
				return lex_string(iter);
			// '#' consumes the rest of the input. This and unrecognised chars return null;
			// lex, lex_paren and lex_list drop null tokens.
			case '#': // comment
				do{}while(iter.MoveNext());
				break;
			}
			return null;
		}

		private Token lex_not(BidirectionayStringEnumerator iter)
		{
			if(iter.Next == '=')
			{
				iter.MoveNext();
				return new NotEquals();
			}
			else
			{
				return new NotOperator();
			}			
		}

		
		/// <summary>
		/// Entered on '('. Nested groups recurse through next_token, so an inner ')' is consumed by
		/// the inner call. Stops at ')' or end of input.
		/// </summary>
		private Token lex_paren(BidirectionayStringEnumerator iter)
		{
			var sub_statements = new List<Token>();

			bool more = iter.MoveNext();
			
			while(more && iter.Current != ')')
			{
				var token = next_token(iter);

				if(token != null)
				{						
					sub_statements.Add(token);
				}
				more = iter.MoveNext();
			}
				
			return new GroupToken(sub_statements);			
		}

		private Token lex_list(BidirectionayStringEnumerator iter)
		{
			var sub_statements = new List<Token>();

			bool more = iter.MoveNext();
			
			// Commas and spaces between items match no case in next_token and are dropped as null,
			// so [1, 2] and [1 2] lex alike.
			while(more && iter.Current != ']')
			{
				var token = next_token(iter);

				if(token != null)
				{						
					sub_statements.Add(token);
				}
				more = iter.MoveNext();
			}
			
			return new ListToken(sub_statements);			
		}
		
		
		private void Assume(BidirectionayStringEnumerator iter, char p)
		{
			if(iter.Next != p)
			{
				throw new ArgumentException("expected " + p + " after " + (iter.Current), iter.Position.ToString());
			}
			iter.MoveNext();
		}

		/// <summary>
		/// No escapes; the string ends at the same quote char it opened with, so "it's" keeps the
		/// apostrophe.
		/// </summary>
		private Token lex_string(BidirectionayStringEnumerator iter)
		{
			// One shared builder holds the token being read; every reader clears it first.
			result.Clear();
			var quote = iter.Current;
			while(iter.MoveNext())
			{
				if(iter.Current == quote)
				   break;
				result.Append(iter.Current);
			}
			return new StringToken(result.ToString());
		}

		private Token lex_gt(BidirectionayStringEnumerator iter)
		{
			if(iter.Next == '=')
			{
				iter.MoveNext();
				return new GTE();
			}
			else
			{
				return new GT();
			}
		}

		private Token lex_lt(BidirectionayStringEnumerator iter)
		{
			if(iter.Next == '=')
			{
				iter.MoveNext();
				return new LTE();
			}
			else
			{
				return new LT();
			}
		}
		
		private Token lex_match(BidirectionayStringEnumerator iter)
		{
			if(iter.Next == '=')
			{
				iter.MoveNext();
				return new Match();
			}
			else
				throw new ArgumentException("expected '=' after '~'", iter.Position.ToString());
		}

		private Token lex_eq(BidirectionayStringEnumerator iter)
		{
			if(iter.Next == '=')
			{
				iter.MoveNext();
			}
			// with or without the '='
			// we parse as equals expression
			return new Equals();
				
		}

		Token lexproperty(BidirectionayStringEnumerator iter)	
		{
			result.Clear();
			result.Append(iter.Current);

			while(iter.MoveNext())
			{
				var c = iter.Current;
				
				// Dots are part of the name, so a.b lexes as one Property.
				if(char.IsLetterOrDigit(c) || c == '.' || c == '_')
				{
					result.Append(iter.Current);
				}
				else
				{
					// Step back so the char that ended the name is lexed next.
					iter.MoveBack();
					break;
				}
			}
				
			var str = result.ToString();
			var lower = str.ToLower();
			// or/and/in are case-sensitive ("AND" becomes a Property); true/false match any case.
			if(str == "or")
				return new OrOperator();
			if(str == "and")
				return new AndOperator();
			if(str == "in")
				return new InOperator();
			if(lower=="true")
				return new BoolToken(true);
			if(lower=="false")
				return new BoolToken(false);						
			
			
			return new Property(result.ToString());
		}
		StringBuilder result = new StringBuilder();
		
		private Token lexnumber(BidirectionayStringEnumerator iter)
		{			
			result.Clear();
			result.Append(iter.Current);

			// Takes any run of digits and dots; double.Parse then decides validity.
			while(char.IsNumber(iter.Next) || iter.Next == '.')
			{
				iter.MoveNext();
				result.Append(iter.Current);
			}
			return new Number(result.ToString());
		}
		
		
		// construct a tree from a set of tokens by 
		// finding adjacent operations and making them subtrees.
		// e.g.
		//    Left  Operator Right
		// -> Number +        Number
		// -> Set    Operator Set		
		//
		// loop while count > 1, if count is finally 1 then we return Tokens[0]
		// if count > 1 then there was a parse error, left and right operators
		// were not able to be paired up adjacent to an operator

		private Token tree(IEnumerable<Token> tokens, bool assert_valid=true)
		{
			// Passes run in order: groups, NOT, comparisons, and/or. So "a > 1 and b < 2" becomes
			// And(GT, LT).
			List<Token> reduction = tokens.ToList();
			
			// convert all top-level sub-statements into trees
			for(int i=0; i < reduction.Count; ++i)
			{
				if(reduction[i] is GroupToken)
					reduction[i] = tree(((GroupToken)reduction[i]).Items, assert_valid);
			}
		
			// NOT operator is low priority and combines a-priority
			for(int i=reduction.Count-1; i >= 0; --i)
			{
				// Scanned right to left so "!!a" nests: the inner Not takes a first, then the
				// outer Not takes it.
				if(reduction[i] is NotOperator && ((NotOperator)reduction[i]).Child == null)
				{
					((NotOperator)reduction[i]).Child = reduction[i+1];
					reduction.RemoveAt(i+1);
				}
			}
			
			// reduce all comparison operators first.
			// whereby left and right side operands become children of this node (the operator)
			for(int i=0; i < reduction.Count; ++i)
			{
				if(reduction[i] is CompareOperator)
				{
					var compare = ((CompareOperator)reduction[i]);
					
					// A comparison already holding operands came out of a reduced group and is
					// treated as an operand here.
					if(compare.Left != null)
					{
						// join to right side (operation is complete)
						// this shouldn't normally happen as we should iterate to reduction.Count-1
						
						if(compare.Right == null)
						{
							   if(assert_valid)
								  Log.assert(false, "");
							   else
								  throw new InvalidOperationException("CompareOperator right side operand is null.");
						}
						continue;
					}

					compare.Left = reduction[i-1];
					compare.Right = reduction[i+1];
					// Removing i+1 before i-1 keeps i-1 pointing at the left operand; after i-=1
					// the loop resumes at the item after this operator.
					reduction.RemoveAt(i+1);
					reduction.RemoveAt(i-1);
					i-=1;
				}
			}
			
			// reduce logical operations ( or and ). Again left/right operands
			// become children of the operator.
			for(int i=0; i < reduction.Count; ++i)
			{
				// and/or share one priority and group left to right: "a or b and c" becomes
				// And(Or(a,b), c).
				if(reduction[i] is JoinOperator)
				{
					var op = (JoinOperator)reduction[i];

					if(op.Left != null)
					{
							Log.assert(op.Right != null, "");
							continue;
					}

					op.Left = reduction[i-1];
					op.Right = reduction[i+1];
					reduction.RemoveAt(i+1);
					reduction.RemoveAt(i-1);
					i-=1;
				}
			}
			
					
			// Anything left over means some operands were never paired with an operator.
			if(reduction.Count != 1)
			{
			   if(assert_valid)
					Log.assert(false, "");
			   else
					throw new InvalidOperationException("Expression tree was not reduced to a single token.");
			}

			return reduction.First();						
		}
		
	}
}
