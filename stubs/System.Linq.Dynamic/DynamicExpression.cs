// Stand-in for the old System.Linq.Dynamic library (no registry serves it for net10.0): its DynamicExpression.ParseLambda,
// as the add-in (001) calls it, over the served System.Linq.Dynamic.Core parser.
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;

namespace System.Linq.Dynamic
{
    public static class DynamicExpression
    {
        public static LambdaExpression ParseLambda(Type itType, Type resultType, string expression, params object[] values) =>
            DynamicExpressionParser.ParseLambda(itType, resultType, expression, values);
    }
}
