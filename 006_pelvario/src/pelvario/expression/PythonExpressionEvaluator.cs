using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;
using IronPython.Hosting;

namespace pelvario.expression
{

	/// <summary>
	/// Runs a Python rule with each public property of the argument exposed as a variable of the
	/// same name.
	/// </summary>
	public class PythonExpressionEvaluator<T> : IExpressionEvaluator<T>
	{
		ScriptEngine _engine;						
		CompiledCode _compiled;						
		ScriptScope _scope;
		FastPropertyAccessor _props;
		
		
		public PythonExpressionEvaluator(string expression) : this(null, null, expression) { }
		public PythonExpressionEvaluator(FastPropertyAccessor accessor, string expression) : this(null, accessor, expression) { }
		
		public PythonExpressionEvaluator(ScriptEngine engine, FastPropertyAccessor accessor, string expression)
		{
			_engine = engine ?? DefaultEngine; 
			_props  = accessor ?? new FastPropertyAccessor();			
			Expression = expression;
			
			// Compiled once here; apply only executes. Trimmed because leading whitespace would
			// read as Python indentation.
			_compiled = _engine.CreateScriptSourceFromString(expression.Trim(), SourceCodeKind.AutoDetect).Compile();
			_scope = _engine.CreateScope(_vars);
		}
				
		public static ScriptEngine DefaultEngine 
		{
			get { return _default_engine.Value; }
		}
		
		public string Expression { get; private set;}

		Dictionary<string,object> _vars = new Dictionary<string, object>();

		
		// Apply expression script to the given argument.
		// Because not a statically compiled expression, will crash if it's not correct.
		// Target type two must be public properties		
		public bool apply(T arg)
		{
			// One scope per instance is refilled on every call, so filling and executing are held
			// under one lock.
			lock(_scope)
			{
				dynamic result = _compiled.Execute(get_scope(arg));
				// The script must yield a bool; any other result makes this cast throw.
				return (bool)result;
			}
		}

	
		// Returns a set of valid expression values from the argument
		//
		// Scope is limited to all public properties from the target expression
		// e.g. if the expression is a match_maker then the required scope will be
		// that of the match_maker object, limited to public properties.
		ScriptScope get_scope(object argument)
		{
			_vars.Clear();
			foreach(var prop in _props.properties(argument))
			{
				_scope.SetVariable(prop.Item1, prop.Item2);
			}
			return _scope;
		}
		
		/// <summary>
		/// Created on first use and shared by every evaluator not given its own engine.
		/// </summary>
		static Lazy<ScriptEngine> _default_engine = new Lazy<ScriptEngine>(()=> Python.CreateEngine());

		
	}	
	
	// compiled reflection getters for fast property access
	public class FastPropertyAccessor
	{
		// get all properties from an object/instance
		public IEnumerable<Tuple<string, object>> properties(object arg)
		{
			Getter[] getters;
			var arg_type = arg.GetType();
			// Getters are built once per runtime type and reused from the cache afterwards.
			if(!_getter_cache.TryGetValue(arg_type, out getters))
			{
				getters = (from p in arg_type.GetProperties()
								   where p.GetMethod != null && !p.GetMethod.IsStatic && p.GetIndexParameters().Length == 0
								   select new Getter{ 
							           name=p.Name, 
							           getter=compile_getter(p.GetMethod) }
											).ToArray();
				_getter_cache[arg_type] = getters;
			}
									
			foreach(var prop in getters)
			{
				yield return Tuple.Create(prop.name, prop.getter(arg));			
			}
		}
		
		
		// compiles the expression to a much faster getter
		System.Func<object,object> compile_getter(MethodInfo method)
		{
			// Builds o => (object)((DeclaringType)o).getter(), so reads avoid reflection invoke;
			// value-type results are boxed.
			var instance = Expression.Parameter(typeof(object), "o");
			return Expression.Lambda<Func<object,object>>(
				               Expression.Convert(
				                   Expression.Call(Expression.Convert(
								                       instance,method.DeclaringType), 
					                  			       method),
					                   typeof(object)), instance).Compile();
		}
		
		Dictionary<Type, Getter[]> _getter_cache = new Dictionary<Type, Getter[]>();
		
		struct Getter
		{
			public string name { get; set; }
			public Func<object, object> getter { get; set; }
		}
	}
	
}
