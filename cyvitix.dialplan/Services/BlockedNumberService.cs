using CYVITIX.DialplanPostgres.DomainModels;
using CYVITIX.DialplanPostgres.Repositories;
using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Dialplans.Contract.Models.BlockedNumber;
using CYVITIX.Dialplans.Contract.Services;
using ProtoBuf.Grpc;

namespace CYVITIX.Dialplan.Services;

/// <summary>
/// Blocked numbers: one record per tenant holds all its numbers.
/// </summary>
public class BlockedNumberService(IEntityRepository<BlockedNumber> repository) : IBlockedNumberService
{
    /// <summary>
    /// Merges the numbers into the tenant's record, made on the first add; no number is kept twice.
    /// </summary>
    public async Task<DialplanGenericResponse<BlockedNumberResponse>> AddBlockedNumbersAsync(AddBlockedNumbersRequest request, CallContext context = default)
    {
        // The tenant code is resolved the same way in all three methods, so add, remove and get
        // read the same record.
        string tenantCode = ServiceResults.TenantCode(request.TenantCode, context);
        var record = await repository.GetFirstOrDefaultByTenantCodeAsync(tenantCode, context.CancellationToken).ConfigureAwait(false);

        if (record is null)
        {
            // Distinct drops numbers repeated within the request itself. For example,
            // ["100","100","200"] is stored as ["100","200"].
            record = await repository.AddAsync(tenantCode, new BlockedNumber { Numbers = request.Numbers.Distinct().ToList() }, context.CancellationToken).ConfigureAwait(false);
        }
        else
        {
            // Union keeps the stored numbers in their order and appends only those not already
            // held. For example, [100,200] with [200,300] gives [100,200,300].
            record.Numbers = record.Numbers.Union(request.Numbers).ToList();
            record = await repository.UpdateAsync(record, context.CancellationToken).ConfigureAwait(false);
        }

        // A null from the repository means the save failed, and it is answered as a bad request.
        return record is null ? ServiceResults.BadRequest<BlockedNumberResponse>("The blocked numbers could not be saved") : new(ToResponse(record));
    }

    /// <summary>
    /// Takes the numbers out of the tenant's record; a tenant without a record is not found.
    /// </summary>
    public async Task<DialplanGenericResponse<BlockedNumberResponse>> RemoveBlockedNumbersAsync(RemoveBlockedNumbersRequest request, CallContext context = default)
    {
        string tenantCode = ServiceResults.TenantCode(request.TenantCode, context);
        var record = await repository.GetFirstOrDefaultByTenantCodeAsync(tenantCode, context.CancellationToken).ConfigureAwait(false);
        if (record is null)
            return ServiceResults.NotFound<BlockedNumberResponse>("Blocked numbers of tenant", tenantCode);

        // Numbers the record does not hold are ignored. Removing every number leaves an empty
        // record, which is still saved, not deleted.
        record.Numbers.RemoveAll(request.Numbers.Contains);
        record = await repository.UpdateAsync(record, context.CancellationToken).ConfigureAwait(false);

        return record is null ? ServiceResults.BadRequest<BlockedNumberResponse>("The blocked numbers could not be saved") : new(ToResponse(record));
    }

    /// <summary>
    /// The tenant's numbers; an empty list when it has no record.
    /// </summary>
    public async Task<DialplanGenericResponse<BlockedNumberResponse>> GetBlockedNumbersAsync(GetBlockedNumbersRequest request, CallContext context = default)
    {
        string tenantCode = ServiceResults.TenantCode(request.TenantCode, context);
        var record = await repository.GetFirstOrDefaultByTenantCodeAsync(tenantCode, context.CancellationToken).ConfigureAwait(false);

        // Nothing is saved here. A tenant without a record gets an empty Id, its own tenant code
        // and whatever Numbers a new BlockedNumber starts with.
        return new(ToResponse(record ?? new BlockedNumber { Id = string.Empty, TenantCode = tenantCode }));
    }

    /// <summary>
    /// TotalCount is the size of the whole list after the change, not how many numbers were added
    /// or removed.
    /// </summary>
    private static BlockedNumberResponse ToResponse(BlockedNumber record) => new()
    {
        Id = record.Id,
        TenantCode = record.TenantCode,
        Name = record.Name,
        Description = record.Description,
        Numbers = record.Numbers,
        TotalCount = record.Numbers.Count,
        CreatedDate = record.CreatedDate
    };
}
