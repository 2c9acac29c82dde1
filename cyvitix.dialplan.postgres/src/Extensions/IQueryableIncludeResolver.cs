/*
 * Adds a list of navigation includes to an EF Core query over Entity types.
 */
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using CYVITIX.DialplanPostgres.BaseEntities;

namespace CYVITIX.DialplanPostgres.Extensions
{
    public static class IQueryableIncludeResolver
    {
        public static IQueryable<TEntity> ResolveIncludes<TEntity>(this IQueryable<TEntity> query, Expression<Func<TEntity, object>>[]? includes)
            where TEntity : Entity, IEntity
        {
            // With null or empty includes the query returns unchanged and keeps tracking; with any
            // include, it also becomes a no-tracking query.
            if (includes != null && includes.Any())
                foreach (var include in includes)
                    query = query.Include(include).AsNoTracking();  

            return query;
        }
    }
}
