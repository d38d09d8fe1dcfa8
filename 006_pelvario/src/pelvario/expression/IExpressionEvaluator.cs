/*
 * Applies an expression to an argument, giving a bool, and exposes the expression text.
 */
namespace pelvario.expression
{
	public interface IExpressionEvaluator<T>
	{
		bool apply(T arg);

		string Expression { get; }
	}
}
