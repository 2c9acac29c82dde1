/*
 * Exposes only the commit step, synchronous or asynchronous, each returning an int.
 */
using CYVITIX.DialplanPostgres.Repositories;

namespace CYVITIX.DialplanPostgres
{
    public interface IUnitOfWork
    {
        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
        int SaveChanges();
    }
}
