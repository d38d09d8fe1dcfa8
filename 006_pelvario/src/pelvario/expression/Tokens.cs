/*
 * Token types form the syntax tree that CoreExpressionParser builds, and each one turns itself
 * into a System.Linq.Expressions node against a single parameter, so the whole tree can be
 * compiled into a predicate. Constants emit literal values, Property reads a member of the
 * parameter, comparison and join operators combine the expressions of their Left and Right
 * children, and NotOperator wraps its Child. The parser fills Left, Right and Child in place while
 * it reduces its token list, so create_expression only works after that reduction. GroupToken only
 * carries parenthesised tokens until the parser replaces it with its reduced subtree.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;

namespace pelvario.expression
{
	abstract class Token
	{
		/// <summary>
		/// Builds the expression for this node and reads members from param; composite tokens call
		/// this on their children recursively.
		/// </summary>
		public abstract Expression create_expression(ParameterExpression param);
	}
	
	abstract class Constant : Token
	{	
	}
	
	abstract class BinaryOperator : Token
	{
		/// <summary>
		/// The parser's tree reduction sets these to the tokens before and after the operator; a
		/// non-null Left marks the operator as already reduced.
		/// </summary>
		public Token Left { get; set; }
		public Token Right { get; set; }
	}
		
	/// <summary>
	/// The parser reduces comparisons before join operators, so `a &gt; 1 and b &lt; 2` groups as
	/// (a &gt; 1) and (b &lt; 2).
	/// </summary>
	abstract class CompareOperator : BinaryOperator { }
	abstract class JoinOperator : BinaryOperator { }	

	abstract class NItemtoken : Token
	{
		/// <summary>
		/// Copies the children into an array, so Items stays fixed even when the caller's sequence
		/// is lazy.
		/// </summary>
		public NItemtoken(IEnumerable<Token> children) { Items = children.ToArray(); }
		public IEnumerable<Token> Items { get; private set; }
	}
	
	class Property : Constant
	{
		public Property(string name) { Name = name;}
		public string Name { get; private set;}
		
		public override string ToString()
		{
			return "Prop:" + Name;
		}
		
		public override Expression create_expression(ParameterExpression param)
		{
			var p = Expression.PropertyOrField(param, Name);
			// Numeric member types are widened to double, because Expression comparisons need
			// operands of the same type and Number literals are always double; an int member
			// holding 3 compared with literal 3 becomes 3.0 against 3.0. Other types, including
			// double, string and bool, pass through unchanged.
			if(new[]{ typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(decimal) }.Contains(p.Type))
				return Expression.Convert(p, typeof(double));
			
			return p;
		}
	}

	class Number : Constant
	{		
		/// <summary>
		/// Parsed with the invariant culture, so "1.5" reads as one and a half under any locale;
		/// text with more than one dot, such as "1.2.3", makes double.Parse throw.
		/// </summary>
		public Number(string number) { Value = double.Parse(number, CultureInfo.InvariantCulture); }
		public double Value { get; private set; }
		
		public override string ToString()
		{
			return Value.ToString();
		}
		
		public override Expression create_expression(ParameterExpression a)
		{
			return Expression.Constant(Value);
		}
	}
	
	class StringToken : Constant
	{
		public StringToken(string s) { Value = s; }
		public string Value { get; private set; }
		public override string ToString() { return "Str:" + Value; }
		public override Expression create_expression(ParameterExpression a)
		{
			return Expression.Constant(Value);
		}
	}
	
	class BoolToken : Constant
	{
		public BoolToken(bool val) { Value = val; }
		public bool Value { get; private set; }
		public override Expression create_expression(ParameterExpression a)
		{
			return Expression.Constant(Value);
		}
	}

	class Match : CompareOperator
	{	
		public override Expression create_expression(ParameterExpression param)
		{
			var left = Left.create_expression(param);

			// A string literal pattern is compiled once into a Regex constant when the expression
			// is built; any other right side is passed as a string and matched through the static
			// Regex.IsMatch on every evaluation.
			if(Right is StringToken)
			{
				// if regex is pre-compileable (is a string), then we compile it here...
				Regex compiled = new Regex(((StringToken)Right).Value, RegexOptions.Compiled);
				// The private static helpers are found by name through reflection, so renaming
				// match_fast or match breaks this lookup when the expression is built.
				return Expression.Call(GetType().GetMethod("match_fast", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static), left, Expression.Constant(compiled));
			}
			else
			{
				// if regex is a matching string, then we call the regular expression to match it
				var right = Right.create_expression(param);
				return Expression.Call(GetType().GetMethod("match", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static), left, right);
			}
		}
		
		static bool match(string input, string pattern)
		{
			return Regex.IsMatch(input, pattern);
		}

		static bool match_fast(string input, Regex re)
		{			
			return re.IsMatch(input);
		}
		
	}

	class Equals : CompareOperator
	{
		public override Expression create_expression(ParameterExpression param)
		{
			var left = Left.create_expression(param);
			var right = Right.create_expression(param);
			// Two string operands are compared with string.Compare ignoring case, so "Abc" ==
			// "abc" is true; every other pair goes to Expression.Equal, which needs matching
			// operand types.
			if(left.Type == typeof(string) && right.Type == typeof(string))
			{
				return Expression.Equal(
					Expression.Call(typeof(string).GetMethod("Compare",new []{typeof(string),typeof(string), typeof(bool)}), left, right, Expression.Constant(true)),
					Expression.Constant(0));
			}
			return Expression.Equal(Left.create_expression(param), Right.create_expression(param));
		}
	}
	
	class NotEquals : CompareOperator
	{
		public override Expression create_expression(ParameterExpression param)
		{
			// Reuses Equals, so != also compares strings ignoring case, and then negates the
			// result.
			return Expression.Not(new Equals { Left = Left, Right = Right }.create_expression(param));
		}
	}
	
	class GT : CompareOperator
	{
		public override Expression create_expression(ParameterExpression param)
		{
			return Expression.GreaterThan(Left.create_expression(param), Right.create_expression(param));	
		}
	}

	class GTE : CompareOperator
	{
		public override Expression create_expression(ParameterExpression param)
		{
			return Expression.GreaterThanOrEqual(Left.create_expression(param), Right.create_expression(param));	
		}
	}
	
	class LT : CompareOperator
	{
		public override Expression create_expression(ParameterExpression param)
		{
			return Expression.LessThan(Left.create_expression(param), Right.create_expression(param));	
		}
	}
	
	class LTE : CompareOperator
	{
		public override Expression create_expression(ParameterExpression param)
		{
			return Expression.LessThanOrEqual(Left.create_expression(param), Right.create_expression(param));	
		}
	}
	

	class OrOperator : JoinOperator
	{
		public override Expression create_expression(ParameterExpression param)
		{
			// OrElse and AndAlso short-circuit, so the right side is not evaluated when the left
			// side already decides the result.
			return Expression.OrElse(Left.create_expression(param), Right.create_expression(param));
		}
	}
	
	class AndOperator : JoinOperator
	{
		public override Expression create_expression(ParameterExpression param)
		{
			return Expression.AndAlso(Left.create_expression(param), Right.create_expression(param));
		}
	}
	
	// allows for xxx in (val, val, val) and val in xxx syntax
	class InOperator : CompareOperator
	{
		public override Expression create_expression(ParameterExpression param)
		{
			var left = Left.create_expression(param);
			var right = Right.create_expression(param);
			
			// The helper is chosen from the left operand's type. A string on the left with a
			// string on the right does a case-insensitive substring test, so "ab" in "xABy" is
			// true. A string on the left with any other right side expects a string sequence and
			// tests membership ignoring case. Double and bool left operands test membership in a
			// sequence of their own type.
			if(left.Type == typeof(string))
			{
				System.Reflection.MethodInfo method;
				if(right.Type == typeof(string))
				    method = GetType().GetMethod("in_str_str", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
				else
				    method = GetType().GetMethod("in_str", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		
				return Expression.Call(method, left, right);										
			}
			else if(left.Type == typeof(double))
				return Expression.Call(GetType().GetMethod("in_double", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static), left, right);
			else if(left.Type == typeof(bool))
				return Expression.Call(GetType().GetMethod("in_bool", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static), left, right);
			else
				throw new ArgumentException("Unsupported types in 'in' operator");
		}

		
		
		static bool in_str(string item, IEnumerable<string> set)
		{
			return set.Contains(item, StringComparer.InvariantCultureIgnoreCase);
		}
		
		static bool in_str_str(string item, string other)
		{
			return other.ToLower().Contains(item.ToLower());
		}
		
		static bool in_double(double item, IEnumerable<double> set)
		{
			return set.Contains(item);
		}
		
		static bool in_bool(bool item, IEnumerable<bool> set)
		{
			return set.Contains(item);
		}
	}
	
	class NotOperator : Token
	{
		/// <summary>
		/// The parser fills this with the token right after the '!'. Its reduction runs right to
		/// left, so `!!a` nests as !(!a).
		/// </summary>
		public Token Child { get; set; }
		public override Expression create_expression(ParameterExpression param)
		{
			return Expression.Not(Child.create_expression(param));
		}
	}
	
	class ListToken : NItemtoken
	{
		public ListToken(IEnumerable<Token> c) : base(c) { }
		
		public override string ToString()
		{
			return "[" + string.Join(",", Items) + "]";
		}
	
		public override Expression create_expression(ParameterExpression param)
		{
			// special case: constant array, we hoist this array specially into its type
			// this will be faster than converting object objects
			if(Items.All(i=> i is Constant && !(i is Property)))
			{
				// The first item decides the array element type; Cast then throws if a later
				// constant has a different token type, as in ["a", 1].
				var t = Items.First();
				if(t is StringToken)
					return Expression.Constant((from v in Items.Cast<StringToken>() select v.Value).ToArray());
				if(t is Number)
					return Expression.Constant((from v in Items.Cast<Number>() select v.Value).ToArray());
				if(t is BoolToken)
					return Expression.Constant((from v in Items.Cast<BoolToken>() select v.Value).ToArray());
			}
			
			// Lists that hold properties or other expressions become a runtime array whose element
			// type is taken from the first item.
			var items = from i in Items select i.create_expression(param);
			return Expression.NewArrayInit(items.First().Type, items);		
		}
	}
		
	class GroupToken : NItemtoken
	{
		public GroupToken(IEnumerable<Token> c) : base(c) { }
		public override Expression create_expression(ParameterExpression a)
		{
			// The parser's tree step replaces each GroupToken in the list it reduces with the tree
			// built from its Items, so this is reached only for a group left elsewhere.
			throw new NotSupportedException();
		}
	}			
}
