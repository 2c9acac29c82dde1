/*
 * Exercises the generic repository against a live PostgreSQL database: tenant scoping and removal,
 * paged sorting with a fallback column, partial updates, enum columns stored as names, and jsonb
 * lists that round trip. Each test makes its own tenant code through Database.NewTenant, so rows
 * written by other tests never enter counts such as the empty list after removal. Several steps
 * take a fresh instance from Database.Repository before reading back, so the reads go through a
 * different instance than the one that wrote.
 */
using CYVITIX.DialplanPostgres;
using CYVITIX.DialplanPostgres.DomainModels;
using CYVITIX.DialplanPostgres.Enums;
using CYVITIX.DialplanPostgres.Extensions;

namespace Dialplan.Tests;

/// <summary>
/// The repository's rules against PostgreSQL.
/// </summary>
public class StoreTests
{
    [Fact]
    public async Task Another_tenants_row_and_a_deleted_row_are_not_found()
    {
        var repository = Database.Repository<CallQueue>();
        string tenant = Database.NewTenant();
        var queue = await repository.AddAsync(tenant, new CallQueue { Name = "Sales" });

        // A new repository is taken so the reads below go through another instance than the one
        // that added the row.
        repository = Database.Repository<CallQueue>();
        Assert.NotNull(await repository.GetAsync(tenant, queue.Id));
        // A different tenant code with the same id finds nothing, and removing under it answers
        // false without deleting; the true answer from the next removal proves the row survived.
        Assert.Null(await repository.GetAsync(Database.NewTenant(), queue.Id));
        Assert.False(await repository.RemoveAsync(Database.NewTenant(), queue.Id));

        Assert.True(await repository.RemoveAsync(tenant, queue.Id));
        Assert.Null(await Database.Repository<CallQueue>().GetAsync(tenant, queue.Id));
        // After removal the tenant's list is empty, since the queue was its only row.
        Assert.Empty(await Database.Repository<CallQueue>().GetAllForTenantCodeAsync(tenant));
    }

    [Fact]
    public async Task Pages_are_sorted_by_the_named_column_else_by_id()
    {
        var repository = Database.Repository<CallQueue>();
        string tenant = Database.NewTenant();
        foreach (string name in new[] { "b", "A", "c" })
            await repository.AddAsync(tenant, new CallQueue { Name = name });

        // Pages count from zero: page 1 of size 1 is the second row, and with A, b, c sorted by
        // name ascending that row is "b".
        var page = await repository.GetAllForTenantCodeAsync(tenant, 1, 1, "name", "asc");
        Assert.Equal("b", Assert.Single(page).Name);

        var all = await repository.GetAllForTenantCodeAsync(tenant);
        // An unknown column falls back to id ascending, so this page must match the ids sorted
        // ordinally.
        var byId = await repository.GetAllForTenantCodeAsync(tenant, 0, 10, "no_such_column", "asc");
        Assert.Equal(all.Select(q => q.Id).Order(StringComparer.Ordinal), byId.Select(q => q.Id));
        Assert.Equal(("id", "ASC"), repository.SanitizeOrderBy("no_such_column", "asc"));
    }

    [Fact]
    public async Task A_partial_update_writes_only_the_named_columns()
    {
        var repository = Database.Repository<CallQueue>();
        string tenant = Database.NewTenant();
        var queue = await repository.AddAsync(tenant, new CallQueue { Name = "Sales", MaxQueueSize = 5 });

        // The change also sets MaxQueueSize to 99, but only Name and RingStrategy are named by the
        // selector, so the stored size must stay 5.
        var change = new CallQueue { Id = queue.Id, TenantCode = tenant, Name = "Support", RingStrategy = "longest", MaxQueueSize = 99 };
        await Database.Repository<CallQueue>().UpdatePartialAsync(change, default, q => new { q.Name, q.RingStrategy });

        var stored = await Database.Repository<CallQueue>().GetAsync(tenant, queue.Id);
        Assert.Equal(("Support", "longest", 5), (stored.Name, stored.RingStrategy, stored.MaxQueueSize));

        change.MaxQueueSize = 42;
        // A selector of a single member, rather than an anonymous type, names just that one
        // column.
        await Database.Repository<CallQueue>().UpdatePartialAsync(change, default, q => q.MaxQueueSize);
        Assert.Equal(42, (await Database.Repository<CallQueue>().GetAsync(tenant, queue.Id)).MaxQueueSize);

        // The id was never added, so the partial update answers null instead of creating a row.
        var missing = new CallQueue { Id = Guid.NewGuid().ToString(), TenantCode = tenant, Name = "Gone" };
        Assert.Null(await Database.Repository<CallQueue>().UpdatePartialAsync(missing, default, q => q.Name));
    }

    [Fact]
    public async Task Enum_columns_hold_the_member_names()
    {
        var repository = Database.Repository<CallFlowAudio>();
        string tenant = Database.NewTenant();
        var audio = await repository.AddAsync(tenant, new CallFlowAudio { Name = "Hello", AudioType = CallFlowAudioType.Greeting });

        // The doubled braces leave {0} and {1} as placeholders for FromSqlRawCount's arguments,
        // while the table and column names come from the repository rather than being written out.
        string sql = $"SELECT * FROM {repository.GetTableName()} WHERE {repository.GetColumnName("id")} = {{0}} AND {repository.GetColumnName("AudioType")} = {{1}}";
        Assert.Equal("dialplan.call_flow_audios", repository.GetTableName());
        // Matching the text "Greeting" shows the column holds the enum member's name, not its
        // number.
        Assert.Equal(1, await repository.FromSqlRawCount(sql, audio.Id, "Greeting"));
        Assert.Equal(CallFlowAudioType.Greeting, (await repository.GetAsync(tenant, audio.Id)).AudioType);
    }

    [Fact]
    public async Task Jsonb_lists_round_trip()
    {
        var repository = Database.Repository<ScheduleProfile>();
        string tenant = Database.NewTenant();
        var profile = await repository.AddAsync(tenant, new ScheduleProfile
        {
            Name = "Office",
            BusinessHours = [new BusinessHour { TimeStart = TimeSpan.FromHours(9), TimeEnd = TimeSpan.FromHours(17), DayOfWeekStart = 1, DayOfWeekEnd = 5, Enabled = true }],
            Holidays = [new Holiday { DateStart = "2026-12-25", HolidayName = "Christmas", IsActive = true }]
        });

        // The profile is read back through a fresh repository so both lists come from what was
        // stored.
        var stored = await Database.Repository<ScheduleProfile>().GetAsync(tenant, profile.Id);
        var hours = Assert.Single(stored.BusinessHours);
        Assert.Equal((TimeSpan.FromHours(9), TimeSpan.FromHours(17), 1, 5), (hours.TimeStart, hours.TimeEnd, hours.DayOfWeekStart, hours.DayOfWeekEnd));
        Assert.Equal("Christmas", Assert.Single(stored.Holidays).HolidayName);

        // jsonb_array_length counts the elements of the stored array, so this checks in SQL that
        // business_hours is a jsonb array with one entry.
        string sql = $"SELECT * FROM {repository.GetTableName()} WHERE id = {{0}} AND jsonb_array_length(business_hours) = 1";
        Assert.Equal(1, await repository.FromSqlRawCount(sql, profile.Id));
    }
}
