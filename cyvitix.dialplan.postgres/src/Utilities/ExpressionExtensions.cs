using System.Linq.Expressions;
using CYVITIX.DialplanPostgres.Queries;

namespace CYVITIX.DialplanPostgres.Utilities
{
    /// <summary>
    /// Reads the members that a property selector names.
    /// </summary>
    public static class ExpressionExtensions
    {
        /// <summary>
        /// <c>e => e.Name</c> gives Name as a member expression; <c>e => new { e.Name, e.Timezone }</c>
        /// gives Name and Timezone as member names. Any other body gives nothing.
        /// </summary>
        public static IEnumerable<ExtractedValue> ExtractValues<T>(this Expression<Func<T, object>> expression)
        {
            var body = expression.Body is UnaryExpression { NodeType: ExpressionType.Convert } convert ? convert.Operand : expression.Body;

            return body switch
            {
                MemberExpression member => [new ExtractedValue(ExtractedValueType.MemberExpression, member.Member.Name)],
                NewExpression newExpression => newExpression.Arguments
                    .OfType<MemberExpression>()
                    .Select(argument => new ExtractedValue(ExtractedValueType.MemberName, argument.Member.Name)),
                _ => []
            };
        }
    }
}
