namespace CYVITIX.DialplanPostgres.Queries
{
    /// <summary>
    /// Kind of a value read out of an expression.
    /// </summary>
    public enum ExtractedValueType
    {
        /// <summary>
        /// A member accessed directly, e.g. <c>e => e.Name</c>.
        /// </summary>
        MemberExpression,

        /// <summary>
        /// A member named inside a new object, e.g. <c>e => new { e.Name, e.Timezone }</c>.
        /// </summary>
        MemberName
    }

    /// <summary>
    /// A value read out of an expression, with its kind; for members the value is the member name.
    /// </summary>
    public record ExtractedValue(ExtractedValueType Type, string Value);
}
