// Stand-in for the old System.Linq.Dynamic library (no registry serves it for net10.0): its DynamicExpression.ParseLambda
// and DynamicQueryable.OrderBy, as the add-in (001) calls them, over the served System.Linq.Dynamic.Core parser.
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;

namespace System.Linq.Dynamic
{
    public static class DynamicExpression
    {
        public static LambdaExpression ParseLambda(Type itType, Type resultType, string expression, params object[] values) =>
            DynamicExpressionParser.ParseLambda(itType, resultType, expression, values);
    }

    public static class DynamicQueryable
    {
        /// <summary>Sorts by a clause of comma-separated keys, each optionally followed by asc or desc; the clause is parsed
        /// here, so a bad one throws at once. Typed IQueryable&lt;T&gt; as the old library's.</summary>
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, string ordering, params object[] values) =>
            DynamicQueryableExtensions.OrderBy(source, ordering, values);
    }
}
