/*
 * Generic data-access contract for types that derive from Entity and implement IEntity. Most reads
 * and writes come in overloads with and without a leading tenant code, and many take a trailing
 * params list of navigation expressions as includes, which callers may leave empty. Results come
 * back as arrays, single items, counts or bools, or as a projected TResult where a selector is
 * given. The database context itself and raw SQL entry points are also exposed.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

using CYVITIX.DialplanPostgres.BaseEntities;

namespace CYVITIX.DialplanPostgres.Repositories;

/// <summary>
/// Both constraints must hold, so a type that implements IEntity alone cannot be used as TEntity.
/// </summary>
public interface IEntityRepository<TEntity> where TEntity : Entity, IEntity
{
    Task<TEntity> AddAsync(string tenantCode, TEntity entity, CancellationToken cancellationToken = default);
    Task<int> AddRangeAsync(string tenantCode, TEntity[] entities, Action<TEntity>? configure = default, CancellationToken cancellationToken = default);
    /// <summary>
    /// This overload takes no tenant code and is the one GetAsync(id) binds to; a second string
    /// argument selects the tenant-scoped overload below instead, since a string cannot convert to
    /// CancellationToken.
    /// </summary>
    Task<TEntity> GetAsync(string id, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes);
    Task<TEntity> GetAsync(string tenantCode, string id, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes);
    /// <summary>
    /// With a selector, results come back as TResult[] instead of entities.
    /// </summary>
    Task<TResult[]> GetAsync<TResult>(string tenantCode, string[] ids, Expression<Func<TEntity, TResult>> selector, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes);
    Task<TEntity> GetFirstOrDefaultAsync(string tenantCode, Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes);
    Task<TEntity> GetFirstOrDefaultAsync(Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes);
    Task<TResult> GetFirstOrDefaultAsync<TResult>(string tenantCode, Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, TResult>> selector, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes);
    Task<TEntity> GetFirstOrDefaultByIdAsync(string id, CancellationToken cancellationToken = default);
    Task<TEntity> GetFirstOrDefaultByTenantCodeAsync(string tenantCode, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes);
    /// <summary>
    /// A call with only a tenant code, and optionally a token, binds here rather than to the params
    /// overload above, because C# prefers a method applicable without expanding params; that
    /// overload is picked only when include expressions are passed.
    /// </summary>
    Task<TEntity> GetFirstOrDefaultByTenantCodeAsync(string tenantCode, CancellationToken cancellationToken = default);
    Task<TEntity[]> GetAsync(string tenantCode, string[] ids, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes);
    Task<TEntity[]> GetAsync(string[] ids, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes);
    Task<TEntity[]> GetAsync(string tenantCode, Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes);
    Task<TEntity[]> GetAsync(Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes);
    Task<TResult[]> GetAsync<TResult>(Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, TResult>> selector, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes);
    Task<TEntity[]> GetAsync(string tenantCode, Expression<Func<TEntity, bool>> predicate, int skip, int limit, CancellationToken cancellationToken = default);
    /// <summary>
    /// orderBy and orderDirection are plain strings; SanitizeOrderBy, also on this interface,
    /// returns a pair of the same two strings.
    /// </summary>
    Task<TEntity[]> GetAsync(string tenantCode, Expression<Func<TEntity, bool>> predicate, string orderBy, string orderDirection, CancellationToken cancellationToken = default);
    /// <summary>
    /// The same rule as with the tenant-code lookups applies: a call without includes binds to this
    /// overload, and a call with includes binds to the next one.
    /// </summary>
    Task<TEntity[]> GetAsync(string tenantCode, Expression<Func<TEntity, bool>> predicate, int skip, int limit, string orderBy, string orderDirection, CancellationToken cancellationToken = default);
    Task<TEntity[]> GetAsync(string tenantCode, Expression<Func<TEntity, bool>> predicate, int skip, int limit, string orderBy, string orderDirection, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes);
    Task<TResult[]> GetAsync<TResult>(string tenantCode, Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, TResult>> selector, CancellationToken cancellationToken = default);
    Task<TResult[]> GetAsync<TResult>(string tenantCode, Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, TResult>> selector, int skip, int limit, string orderBy, string orderDirection, CancellationToken cancellationToken = default);
    Task<int> CountAsync(string tenantCode, Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default);
    Task<int> CountAsync(string tenantCode, CancellationToken cancellationToken = default);
    /// <summary>
    /// GetAllForTenantCodeAsync(tenantCode) binds here; adding include expressions selects the
    /// params overload instead.
    /// </summary>
    Task<TEntity[]> GetAllForTenantCodeAsync(string tenantCode, CancellationToken cancellationToken = default);
    Task<TEntity[]> GetAllForTenantCodeAsync(string tenantCode, int skip, int limit, string orderBy, string orderDirection, CancellationToken cancellationToken = default);
    Task<TEntity[]> GetAllForTenantCodeAsync(string tenantCode, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes);
    Task<TEntity[]> GetAllForTenantCodeAsync(string tenantCode, int skip, int limit, string orderBy, string orderDirection, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes);
    Task<TResult[]> GetAllForTenantCodeAsync<TResult>(string tenantCode, Expression<Func<TEntity, TResult>> selector, CancellationToken cancellationToken = default);
    Task<bool> AnyAsync(string tenantCode, CancellationToken cancellationToken = default);
    Task<bool> AnyAsync(string tenantCode, Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default);
    Task<TEntity> UpdateAsync(TEntity entity, CancellationToken cancellationToken = default);
    Task<int> UpdateRangeAsync(TEntity[] entities, CancellationToken cancellationToken = default);
    /// <summary>
    /// The token has no default here, so callers must pass one, such as CancellationToken.None,
    /// before listing the properties to update.
    /// </summary>
    Task<TEntity> UpdatePartialAsync(TEntity entity, CancellationToken cancellationToken, params Expression<Func<TEntity, object>>[] properties);
    Task<bool> RemoveAsync(TEntity entity, CancellationToken cancellationToken = default);
    Task<bool> RemoveAsync(string tenantCode, string id, CancellationToken cancellationToken = default);
    Task<int> RemoveRangeAsync(string tenantCode, string[] ids, CancellationToken cancellationToken = default);
    /// <summary>
    /// An interpolated string literal passed straight in binds to the string overload below,
    /// because C# prefers the string conversion; this overload is reached only with an argument
    /// already typed as FormattableString.
    /// </summary>
    Task<TEntity[]> ExecuteSql(FormattableString query, CancellationToken cancellationToken = default);
    Task<TEntity[]> ExecuteSql(string query, CancellationToken cancellationToken = default);
    Task<int> ExecuteSqlCount(string query, CancellationToken cancellationToken = default);
    /// <summary>
    /// Exposes the DialplanDbContext directly, so callers can work with it outside the methods
    /// here.
    /// </summary>
    DialplanDbContext GetContext();
    (string orderBy, string orderDirection) SanitizeOrderBy(string orderBy, string orderDirection);
    /// <summary>
    /// These two counts take no CancellationToken, unlike the other async members; FromSqlRawCount
    /// takes its values as a separate params array.
    /// </summary>
    Task<int> FromSqlRawCount(string sql, params object[] parameters);
    Task<int> FromSqlInterpolatedCount(FormattableString sql);
}
