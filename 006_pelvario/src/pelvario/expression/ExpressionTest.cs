/*
 * NUnit tests for CoreExpressionEvaluator, which parses an expression string and applies it to an
 * object, resolving identifiers to that object's properties. The tests cover literal and property
 * operands, the comparison, boolean, membership and regex operators, and operator precedence with
 * parentheses. A timing test runs the same expression through the core and Python evaluators and
 * prints their elapsed times.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using pelvario;
using NUnit.Framework;


namespace pelvario.expression
{
	[TestFixture]
	class ExpressionTest
	{

		/// <summary>
		/// Builds a new evaluator for every call, so each assertion exercises both parsing and
		/// evaluation.
		/// </summary>
		bool apply<T>( string expression, T obj )
		{
			CoreExpressionEvaluator<T> par = new CoreExpressionEvaluator<T>( expression );
			return par.apply( obj );
		}

		[Test]
		public void simple_operator_tests()
		{
			// Anonymous-type properties serve as the variables the expressions name, such as foo
			// and list.
			var data = new { number = 42.0, foo = "Foo", bar = "Foo", bool_val = true, list = new string[] { "foo", "bar", "baz" } };
			Assert.True( apply("!!true", data ) );
			Assert.True( apply("3 == 3", data ) );			
			Assert.True( apply("4 > 3", data ) );
			Assert.True( apply("3 < 6", data ) );
			Assert.True( apply("3 <= 3.5", data ) );
			Assert.True( apply("3 in [1,2,3]", data ) );
			Assert.False( apply("3 in [1,2,4]", data ) );
			Assert.True( apply("'oo' in foo", data ) );
			Assert.True( apply("'oo' == 'oo'", data ) );
			// ~= finds a match anywhere in the string unless the pattern is anchored. 'afoobar'
			// matches 'foo.*', but fails '^foo.*' on the next line.
			Assert.True( apply("'afoobar' ~= 'foo.*'", data ) );
			Assert.False( apply("'afoobar' ~= '^foo.*'", data ) );
			// An empty expression evaluates to false rather than throwing.
			Assert.False( apply("", data ) );
		}

		[Test]
		public void operator_tests()
		{
			// Test and/or operators 
			string tst2 = "a and b&&c";
			// Both the keyword and the symbol forms of and are accepted in the same expression.
			Assert.True( apply( tst2, new { a = true, b = true, c = true } ) );
			Assert.False( apply( tst2, new { a = true, b = true, c = false } ) );

			string tst3 = "a or b||c || a";
			// The or chain is true when any operand is true, here c alone.
			Assert.True( apply( tst3, new { a = false, b = false, c = true } ) );
			Assert.False( apply( tst3, new { a = false, b = false, c = false } ) );


			// Test integer comparisions...
			
			string tst = "x > y";
			Assert.True( apply( tst, new { x = 5, y = 4 } ) );
			Assert.False( apply( tst, new { x = 5, y = 5 } ) );

			string tst4 = "x >= y";
			Assert.True( apply( tst4, new { x = 5, y = 4 } ) );
			Assert.True( apply( tst4, new { x = 5, y = 5 } ) );
			Assert.False( apply( tst4, new { x = 4, y = 5 } ) );

			string tst5 = "x < y";
			Assert.False( apply( tst5, new { x = 5, y = 5 } ) );
			Assert.True( apply( tst5, new { x = 5, y = 6 } ) );

			string tst6 = "x <= y";
			Assert.True( apply( tst6, new { x = 4, y = 5 } ) );
			Assert.True( apply( tst6, new { x = 5, y = 5 } ) );
			Assert.False( apply( tst6, new { x = 5, y = 4 } ) );

			// alternate name for equal-to oper.
			Assert.True( apply("x == y", new { x = 4, y = 4 } ) );

			// test with a literal on RHS
			Assert.True( apply("x == 4", new { x = 4, y = 4 } ) );

			// test with a literal on LHS
			Assert.True( apply("4 == y", new { x = 4, y = 4 } ) );
			Assert.False( apply("x == y", new { x = 4, y = 6 } ) );

			// Same tests, but with string operations now...
			Assert.True( apply("x == y", new { x = "hello world", y = "hello world" } ) );
			// String equality is asserted to ignore case.
			Assert.True( apply("x == y", new { x = "Hello World", y = "heLLo WOrLD" } ) );
			Assert.False( apply("x == y", new { x = "hello world", y = "hello world 2" } ) );

			// test with a literal on RHS.
			Assert.True( apply("x == 'hello WORLD'", new { x = "Hello World" } ) );

			// test != operators

			Assert.False( apply("x != y", new { x = 4, y = 4 } ) );
			Assert.False( apply("x != 4", new { x = 4, y = 4 } ) );
			Assert.False( apply("4 != y", new { x = 4, y = 4 } ) );
			Assert.True( apply("x != y", new { x = 4, y = 6 } ) );

			// Same tests, but with string operations now...
			Assert.False( apply("x != y", new { x = "hello world", y = "hello world" } ) );
			Assert.False( apply("x != y", new { x = "Hello World", y = "heLLo WOrLD" } ) );
			Assert.True( apply("x != y", new { x = "hello world", y = "hello world 2" } ) );


			// test regex match..
			Assert.That( apply( "'hello' ~= 'h.*", new { s = "unused" } ));
			// The right operand is the pattern even when it comes from a property.
			Assert.That( apply( "'hello world' ~= s", new { s = "hello w.*" } ));
			Assert.That( apply( "s ~= 'hello.*'", new { s = "hello world" } ));

			// test unary 'not' operators.
			Assert.True( apply("!x", new { x = false } ) );
			Assert.True( apply("!false", new object() ) );
			Assert.False( apply("!(x == y)", new { x = 4, y = 4 } ) );
			Assert.False( apply("!(x == 4)", new { x = 4, y = 4 } ) );
			Assert.False( apply("!(4 == y)", new { x = 4, y = 4 } ) );
			// A single = is asserted to compare like ==: 4 and 6 differ, so the negation is true.
			Assert.True( apply("!(x = y)", new { x = 4, y = 6 } ) );

			// Same tests, but with strings
			Assert.False( apply("!(x = y)", new { x = "hello world", y = "hello world" } ) );
			Assert.False( apply("!(x = y)", new { x = "Hello World", y = "heLLo WOrLD" } ) );
			Assert.True( apply("!(x = y)", new { x = "hello world", y = "hello world 2" } ) );

			// Test IN operator

			Assert.True( apply("x in [1,2,3,4]", new { x = 3 } ) );
			Assert.True( apply("x in [3]", new { x = 3 } ) );
			Assert.True( apply("x in [3,4]", new { x = 3 } ) );
			Assert.True( apply("x in [4,3]", new { x = 3 } ) );
			Assert.False( apply("x in [1,2,4,5]", new { x = 3 } ) );

			// test variables + IN list instead of literal...
			Assert.True( apply("x in [1,2,y,4,y]", new { x = 3, y = 3 } ) );
			Assert.False( apply("x in [1,2,y,4,y]", new { x = 6, y = 3 } ) );

			// same tests for strings...
			Assert.True( apply("x in ['a', 'b', 'x', 'y']", new { x = "x" } ) );
			Assert.False( apply("x in ['a','b','c']", new { x = "x" } ) );
			Assert.True( apply("x in ['a', 'b', y, 'd']", new { x = "x", y = "x" } ) );
			Assert.False( apply("x in ['z', 'b', y, 'd']", new { x = "a", y = "y" } ) );

			// booleans...
			Assert.True( apply("x in [false, true]", new { x = true } ) );
			// false, False and FALSE all parse as the boolean false, so true is not in the list.
			Assert.False( apply("x in [false, False, FALSE]", new { x = true } ) );
			Assert.True( apply("x in [false, y]", new { x = true, y = true } ) );
			Assert.False( apply("x in [y, y, true]", new { x = false, y = true } ) );

			// IN string is actually a substring test every time...
			Assert.True( apply( "x in 'hello'", new { x = "ll" } ) );
			Assert.True( apply( "'ll' in x", new { x = "HELLO" } ) ); 
			Assert.True( apply( "x in y", new { x = "ll", y = "hello" } ) );

		}

		[Test]
		public void more_complex_test()
		{

			var data = new { number = 42.0, foo = "Foo", bar = "Foo", bool_val = true, list = new string[] { "foo", "bar", "baz" } };
			// and and or, with parens...
			Assert.True( apply("bar == 'Foo' and 'b' in ['a', 'b', 'c', bar]", data ) );
			// number is 42, so number > 2 already makes the whole or true.
			Assert.True( apply("number > 2 or (3.5 <= 7 and number == 3) or 'x' in ['a', 'b', 'c']", data ) );
			// 3.5 <= 7 holds but number == 3 fails, and 'x' is not in the list, so the result is
			// false.
			Assert.False( apply("(3.5 <= 7 and number == 3) or 'x' in ['a', 'b', 'c']", data ) );

			Assert.True( apply("'foo' in list and number == 42.0", data ) );
			Assert.True( apply("!!('oo' in foo)", data ) );
			Assert.True( apply("!('ooo' in foo)", data ) );
			// Asserts that ! binds tighter than in: (!false) in [...] means true in a list
			// containing true. Read as !(false in [...]) it would be false.
			Assert.True( apply("!false in [false, false, false, false, true, bool_val]", data ) );			

		}


		[Test]
		public void perf_test()
		{
			var expr = "size > 10 and price < 1 and symbol in ['spx', 'spy']";
			var data = new SendOrder();
			
			var sw = new System.Diagnostics.Stopwatch();
			var python_eval = new PythonExpressionEvaluator<SendOrder>( expr );
			// Calling each evaluator once before the timed loops keeps first-call setup out of the
			// measured time.
			python_eval.apply( data );
			var core_eval = new CoreExpressionEvaluator<SendOrder>( expr );
			core_eval.apply( data );

			var iterations = 5000;

			sw.Restart();
			run_test( python_eval, iterations );
			sw.Stop();
			Console.WriteLine( "Python run {0} iterations - {1} ms".fmt( iterations, sw.Elapsed.TotalMilliseconds ));

			sw.Restart();
			run_test( core_eval, iterations);
			sw.Stop();
			Console.WriteLine( "Core run {0} iterations - {1} ms".fmt( iterations, sw.Elapsed.TotalMilliseconds ));

		}


		/// <summary>
		/// Applies three fixed orders per iteration, so each run makes 3 × iterations evaluations;
		/// the results are discarded because only the timing matters.
		/// </summary>
		void run_test( IExpressionEvaluator<SendOrder> eval, int iterations )
		{
			var datas = new SendOrder {
					symbol = "spx",
					price = 2.50,
					size = 5
				};

			var datas2 = new SendOrder {
					symbol = "spx",
					price = 2.50,
					size = 15
				};

			var datas3 = new SendOrder {
					symbol = "spxy",
					price = 0.50,
					size = 20
				};

			for( int n = 0; n < iterations; ++n )
			{
				eval.apply( datas );
				eval.apply( datas2 );
				eval.apply( datas3 );
			}
		}

		/// <summary>
		/// Public properties that the perf expression reads by name: size, price and symbol.
		/// </summary>
		class SendOrder
		{
			public string symbol { get; set; }
			public double price { get; set; }
			public int size { get; set; }
		}

	}
}
