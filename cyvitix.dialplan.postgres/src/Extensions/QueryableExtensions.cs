/*
 * Sorts a queryable by a property named at run time or by a typed key selector. The string version
 * resolves the name against T's public properties without regard to case, falling back to Id. It
 * builds an x => x.Col lambda, lowercasing string columns, and emits a Queryable.OrderBy or
 * OrderByDescending call through the source's provider, so the sort is translated by the query
 * provider.
 */
using System.Linq.Expressions;
using System.Reflection;

namespace CYVITIX.DialplanPostgres.Extensions
{
    /// <summary>
    /// Queryable extension Methods
    /// </summary>
    public static class QueryableExtensions
    {
        /// <summary>
        /// Fallback sort column; T must have a public property of this name whenever the fallback
        /// is taken, or building the expression throws.
        /// </summary>
        private const string DefaultSortColumnName = "Id";
        /// <summary>
        /// OrderBy extension to sort columns with "or order by" sql. 
        /// </summary>
        /// <typeparam name="T">Type specify the entity object</typeparam>
        /// <param name="source">instance of the IQueryable<></param>
        /// <param name="name">Column name to order by</param>
        /// <param name="direction">Direction of the order by "desc" | "asc"</param>
        /// <returns>Instance of the IQueryable</returns>
        /// <exception cref="ArgumentNullException">Throws when instance is null</exception>
        public static IOrderedQueryable<T> OrderBy<T>(this IQueryable<T> source, string name, string direction)
        {
            // Only source is checked; a null or empty name and a null direction are both handled
            // below.
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            var isStringType = false;
            var columnName = name;
            if (string.IsNullOrEmpty(columnName))
            {
                columnName = DefaultSortColumnName;
            }
            else
            {
                // For example "createddate" finds CreatedDate; a name matching no property
                // switches to Id.
                var propertyInfo = Array.Find(typeof(T).GetProperties(), p => string.Equals(p.Name, columnName, StringComparison.InvariantCultureIgnoreCase));
                if (propertyInfo == null)
                {
                    columnName = DefaultSortColumnName;
                }
                else
                {
                    // Only a string property gets the lowercase treatment; numbers, dates and a
                    // defaulted Id sort on their raw value.
                    isStringType = propertyInfo.PropertyType == typeof(string);
                }
            }
            var parameterExpression = Expression.Parameter(typeof(T), "x");
            var propertyExpression = Expression.Property(parameterExpression, columnName);
            LambdaExpression? orderByExpression = null;

            // Lowercasing makes text order ignore case, so "apple", "Banana", "cherry" sort in
            // that order instead of putting "Banana" first.
            if (isStringType)
            {
                // x.Col.ToLower()
                orderByExpression = Expression.Lambda(Expression.Call(propertyExpression, "ToLower", Type.EmptyTypes), new[] { parameterExpression });
            }
            else
            {
                //x.Col
                orderByExpression = Expression.Lambda(propertyExpression, new[] { parameterExpression });
            }
            // Only "asc" in any case gives ascending order; "desc", null or any other text gives
            // descending. The key type is the property's type, which also fits the lowercased
            // string lambda.
            var orderByCall = Expression.Call(
                typeof(Queryable),
                string.Equals(direction, "asc", StringComparison.OrdinalIgnoreCase) ? "OrderBy" : "OrderByDescending",
                new Type[] { typeof(T), propertyExpression.Type },
                new Expression[] { source.Expression, orderByExpression });

            // Apply Expression
            return (IOrderedQueryable<T>)source.Provider.CreateQuery<T>(orderByCall);
        }

        /// <summary>
        /// Typed counterpart that picks the direction from a flag instead of a string.
        /// </summary>
        public static IOrderedQueryable<T> OrderBy<T, TKey>(this IQueryable<T> source, Expression<Func<T, TKey>> keySelector, bool isDescending)
         => isDescending ? Queryable.OrderByDescending(source, keySelector) : Queryable.OrderBy(source, keySelector);
    }
}
