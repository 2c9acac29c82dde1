/*
 * Validates and stores tenant schedule profiles over gRPC, with create, read one or all, update
 * and soft delete. Business hours arrive as text times and are parsed by TryReadHours and
 * TryReadTime into TimeSpan values before any store call. ToResponse writes them back as "hh:mm"
 * text. Holidays are copied member for member without checks. Tenant resolution and the 400 and
 * 404 answers come from ServiceResults, and a null result from the repository on add or update is
 * answered as a 400.
 */
using System.Globalization;
using CYVITIX.DialplanPostgres;
using CYVITIX.DialplanPostgres.DomainModels;
using CYVITIX.DialplanPostgres.Repositories;
using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Dialplans.Contract.Models.ScheduleProfile;
using CYVITIX.Dialplans.Contract.Services;
using ProtoBuf.Grpc;

namespace CYVITIX.Dialplan.Services;

/// <summary>
/// Schedule profiles: business hours (times of day as text such as "09:00") and holidays, kept as
/// jsonb lists.
/// </summary>
public class ScheduleProfileService(IEntityRepository<ScheduleProfile> repository) : IScheduleProfileService
{
    private const string EntityName = "Schedule profile";
    /// <summary>
    /// Both formats are accepted on input, so "09:00" and "09:00:30" both parse. Output always uses
    /// the first, so a stored 09:00:30 is returned as "09:00" and the seconds are dropped on the
    /// way out. Invariant culture keeps the colon fixed.
    /// </summary>
    private static readonly string[] TimeFormats = [@"hh\:mm", @"hh\:mm\:ss"];

    /// <summary>
    /// A business-hour time that doesn't read as a time of day is a bad request.
    /// </summary>
    public async Task<DialplanGenericResponse<ScheduleProfileResponse>> CreateScheduleProfileAsync(ScheduleProfileData request, CallContext context = default)
    {
        // Hours are checked before anything is built or stored. A null list passes and leaves the
        // profile's hours null.
        if (!TryReadHours(request.BusinessHours, out var businessHours, out string error))
            return ServiceResults.BadRequest<ScheduleProfileResponse>(error);

        var profile = new ScheduleProfile
        {
            Name = request.Name,
            Timezone = request.Timezone,
            BusinessHours = businessHours,
            Holidays = request.Holidays?.Select(ToHoliday).ToList()
        };
        var created = await repository.AddAsync(ServiceResults.TenantCode(request.TenantCode, context), profile, context.CancellationToken).ConfigureAwait(false);

        // A null result from the store is answered as a 400 with a fixed message.
        return created is null ? ServiceResults.BadRequest<ScheduleProfileResponse>("The schedule profile could not be saved") : new(ToResponse(created));
    }

    public async Task<DialplanGenericResponse<GetScheduleProfileResponse>> GetScheduleProfileByIdAsync(GetScheduleProfileRequest request, CallContext context = default)
    {
        var profile = await repository.GetAsync(ServiceResults.TenantCode(request.TenantCode, context), request.Id, context.CancellationToken).ConfigureAwait(false);

        // An unknown id gives a 404 reading "Schedule profile '<id>' not found".
        return profile is null ? ServiceResults.NotFound<GetScheduleProfileResponse>(EntityName, request.Id) : new(new GetScheduleProfileResponse { ScheduleProfile = ToResponse(profile) });
    }

    public async Task<DialplanGenericResponse<GetAllScheduleProfileByTenantResponse>> GetAllScheduleProfilesByTenantAsync(GetAllScheduleProfileByTenantRequest request, CallContext context = default)
    {
        var profiles = await repository.GetAllForTenantCodeAsync(ServiceResults.TenantCode(request.TenantCode, context), context.CancellationToken).ConfigureAwait(false);

        // TotalCount is the array length, the same as the number of profiles returned.
        return new(new GetAllScheduleProfileByTenantResponse { ScheduleProfiles = profiles.Select(ToResponse).ToList(), TotalCount = profiles.Length });
    }

    /// <summary>
    /// Changes the members given; a list given replaces the stored one.
    /// </summary>
    public async Task<DialplanGenericResponse<UpdateScheduleProfileResponse>> UpdateScheduleProfileAsync(UpdateScheduleProfileRequest request, CallContext context = default)
    {
        // Hours are parsed before the profile is loaded, so a bad time is answered as a 400
        // without a store read.
        if (!TryReadHours(request.BusinessHours, out var businessHours, out string error))
            return ServiceResults.BadRequest<UpdateScheduleProfileResponse>(error);

        var profile = await repository.GetAsync(ServiceResults.TenantCode(request.TenantCode, context), request.Id, context.CancellationToken).ConfigureAwait(false);
        if (profile is null)
            return ServiceResults.NotFound<UpdateScheduleProfileResponse>(EntityName, request.Id);

        profile.Name = request.Name ?? profile.Name;
        profile.Timezone = request.Timezone ?? profile.Timezone;
        // A null list keeps the stored hours. An empty list replaces them with an empty one, since
        // TryReadHours gives [] for [].
        profile.BusinessHours = businessHours ?? profile.BusinessHours;
        // Holidays follow the same rule: null keeps the stored list, and any list given, even an
        // empty one, replaces it.
        profile.Holidays = request.Holidays?.Select(ToHoliday).ToList() ?? profile.Holidays;

        // No tenant code is passed here because the loaded entity carries it.
        var updated = await repository.UpdateAsync(profile, context.CancellationToken).ConfigureAwait(false);

        return updated is null ? ServiceResults.BadRequest<UpdateScheduleProfileResponse>("The schedule profile could not be saved") : new(new UpdateScheduleProfileResponse { ScheduleProfile = ToResponse(updated) });
    }

    /// <summary>
    /// Soft delete.
    /// </summary>
    public async Task<DialplanGenericResponse<DeleteScheduleProfileResponse>> DeleteScheduleProfileAsync(DeleteScheduleProfileRequest request, CallContext context = default)
    {
        bool removed = await repository.RemoveAsync(ServiceResults.TenantCode(request.TenantCode, context), request.Id, context.CancellationToken).ConfigureAwait(false);

        // Success answers with a message such as "Schedule profile '42' deleted"; a false result
        // from the store is a 404.
        return removed ? new(new DeleteScheduleProfileResponse { Success = true, Message = $"{EntityName} '{request.Id}' deleted" }) : ServiceResults.NotFound<DeleteScheduleProfileResponse>(EntityName, request.Id);
    }

    /// <summary>
    /// Reads the hours as stored; no list gives null.
    /// </summary>
    private static bool TryReadHours(List<BusinessHoursData> hours, out List<BusinessHour> businessHours, out string error)
    {
        // Both outs are set first so every return path leaves them defined.
        businessHours = null;
        error = null;
        // A missing list is not an error: an update keeps its stored hours and a create stores
        // none.
        if (hours is null)
            return true;

        businessHours = [];
        // Entries are read in order, and the first bad one stops the whole list, so no partial
        // list is ever returned as success.
        foreach (var hour in hours)
        {
            // Start is read first and end only if start reads, because || stops early. A null time
            // on either side is allowed.
            if (!TryReadTime(hour.StartTime, out var start) || !TryReadTime(hour.EndTime, out var end))
            {
                // For start "9am" and end "17:00" this gives: Business hours '9am'-'17:00' are not
                // times of day.
                error = $"Business hours '{hour.StartTime}'-'{hour.EndTime}' are not times of day";
                return false;
            }

            // A null start or end is stored as a null TimeSpan; the day and enabled members are
            // copied unchecked.
            businessHours.Add(new BusinessHour { TimeStart = start, TimeEnd = end, Enabled = hour.Enabled, DayOfWeekStart = hour.DayOfWeekStart, DayOfWeekEnd = hour.DayOfWeekEnd });
        }

        return true;
    }

    private static bool TryReadTime(string text, out TimeSpan? time)
    {
        time = null;
        // Null text counts as a valid, absent time. An empty string is not null and fails the
        // parse below.
        if (text is null)
            return true;

        bool read = TimeSpan.TryParseExact(text, TimeFormats, CultureInfo.InvariantCulture, out var value);
        // On a failed parse, value is TimeSpan.Zero, but the false result makes the caller reject
        // the entry, so that zero is never stored.
        time = value;
        return read;
    }

    /// <summary>
    /// Copied member for member; dates and times are not checked or reordered.
    /// </summary>
    private static Holiday ToHoliday(HolidayData holiday) => new()
    {
        DateStart = holiday.DateStart,
        DateEnd = holiday.DateEnd,
        TimeStart = holiday.TimeStart,
        TimeEnd = holiday.TimeEnd,
        HolidayName = holiday.HolidayName,
        IsActive = holiday.IsActive
    };

    /// <summary>
    /// Null hour or holiday lists stay null, and a null time stays null text; all other times are
    /// written with the first format.
    /// </summary>
    private static ScheduleProfileResponse ToResponse(ScheduleProfile profile) => new()
    {
        Id = profile.Id,
        TenantCode = profile.TenantCode,
        Name = profile.Name,
        Timezone = profile.Timezone,
        BusinessHours = profile.BusinessHours?.Select(hour => new BusinessHoursData
        {
            StartTime = hour.TimeStart?.ToString(TimeFormats[0], CultureInfo.InvariantCulture),
            EndTime = hour.TimeEnd?.ToString(TimeFormats[0], CultureInfo.InvariantCulture),
            Enabled = hour.Enabled,
            DayOfWeekStart = hour.DayOfWeekStart,
            DayOfWeekEnd = hour.DayOfWeekEnd
        }).ToList(),
        Holidays = profile.Holidays?.Select(holiday => new HolidayData
        {
            DateStart = holiday.DateStart,
            DateEnd = holiday.DateEnd,
            TimeStart = holiday.TimeStart,
            TimeEnd = holiday.TimeEnd,
            HolidayName = holiday.HolidayName,
            IsActive = holiday.IsActive
        }).ToList(),
        CreatedDate = profile.CreatedDate
    };
}
