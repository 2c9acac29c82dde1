/*
 * A generic Entity Framework Core repository for any TEntity with Id, TenantCode, IsDeleted and
 * DeletedDateTime members. It gives tenant-scoped reads, counts, adds, updates and soft deletes
 * over one shared DialplanDbContext. Most reads build a query from Context.Set, tag it with a SQL
 * comment naming the entity type and overload, drop rows with IsDeleted set and rows of other
 * tenants, then run it without change tracking. Writes attach or update entities on the same
 * context and call SaveChangesAsync, and removal sets IsDeleted and a UTC DeletedDateTime instead
 * of deleting rows. Many writes log and return null, false or 0 on failure, and some clear the
 * whole change tracker, which affects every entity tracked on the shared context.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Logging;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using CYVITIX.DialplanPostgres.Attributes;
using CYVITIX.DialplanPostgres.BaseEntities;
using CYVITIX.DialplanPostgres.Extensions;
using CYVITIX.DialplanPostgres.Queries;
using CYVITIX.DialplanPostgres.Utilities;

namespace CYVITIX.DialplanPostgres.Repositories
{
    /// <summary>
    /// Every method works on the one context passed to the constructor, so all calls on this
    /// instance, and any other code holding that context, share one change tracker. TEntity's Id,
    /// TenantCode, IsDeleted and DeletedDateTime members, reached through the Entity and IEntity
    /// constraints, drive the filters below.
    /// </summary>
    public class EntityRepository<TEntity>(DialplanDbContext context,ILogger<EntityRepository<TEntity>> logger) : IEntityRepository<TEntity> where TEntity : Entity, IEntity
    {
        /// <summary>
        /// No member here reassigns it, so it stays the constructor's context for the repository's
        /// lifetime; subclasses and GetContext reach the same instance.
        /// </summary>
        protected DialplanDbContext Context { get; private set; } = context;
        private readonly ILogger _logger = logger;

        /// <summary>
        /// TenantCode is filled from the argument only when the entity has none, so an entity that
        /// already carries a tenant code keeps it even when it differs from tenantCode. Returns the
        /// tracked entity when SaveChangesAsync reports at least one written row, otherwise null,
        /// despite the non-nullable return type.
        /// </summary>
        public async Task<TEntity> AddAsync(string tenantCode, TEntity entity, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(entity.TenantCode))
            {
                entity.TenantCode = tenantCode;
            }

            try
            {
                // Add marks the entity and any new entities reachable from it as Added, so the
                // single save below writes them all and its row count can exceed one.
                var entityResult = Context.Add(entity);
                var resultSave = await Context.SaveChangesAsync(cancellationToken).ConfigureAwait(false) > 0 ? entityResult.Entity : default;

                return resultSave;
            }
            catch (Exception ex)
            {
                // ChangeTracker.Clear below detaches every entity this context tracks, not only
                // this one, so pending changes made elsewhere on the shared context are discarded
                // as well.
                _logger.LogError(ex, "Failed to add entity of type '{entityType}' and tenant code '{tenantCode}'.", typeof(TEntity).Name, tenantCode);
                // Failures are logged and swallowed, so callers must check for a null result. The
                // refused entity is no longer tracked, so a later save does not retry it.
                Context.ChangeTracker.Clear();
                return default!;
            }
        }

        /// <summary>
        /// tenantCode only appears in the error log here; entities are saved with whatever
        /// TenantCode they already hold or configure assigns. The result is the row count
        /// SaveChangesAsync reports, for example 3 for three new entities with no related rows, and
        /// 0 on failure.
        /// </summary>
        public async Task<int> AddRangeAsync(string tenantCode, TEntity[] entities, Action<TEntity>? configure = default, CancellationToken cancellationToken = default)
        {
            // configure runs on every entity before any is added, so it can set keys, tenant codes
            // or other fields in one pass; when null the entities are added unchanged.
            if (configure != null)
            {
                foreach (var entity in entities)
                {
                    configure(entity);
                }
            }

            try
            {
                // All entities go through one SaveChangesAsync call, so if one of them fails, none
                // of them is written by this call.
                Context.AddRange(entities);
                int result = await Context.SaveChangesAsync(cancellationToken).ConfigureAwait(false);

                return result;
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Failed to add range entity of type '{entityType}' and tenant code '{tenantCode}'.", typeof(TEntity).Name, tenantCode);
                // Clearing detaches every tracked entity on the shared context, so the failed
                // batch is not resent by the next save from any caller.
                Context.ChangeTracker.Clear();
                return default;
            }
        }

        /// <summary>
        /// Only live rows of this tenant are considered, and AnyAsync lets the database stop at the
        /// first match.
        /// </summary>
        public Task<bool> AnyAsync(string tenantCode, CancellationToken cancellationToken = default)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name} Any by TenantCode --")
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .AsNoTracking()
                .AnyAsync(cancellationToken);
        }

        /// <summary>
        /// The caller's predicate is ANDed with the tenant and soft-delete filter through a second
        /// Where, so it cannot widen the result to other tenants or deleted rows.
        /// </summary>
        public Task<bool> AnyAsync(string tenantCode, Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name} Any by TenantCode With Predicate --")
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .Where(predicate)
                .AsNoTracking()
                .AnyAsync(cancellationToken);
        }

        /// <summary>
        /// Soft-deleted rows are excluded, so the count can be lower than the number of rows stored
        /// for the tenant.
        /// </summary>
        public Task<int> CountAsync(string tenantCode, CancellationToken cancellationToken = default)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Count by TenantCode --")
                .AsNoTracking()
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .CountAsync(cancellationToken);
        }

        /// <summary>
        /// An always-true predicate gives the same count as the overload without one, because the
        /// tenant and soft-delete filter still applies first.
        /// </summary>
        public Task<int> CountAsync(string tenantCode, Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Count by TenantCode With Predicate --")
                .AsNoTracking()
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .Where(predicate)
                .CountAsync(cancellationToken);
        }

        /// <summary>
        /// Matches on Id alone across every tenant and skips soft-deleted rows. AsSplitQuery loads
        /// each included collection in its own SQL statement instead of one joined statement, so
        /// result rows do not multiply per include. Yields null when nothing matches.
        /// </summary>
        public Task<TEntity> GetAsync(string id, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get by Id with Include --")
                .AsSplitQuery()
                .ResolveIncludes(includes)
                .AsNoTracking()
                .FirstOrDefaultAsync(t => t.Id == id && t.IsDeleted == false, cancellationToken);
        }

        /// <summary>
        /// Also requires the tenant code, so an Id that belongs to another tenant yields null just
        /// like a missing one.
        /// </summary>
        public Task<TEntity> GetAsync(string tenantCode, string id, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get by TenantCode & Id with Include --")
                .ResolveIncludes(includes)
                .AsNoTracking()
                .FirstOrDefaultAsync(e => e.TenantCode == tenantCode && e.Id == id && e.IsDeleted == false, cancellationToken);
        }

        /// <summary>
        /// ids.Contains becomes a membership test in SQL. Ids that are unknown, soft-deleted or
        /// owned by other tenants are dropped, so the array can be shorter than ids, and with no
        /// ordering its order follows the database, not ids.
        /// </summary>
        public Task<TResult[]> GetAsync<TResult>(string tenantCode, string[] ids, Expression<Func<TEntity, TResult>> selector, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes)
        {
            var query = Context.Set<TEntity>()
                .ResolveIncludes(includes)
                .Where(e => e.TenantCode == tenantCode && e.IsDeleted == false &&  ids.Contains(e.Id))
                .AsNoTracking()
                .Select(selector);

            return query.ToArrayAsync(cancellationToken);
        }

        public Task<TEntity[]> GetAsync(string tenantCode, string[] ids, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes)
        {
            // A null or empty ids array returns an empty array at once without touching the
            // database.
            if(ids == null || ids.Length == 0)
            {
                return Task.FromResult(Array.Empty<TEntity>());
            }

            var query = Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get by TenantCode & Ids with Include --")
                .AsNoTracking()
                .ResolveIncludes(includes);

            // Example: three ids where one row is soft-deleted and one belongs to another tenant
            // give an array with a single entity.
            return query.Where(e => e.TenantCode == tenantCode && e.IsDeleted == false && ids.Contains(e.Id))
                .AsNoTracking()
                .ToArrayAsync(cancellationToken);
        }

        /// <summary>
        /// Matches Ids across every tenant; only the soft-delete flag is filtered.
        /// </summary>
        public Task<TEntity[]> GetAsync(string[] ids, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes)
        {
            if (ids == null || ids.Length == 0)
            {
                return Task.FromResult(Array.Empty<TEntity>());
            }

            var query = Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get by Ids with Include --")
                .AsNoTracking()
                .ResolveIncludes(includes);

            return query.Where(e => e.IsDeleted == false && ids.Contains(e.Id))
                .AsNoTracking()
                .ToArrayAsync(cancellationToken);
        }
      
        /// <summary>
        /// Tenant, soft-delete and caller filters are combined with AND; no ordering is applied, so
        /// row order is whatever the database returns.
        /// </summary>
        public Task<TEntity[]> GetAsync(string tenantCode, Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get by TenantCode with Predicate & Include --")
                .AsNoTracking()
                .ResolveIncludes(includes)
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .Where(predicate)
                .AsNoTracking()
                .ToArrayAsync(cancellationToken);
        }

        /// <summary>
        /// Applies the caller's predicate alone, so rows of any tenant and soft-deleted rows are
        /// returned unless the predicate itself excludes them.
        /// </summary>
        public Task<TEntity[]> GetAsync(Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get with Predicate & Include --")
                .AsNoTracking()
                .ResolveIncludes(includes)
                .Where(predicate)
                .AsNoTracking()
                .ToArrayAsync(cancellationToken);
        }

        /// <summary>
        /// Filtering matches the predicate-only overload, then the selector runs inside the query,
        /// so only the projected columns are read.
        /// </summary>
        public Task<TResult[]> GetAsync<TResult>(Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, TResult>> selector, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get with Predicate, Selector & Include --")
                .AsNoTracking()
                .ResolveIncludes(includes)
                .Where(predicate)
                .AsNoTracking()
                .Select(selector)
                .ToArrayAsync(cancellationToken);
        }

        /// <summary>
        /// Pages in Id order: skip 20 with limit 10 returns the 21st to 30th matching rows. The
        /// OrderBy is what makes pages repeatable between calls, and since Id is a string the order
        /// is textual rather than numeric.
        /// </summary>
        public Task<TEntity[]> GetAsync(string tenantCode, Expression<Func<TEntity, bool>> predicate, int skip, int limit, CancellationToken cancellationToken = default)
        {
            var query = Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get by TenantCode with Predicate, Skip & Limit --")
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .Where(predicate);

            query = query.OrderBy(w => w.Id)
                .Skip(skip)
                .Take(limit);

            return query
                .AsNoTracking()
                .ToArrayAsync(cancellationToken);
        }

        /// <summary>
        /// orderBy and orderDirection go to the string OrderBy extension; no Id tiebreaker is added
        /// here, so rows with equal sort values come back in no fixed order.
        /// </summary>
        public Task<TEntity[]> GetAsync(string tenantCode, Expression<Func<TEntity, bool>> predicate, string orderBy, string orderDirection, CancellationToken cancellationToken = default)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get by TenantCode with Predicate, OrderBy & OrderDirection --")
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .Where(predicate)
                .OrderBy(orderBy, orderDirection)
                .AsNoTracking()
                .ToArrayAsync(cancellationToken);
        }

        public Task<TEntity[]> GetAsync(string tenantCode, Expression<Func<TEntity, bool>> predicate, int skip, int limit, string orderBy, string orderDirection, CancellationToken cancellationToken = default)
        {
            var query = Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get by TenantCode with Predicate, Skip, Limit, OrderBy & OrderDirection --")
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .Where(predicate)
                .OrderBy(orderBy, orderDirection);

            // ThenBy on Id breaks ties among rows with equal sort values, so as skip advances a
            // row cannot show up on two pages or on none.
            var pagedQuery = query.ThenBy(w => w.Id)
                .Skip(skip)
                .Take(limit);

            return pagedQuery
                .AsNoTracking()
                .ToArrayAsync(cancellationToken);
        }

        /// <summary>
        /// Paging matches the overload without includes; the includes are applied to the already
        /// paged query, so related data is loaded for the page's entities only.
        /// </summary>
        public Task<TEntity[]> GetAsync(string tenantCode, Expression<Func<TEntity, bool>> predicate, int skip, int limit, string orderBy, string orderDirection, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes)
        {
            var query = Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get by TenantCode with Predicate, Skip, Limit, OrderBy, OrderDirection & Include --")
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .Where(predicate)
                .OrderBy(orderBy, orderDirection);

            // The Id tiebreaker is what keeps page boundaries stable when many rows share the same
            // orderBy value.
            var pagedQuery = query.ThenBy(w => w.Id)
                .Skip(skip)
                .Take(limit);
            return pagedQuery
                .AsNoTracking()
                .ResolveIncludes(includes)
                .AsNoTracking()
                .ToArrayAsync(cancellationToken);
        
        }

        /// <summary>
        /// The selector sees only this tenant's live rows, and its projection decides which columns
        /// the SQL reads.
        /// </summary>
        public Task<TResult[]> GetAsync<TResult>(string tenantCode, Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, TResult>> selector, CancellationToken cancellationToken = default)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get by TenantCode with Predicate & Selector --")
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .Where(predicate)
                .AsNoTracking()
                .Select(selector)
                .ToArrayAsync(cancellationToken);
        }

        public Task<TResult[]> GetAsync<TResult>(string tenantCode, Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, TResult>> selector, int skip, int limit, string orderBy, string orderDirection, CancellationToken cancellationToken = default)
        {
            var query = Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get by TenantCode with Predicate, Selector, Skip, Limit, OrderBy & OrderDirection --")
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .Where(predicate)
                .OrderBy(orderBy, orderDirection);

            // Paging happens on entities before projection, so skip and limit count entities, not
            // projected values.
            var pagedQuery = query.ThenBy(w => w.Id)
                .Skip(skip)
                .Take(limit);
            // Select after Take keeps every projected value, including duplicates the selector may
            // produce.
            return pagedQuery
                .AsNoTracking()
                .Select(selector)
                .ToArrayAsync(cancellationToken);
        }

        /// <summary>
        /// No order is applied, so when several rows match, the database decides which one is
        /// returned and the choice can vary between calls.
        /// </summary>
        public Task<TEntity?> GetFirstOrDefaultAsync(string tenantCode, Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get FirstOrDefault by TenantCode with Predicate & Include --")
                .ResolveIncludes(includes)
                .AsNoTracking()
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .Where(predicate)
                .AsNoTracking()
                .FirstOrDefaultAsync(cancellationToken);
        }

        /// <summary>
        /// Returns one live row of the tenant, chosen by the database since no order is given, or
        /// null when the tenant has none.
        /// </summary>
        public Task<TEntity?> GetFirstOrDefaultByTenantCodeAsync(string tenantCode, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get FirstOrDefault by TenantCode with Include --")
                .AsNoTracking()
                .ResolveIncludes(includes)
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .AsNoTracking()
                .FirstOrDefaultAsync(cancellationToken);
        }

        /// <summary>
        /// A call passing only tenantCode and optionally a token binds here rather than to the
        /// includes overload, because C# prefers a candidate that needs no params expansion.
        /// </summary>
        public Task<TEntity?> GetFirstOrDefaultByTenantCodeAsync(string tenantCode, CancellationToken cancellationToken = default)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get FirstOrDefault by TenantCode --")
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .AsNoTracking()
                .FirstOrDefaultAsync(cancellationToken);
        }

        /// <summary>
        /// Looks up by Id in every tenant and skips soft-deleted rows; unlike GetAsync by Id it
        /// takes no includes and uses no split query.
        /// </summary>
        public Task<TEntity?> GetFirstOrDefaultByIdAsync(string id, CancellationToken cancellationToken = default)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get FirstOrDefault by Id --")
                .AsNoTracking()
                .FirstOrDefaultAsync(t => t.Id == id && t.IsDeleted == false, cancellationToken);
        }

        /// <summary>
        /// Only the caller's predicate filters here; no tenant or soft-delete condition is added,
        /// so a soft-deleted row can be returned.
        /// </summary>
        public Task<TEntity?> GetFirstOrDefaultAsync(Expression<Func<TEntity, bool>> predicate, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get FirstOrDefault with Predicate & Include --")
                .ResolveIncludes(includes)
                .AsNoTracking()
                .FirstOrDefaultAsync(predicate, cancellationToken);
        }


        /// <summary>
        /// Projection happens before FirstOrDefault, so for a value-type TResult a missing row
        /// yields that type's default, such as 0 for int, which looks the same as a real 0.
        /// </summary>
        public Task<TResult?> GetFirstOrDefaultAsync<TResult>(string tenantCode, Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, TResult>> selector, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get FirstOrDefault by TenantCode with Predicate, Selector & Include --")
                .ResolveIncludes(includes)
                .AsNoTracking()
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .Where(predicate)
                .AsNoTracking()
                .Select(selector) 
                .FirstOrDefaultAsync(cancellationToken);
        }

        /// <summary>
        /// An empty string is rejected with ArgumentNullException just like null, before any query
        /// is built. Returns every live row of the tenant without paging.
        /// </summary>
        public Task<TEntity[]> GetAllForTenantCodeAsync(string tenantCode, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(tenantCode))
            {
                throw new ArgumentNullException(nameof(tenantCode), "Tenant code is required");
            }

            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get All by TenantCode --")
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .AsNoTracking()
                .ToArrayAsync(cancellationToken);
        }

        /// <summary>
        /// Take(0) yields an empty array, so a limit of 0 returns nothing whatever the skip.
        /// </summary>
        public Task<TEntity[]> GetAllForTenantCodeAsync(string tenantCode, int skip, int limit, string orderBy, string orderDirection, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(tenantCode))
            {
                throw new ArgumentNullException(nameof(tenantCode), "Tenant code is required");
            }
            var query = Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get All by TenantCode with Skip, Limit, OrderBy & OrderDirection --")
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .OrderBy(orderBy, orderDirection);
          
            // Id as secondary key keeps each page deterministic when orderBy values repeat.
            var pagedQuery = query.ThenBy(w => w.Id)
                .Skip(skip)
                .Take(limit);

            return pagedQuery
                .AsNoTracking()
                .ToArrayAsync(cancellationToken);
        }

        /// <summary>
        /// Unlike the paged variants, no order is applied, so array order is whatever the database
        /// returns.
        /// </summary>
        public Task<TEntity[]> GetAllForTenantCodeAsync(string tenantCode, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes)
        {
            if (string.IsNullOrEmpty(tenantCode))
            {
                throw new ArgumentNullException(nameof(tenantCode), "Tenant code is required");
            }

            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get All by TenantCode with Include --")
                .ResolveIncludes(includes)
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .AsNoTracking()
                .ToArrayAsync(cancellationToken);
        }

        public Task<TEntity[]> GetAllForTenantCodeAsync(string tenantCode, int skip, int limit, string orderBy, string orderDirection, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] includes)
        {
            if (string.IsNullOrEmpty(tenantCode))
            {
                throw new ArgumentNullException(nameof(tenantCode), "Tenant code is required");
            }

            var query = Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get All by TenantCode with Skip, Limit, OrderBy, OrderDirection & Include --")
                .ResolveIncludes(includes)
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .OrderBy(orderBy, orderDirection);

            var pagedQuery = query.ThenBy(w => w.Id)
                .Skip(skip)
                .Take(limit);

            return pagedQuery
                .AsNoTracking()
                .ToArrayAsync(cancellationToken);
        }

        /// <summary>
        /// Unlike the other GetAllForTenantCodeAsync overloads, tenantCode is not checked for null
        /// or empty and is compared as given.
        /// </summary>
        public Task<TResult[]> GetAllForTenantCodeAsync<TResult>(string tenantCode, Expression<Func<TEntity, TResult>> selector, CancellationToken cancellationToken = default)
        {
            return Context.Set<TEntity>()
                .TagWith($"-- {typeof(TEntity).Name}: Get All by TenantCode with Selector --")
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false)
                .AsNoTracking()
                .Select(selector)
                .ToArrayAsync(cancellationToken);
        }

        /// <summary>
        /// Soft delete: the row stays in the table with IsDeleted true and a UTC DeletedDateTime.
        /// Update marks every property of the passed instance as modified, so the whole row is
        /// overwritten with the caller's values, not only the two flags. Returns true whenever the
        /// save does not throw.
        /// </summary>
        public async Task<bool> RemoveAsync(TEntity entity, CancellationToken cancellationToken = default)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // The flags are set on the caller's object before saving, so they stay set on it even
            // when the save fails and false is returned.
            entity.IsDeleted = true;
            entity.DeletedDateTime = DateTime.UtcNow;

            try
            {
                Context.Update(entity);
                await Context.SaveChangesAsync(cancellationToken).ConfigureAwait(false);

                return true;
            }
            catch (DbUpdateException ex)
            {
                // Only DbUpdateException, which also covers concurrency failures, is caught and
                // logged at Information level; any other exception reaches the caller.
                _logger.LogInformation(ex, "Failed to delete entity with Id '{entityId}' and Tenant Code '{tenantCode}'",entity.Id, entity.TenantCode);
                return false;
            }
        }

        /// <summary>
        /// Empty strings are rejected like null for both arguments. The row is read untracked,
        /// flagged, then attached through Update, so the UPDATE writes every column from the loaded
        /// values plus the two changed flags.
        /// </summary>
        public async Task<bool> RemoveAsync(string tenantCode, string id, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(tenantCode))
            {
                throw new ArgumentNullException(nameof(tenantCode), "Tenant code is required");
            }

            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException(nameof(id), "Entity id is required");
            }
            

            var entity = await Context.Set<TEntity>()
                .AsNoTracking()
                .FirstOrDefaultAsync(p => p.TenantCode == tenantCode && p.Id == id && p.IsDeleted == false, cancellationToken).ConfigureAwait(false);
            
            // A missing, other-tenant or already deleted row gives false with a warning rather
            // than an exception.
            if (entity == null)
            {
                _logger.LogWarning("Entity not found with Id '{entityId}' and Tenant Code '{tenantCode}'", id, tenantCode);
                return false;
            }

            entity.IsDeleted = true;
            entity.DeletedDateTime = DateTime.UtcNow;

            try
            {
                Context.Update(entity);
                int result = await Context.SaveChangesAsync(cancellationToken).ConfigureAwait(false);

                // True only when SaveChangesAsync reports at least one written row.
                return result > 0;
            }
            catch (DbUpdateException ex)
            {
                _logger.LogInformation(ex, "Failed to delete entity with Id '{entityId}' and Tenant Code '{tenantCode}'", id, tenantCode);
                return false;
            }
        }

        /// <summary>
        /// Returns the number of rows written: for ids a, b and c where b is already soft-deleted,
        /// two entities load and 2 is returned. Unknown ids and ids of other tenants are skipped
        /// silently.
        /// </summary>
        public async Task<int> RemoveRangeAsync(string tenantCode, string[] ids, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(tenantCode))
            {
                throw new ArgumentNullException(nameof(tenantCode), "Tenant code is required");
            }

            // An empty ids array returns 0 before any query runs.
            if (!ids.Any())
            {
                _logger.LogWarning("No entities to remove. Entity ids are required, but found empty.");
                return 0;
            }

            var entities = await Context
                .Set<TEntity>()
                .AsNoTracking()
                .Where(p => p.TenantCode == tenantCode && p.IsDeleted == false && ids.Contains(p.Id))
                .ToListAsync(cancellationToken).ConfigureAwait(false);

            if (entities != null && entities.Any())
            {
                // Each entity takes its own DateTime.UtcNow reading, so timestamps within one call
                // can differ slightly.
                foreach (var entity in entities)
                {
                    entity.IsDeleted = true;
                    entity.DeletedDateTime = DateTime.UtcNow;
                }

                try
                {
                    // All flagged entities are saved in one call, so a DbUpdateException leaves
                    // none of them deleted by this call and the method returns 0.
                    Context.UpdateRange(entities);
                    int result = await Context.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
                    
                    return result;
                }
                catch (DbUpdateException ex)
                {
                    _logger.LogInformation(ex, "Failed to delete entities with Tenant Code '{tenantCode}'", tenantCode);
                    return 0;
                }
            }

            return 0;

        }

        /// <summary>
        /// Update marks the passed entity with all its properties as modified, so the saved row
        /// takes every value from the object given. Any exception is logged and turns into a null
        /// result instead of propagating.
        /// </summary>
        public async Task<TEntity> UpdateAsync(TEntity entity, CancellationToken cancellationToken = default)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            try
            {
                var entityResult = Context.Update(entity);
                await Context.SaveChangesAsync(cancellationToken).ConfigureAwait(false);

                return entityResult.Entity;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to update entity with Id '{entityId}' and Tenant Code '{tenantCode}'", entity.Id, entity.TenantCode);
                return default!;
            }
        }

        public async Task<int> UpdateRangeAsync(TEntity[] entities, CancellationToken cancellationToken = default)
        {
            // An empty array returns 0 with a warning before the context is touched.
            if(!entities.Any())
            {
                _logger.LogWarning("No entities to update. Entities are required, but found empty.");
                return 0;
            }

            try
            {
                // Success returns the row count SaveChangesAsync reports; a DbUpdateException and
                // any other exception are logged with different messages and both end in 0 at the
                // final return.
                Context.UpdateRange(entities);
                int result = await Context.SaveChangesAsync(cancellationToken).ConfigureAwait(false);

                return result;
            }
            catch (DbUpdateException ex)
            {
                _logger.LogError(ex,"Database exception occured with updating entities");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex,"Exception occured with updating entities");
            }

            return default;
        }

        /// <summary>
        /// FromSqlInterpolated turns each interpolation hole into a database parameter, so values
        /// travel separately from the SQL text. The SQL must return columns matching TEntity's
        /// mapping, and TagWith and AsNoTracking are composed on top of it.
        /// </summary>
        public Task<TEntity[]> ExecuteSql(FormattableString query, CancellationToken cancellationToken = default)
        {
            return Context.Set<TEntity>()
                .FromSqlInterpolated(query)
                .TagWith($"-- {typeof(TEntity).Name}: Execute SQL --")
                .AsNoTracking()
                .ToArrayAsync(cancellationToken);
        }

        /// <summary>
        /// FromSqlRaw runs the text exactly as given with no parameters, so any values must already
        /// be written into the string.
        /// </summary>
        public Task<TEntity[]> ExecuteSql(string query, CancellationToken cancellationToken = default)
        {
            return Context.Set<TEntity>()
                .FromSqlRaw(query)
                .TagWith($"-- {typeof(TEntity).Name}: Execute SQL --")
                .AsNoTracking()
                .ToArrayAsync(cancellationToken);
        }

        /// <summary>
        /// CountAsync composes over the raw SQL by wrapping it in a subquery, so the text must be a
        /// SELECT that can be nested; other statements make the call fail.
        /// </summary>
        public Task<int> ExecuteSqlCount(string query, CancellationToken cancellationToken = default)
        {
            return Context.Set<TEntity>()
                .FromSqlRaw(query)
                .TagWith($"-- {typeof(TEntity).Name}: Execute SQL Count --")
                .AsNoTracking()
                .CountAsync(cancellationToken);
        }

        /// <summary>
        /// Hands out the same context the repository uses, so changes made through it share the
        /// repository's change tracker and are written by the next SaveChangesAsync from either
        /// side.
        /// </summary>
        public DialplanDbContext GetContext()
        {
            return Context;
        }

        /// <summary>
        /// Maps caller sort input to a property name of TEntity and an upper-case direction. Null,
        /// empty or any casing of desc gives DESC; anything else gives ASC. Example: ('NAME',
        /// 'Asc') on an entity with a Name property gives ('Name', 'ASC'), while ('nope', '') gives
        /// ('id', 'DESC').
        /// </summary>
        public (string orderBy, string orderDirection) SanitizeOrderBy(string orderBy, string orderDirection)
        {
            var direction = string.IsNullOrEmpty(orderDirection) || orderDirection.Equals("desc", StringComparison.OrdinalIgnoreCase)
                ? "DESC"
                : "ASC";

            // The fallback is the lower-case text id, whereas a match returns the property's
            // declared casing, for example Id when orderBy is id.
            var safeOrderBy = nameof(Entity.Id).ToLowerInvariant();
            if (!string.IsNullOrEmpty(orderBy))
            {
                var entityType = typeof(TEntity);
                // GetProperties returns public instance properties including inherited ones, so
                // base members such as Id can match; the first case-insensitive match in
                // reflection order wins.
                var properties = entityType.GetProperties();

                foreach (var prop in properties)
                {
                    if (prop.Name.Equals(orderBy, StringComparison.OrdinalIgnoreCase))
                    {
                        safeOrderBy = prop.Name;
                        break;
                    }
                }
            }

            return (safeOrderBy, direction);
        }

        /// <summary>
        /// parameters fill the {0}, {1} placeholders in sql as database parameters. No cancellation
        /// token is taken, so the count cannot be cancelled through this method.
        /// </summary>
        public async Task<int> FromSqlRawCount(string sql, params object[] parameters)
        {
            return await GetContext()
                .Set<TEntity>()
                .FromSqlRaw(sql, parameters)
                .AsNoTracking()
                .CountAsync()
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Interpolated values become parameters, and the SQL must be nestable because CountAsync
        /// wraps it in a subquery.
        /// </summary>
        public async Task<int> FromSqlInterpolatedCount(FormattableString sql)
        {
            return await GetContext()
                .Set<TEntity>()
                .FromSqlInterpolated(sql)
                .AsNoTracking()
                .CountAsync()
                .ConfigureAwait(false);
        }


        #region Partial Update
        /// <summary>
        /// Updates specific entity properties.
        /// Notes: Takes the entity to update and the properties to update.
        /// </summary>
        ///<param name="entity">The entity to update with its partial-properties.</param>
        ///<param name="properties">An array of the property name to be updated.</param>
        ///<returns>The entity that has beed updated, or null when the save failed.</returns>
        public async Task<TEntity> UpdatePartialAsync(TEntity entity, CancellationToken cancellationToken = default, params Expression<Func<TEntity, object>>[] properties)
        {
            // Begins a database transaction for this single save. A failure rolls it back, is
            // logged and returns null. The transaction is disposed in the finally block on every
            // path.
            IDbContextTransaction transaction = Context.Database.BeginTransaction();

            try
            {
                // Declared outside the inner try so the entry is still in scope for the return
                // after it.
                EntityEntry<TEntity>? entityEntry = null;

                try
                {
                    // Entry gives the tracking entry for this exact instance; an instance the
                    // context does not track reports Detached.
                    entityEntry = Context.Entry(entity);

                    // When the entity is already tracked, its existing state is kept, so changes
                    // tracked earlier on it are saved along with the listed properties.
                    if (entityEntry.State == EntityState.Detached)
                    {
                        // Clearing first removes any other tracked instance with the same key,
                        // which would otherwise make Attach throw; it also drops every other
                        // pending change on the shared context.
                        Context.ChangeTracker.Clear();
                        // Attach marks the entity Unchanged when its key is set, so only the
                        // properties flagged below become columns in the UPDATE.
                        entityEntry = Context.Attach(entity);
                    }

                    // Each expression is broken up by ExtractValues, and only member-expression
                    // and member-name results are kept, with their Value used as a property name.
                    // If p => p.IsDeleted yields IsDeleted, only that column is written.
                    foreach (var extractedValue in properties
                        .Select(expression => expression.ExtractValues())
                        .SelectMany(extractedValues => extractedValues)
                        .Where(extractedValue => extractedValue.Type is ExtractedValueType.MemberExpression or ExtractedValueType.MemberName))
                    {
                        // Property throws for a name that is not a mapped property of TEntity; the
                        // catch below turns that into a rollback and a null result.
                        entityEntry.Property(extractedValue.Value).IsModified = true;
                    }

                    // The save does not receive the method's cancellationToken and runs inside the
                    // transaction begun above, which Commit then makes permanent.
                    await Context
                        .SaveChangesAsync()
                        .ConfigureAwait(false);

                    transaction.Commit();
                }
                catch (Exception)
                {
                    _logger.LogError("Partial Update failed for entity id:  " + entity.Id);
                    // Rollback undoes whatever the save wrote inside this transaction before null
                    // is returned.
                    transaction.Rollback();
                    return default!;
                }

                // After a successful save the entry holds the entity instance the caller passed in.
                return entityEntry!.Entity;
            }
            finally
            {
                transaction.Dispose();
            }
        }
        #endregion
    }
}
