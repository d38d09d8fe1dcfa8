/*
 * Compiles a text predicate over T into a reusable delegate. The parser's result builds an
 * expression tree on one parameter of type T, which is wrapped in a lambda and compiled once, and
 * apply only invokes the compiled delegate. The public constructor lets exceptions propagate and
 * treats a null parse result as a predicate that rejects every argument. try_create runs the same
 * pipeline but catches any failure and reports it as false.
 */
using System;
using System.Linq.Expressions;

namespace pelvario.expression
{
    public class CoreExpressionEvaluator<T> : IExpressionEvaluator<T>
    {
        Func<T, bool> _apply;

        public CoreExpressionEvaluator(string expression)
        {
            Expression = expression;
            var expr_param = System.Linq.Expressions.Expression.Parameter(typeof(T));
            var parser = new CoreExpressionParser();
            var parsed = parser.parse(expression);
            if (parsed == null)
            {
                // When the parser yields nothing, the evaluator returns false for every argument
                // and ParsedExpression stays null.
                _apply = _ => false;
                return;
            }
            var e = parsed.create_expression(expr_param);
            ParsedExpression = e.ToString();
            Expression<Func<T, bool>> lambda = System.Linq.Expressions.Expression.Lambda<Func<T, bool>>(e, expr_param);
            _apply = lambda.Compile();
        }

        private CoreExpressionEvaluator(Func<T, bool> apply, string expression, string parsed_expression)
        {
            _apply = apply;
            Expression = expression;
            ParsedExpression = parsed_expression;
        }

        /// <summary>
        /// Any exception from parsing, tree building or compiling is caught, so a bad expression
        /// yields false with a null result instead of throwing.
        /// </summary>
        public static bool try_create(string expression, out CoreExpressionEvaluator<T> result)
        {
            try
            {
                var expr_param = System.Linq.Expressions.Expression.Parameter(typeof(T));
                var parser = new CoreExpressionParser();
                if (parser.try_parse(expression, out var parsed))
                {
                    var e = parsed.create_expression(expr_param);
                    var parsed_expression = e.ToString();
                    Expression<Func<T, bool>> lambda = System.Linq.Expressions.Expression.Lambda<Func<T, bool>>(e, expr_param);
                    result = new CoreExpressionEvaluator<T>(lambda.Compile(), expression, parsed_expression);
                    return true;
                }
            }
            catch
            {
            }
            result = null;
            return false;
        }

        /// <summary>
        /// Builds and compiles a full evaluator only to report success; the compiled result is
        /// discarded.
        /// </summary>
        public static bool validate(string expression)
        {
            return try_create(expression, out var result);
        }

        public string Expression { get; private set; }
        public string ParsedExpression { get; private set; }

        public bool apply(T arg)
        {
            return _apply(arg);
        }
    }
}
