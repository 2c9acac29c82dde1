using CYVITIX.DialplanPostgres;
using CYVITIX.DialplanPostgres.BaseEntities;
using CYVITIX.DialplanPostgres.Enums;
using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Dialplans.Contract.Models.DDIDialplan;
using CYVITIX.Dialplans.Contract.Models.RouteDstination;
using CYVITIX.Dialplans.Contract.Models.TeamDialplan;
using Microsoft.EntityFrameworkCore;
using ProtoBuf.Grpc;
using AudioData = CYVITIX.Dialplans.Contract.Models.CallFlowAudio.CallFlowAudioData;
using ProfileData = CYVITIX.Dialplans.Contract.Models.ScheduleProfile.ScheduleProfileData;

namespace CYVITIX.Dialplan.Services;

/// <summary>
/// The set-ups: each part is made through the service of its kind, in the order that lets later
/// parts point at earlier ones. A part given with the id of an existing row is used, not made
/// again; a part that fails adds one line to the errors and the others are still made.
/// </summary>
public partial class DialplanService
{
    /// <summary>
    /// Call-flow audios, call queue, voicemail, schedule profile, route destination (on the queue
    /// and voicemail just made), routing rules and overflow rules (on the destination just made).
    /// </summary>
    public async Task<DialplanGenericResponse<TeamSetupResponse>> SetupTeamAsync(TeamSetupRequest request, CallContext context = default)
    {
        // One log per call. Its ids and errors become every count, id and error in the response.
        var log = new SetupLog();
        // Each audio's PriorityOrder defaults to 10 when not given. An audio that fails is logged
        // and the loop goes on.
        foreach (var audio in request.CallFlowAudios ?? [])
            await MakeAudioAsync(log, audio.Id, audio.TenantCode, new AudioData { Name = audio.Name, AudioType = audio.AudioType, PriorityOrder = audio.PriorityOrder ?? 10, AudioFilePath = audio.AudioPath, TextToSpeech = audio.AudioText, TenantCode = audio.TenantCode }, context).ConfigureAwait(false);

        // This stays null when no queue is given, the given id is not found or the make fails. The
        // destination then keeps only a queue it names itself.
        string queueId = null;
        if (request.CallQueue is { } queue)
        {
            queueId = await PartAsync<CallQueue>(log, queue.Id, queue.TenantCode, context, async () => Result(await callQueues.CreateCallQueueAsync(new Dialplans.Contract.Models.CallQueue.CallQueueData
            {
                Name = queue.Name,
                RingStrategy = queue.RingStrategy,
                MaxWaitTimeSeconds = queue.MaxWaitTimeSeconds,
                MaxQueueSize = queue.MaxQueueSize,
                MusicOnHoldClass = queue.MusicOnHoldClass,
                EntryAnnouncementAudioPath = queue.EntryAnnouncementAudioPath,
                PeriodicCallerAnnouncementText = queue.PeriodicCallerAnnouncementText,
                PeriodicCallerAnnouncementFrequencySeconds = queue.PeriodicCallerAnnouncementFrequencySeconds,
                PeriodicCallerAnnouncementFilePath = queue.PeriodicCallerAnnouncementFilePath,
                ConnectingCallerAnnouncementText = queue.ConnectingCallerAnnouncementText,
                ConnectingCallerAnnouncementFilePath = queue.ConnectingCallerAnnouncementFilePath,
                TenantCode = queue.TenantCode
            }, context).ConfigureAwait(false), created => created.Id)).ConfigureAwait(false);
        }

        // The voicemail is made before the destination so that its id can be the destination's
        // default voicemail.
        string voicemailId = await MakeVoicemailAsync(log, request.Voicemail, context).ConfigureAwait(false);

        if (request.ScheduleProfile is { } profile)
        {
            // Each holiday covers just its one date, used as both start and end. The profile's id
            // is not kept, so nothing made later points at it.
            await MakeScheduleProfileAsync(log, new ProfileData
            {
                Id = profile.Id,
                Name = profile.Name,
                Timezone = profile.Timezone,
                BusinessHours = profile.BusinessHours?.Select(hour => new Dialplans.Contract.Models.ScheduleProfile.BusinessHoursData { StartTime = hour.StartTime, EndTime = hour.EndTime, Enabled = hour.Enabled, DayOfWeekStart = hour.DayOfWeekStart, DayOfWeekEnd = hour.DayOfWeekStart }).ToList(),
                Holidays = profile.Holidays?.Select(holiday => new Dialplans.Contract.Models.ScheduleProfile.HolidayData { DateStart = holiday.Date, DateEnd = holiday.Date, HolidayName = holiday.Name, IsActive = holiday.IsActive }).ToList(),
                TenantCode = profile.TenantCode
            }, context).ConfigureAwait(false);
        }

        // This is null when no destination is given or it fails. Rules then go only on
        // destinations they name themselves.
        string destinationId = await MakeDestinationAsync(log, request.RouteDestination, queueId, voicemailId, context).ConfigureAwait(false);
        await MakeRulesAsync(log, request.RoutingRules, request.OverflowRules, destinationId, context).ConfigureAwait(false);

        return new(new TeamSetupResponse
        {
            CallFlowAudiosCreated = log.Count(nameof(CallFlowAudio)),
            CallQueuesCreated = log.Count(nameof(CallQueue)),
            VoicemailsCreated = log.Count(nameof(Voicemail)),
            ScheduleProfilesCreated = log.Count(nameof(ScheduleProfile)),
            RouteDestinationsCreated = log.Count(nameof(RouteDestination)),
            RoutingRulesCreated = log.Count(nameof(RoutingRule)),
            OverflowRulesCreated = log.Count(nameof(OverflowRule)),
            CreatedIds = log.Made.SelectMany(kind => kind.Value).ToList(),
            Errors = log.Errors,
            IsPartialSuccess = log.IsPartialSuccess
        });
    }

    /// <summary>
    /// Call-flow audios and voicemail, then route destination (on the voicemail just made),
    /// schedule profile, routing rules, the user's dial rule and overflow rules.
    /// </summary>
    public async Task<DialplanGenericResponse<DDISetupResponse>> SetupDDIAsync(DDISetupRequest request, CallContext context = default)
    {
        var log = new SetupLog();
        foreach (var audio in request.CallFlowAudios ?? [])
            await MakeAudioAsync(log, audio.Id, audio.TenantCode, audio, context).ConfigureAwait(false);

        string voicemailId = await MakeVoicemailAsync(log, request.Voicemail, context).ConfigureAwait(false);
        // This set-up has no queue, so the destination can default only its voicemail.
        string destinationId = await MakeDestinationAsync(log, request.RouteDestination, null, voicemailId, context).ConfigureAwait(false);
        // Here the profile is made after the destination, unlike in the team set-up.
        if (request.ScheduleProfile is not null)
            await MakeScheduleProfileAsync(log, request.ScheduleProfile, context).ConfigureAwait(false);

        var rules = request.RoutingRules ?? [];
        // Its PriorityOrder is one above the highest given, counting a missing one as 0. For
        // example, 5, null and 20 give 21, and no rules give 1. With DialTimeout 30 and no
        // SipUsername, user "u1" dials "{call_timeout=30}user/u1", and without a timeout just
        // "user/u1". A new list is built, so the request's list is not changed.
        if (request.UserDialData is { } user)
        {
            // The user is dialled after the rules given, for DialTimeout seconds.
            rules = [.. rules, new RoutingRuleData
            {
                PriorityOrder = rules.Select(rule => rule.PriorityOrder ?? 0).DefaultIfEmpty().Max() + 1,
                Description = $"Dial user {user.UserId}",
                ActionApp = nameof(RoutingActionType.Dial),
                ActionAppData = $"{(user.DialTimeout is null ? "" : $"{{call_timeout={user.DialTimeout}}}")}user/{user.SipUsername ?? user.UserId}",
                TenantCode = user.TenantCode
            }];
        }
        await MakeRulesAsync(log, rules, request.OverflowRules, destinationId, context).ConfigureAwait(false);

        // The ids of each kind are joined with commas, so two audios give "a,b". A kind with
        // nothing made has no key.
        return new(new DDISetupResponse
        {
            CreatedEntityIds = log.Made.ToDictionary(kind => kind.Key, kind => string.Join(",", kind.Value)),
            Errors = log.Errors,
            IsPartialSuccess = log.IsPartialSuccess
        });
    }

    private Task<string> MakeAudioAsync(SetupLog log, string id, string tenantCode, AudioData audio, CallContext context)
    {
        return PartAsync<CallFlowAudio>(log, id, tenantCode, context, async () => Result(await callFlowAudios.CreateCallFlowAudioAsync(audio, context).ConfigureAwait(false), created => created.Id));
    }

    private Task<string> MakeVoicemailAsync(SetupLog log, VoicemailData voicemail, CallContext context)
    {
        // No voicemail gives a null id, with no error and nothing logged.
        if (voicemail is null)
            return Task.FromResult<string>(null);

        return PartAsync<Voicemail>(log, voicemail.Id, voicemail.TenantCode, context, async () => Result(await voicemails.CreateVoicemailAsync(new Dialplans.Contract.Models.Voicemail.VoicemailData
        {
            Name = voicemail.Name,
            GreetingAudioPath = voicemail.GreetingAudioPath,
            GreetingText = voicemail.GreetingText,
            StoragePath = voicemail.StoragePath,
            RecordingEnabled = voicemail.RecordingEnabled,
            TranscriptionEnabled = voicemail.TranscriptionEnabled,
            EmailNotificationAddresses = voicemail.EmailNotificationAddresses,
            MailboxExtension = voicemail.MailboxExtension,
            VoicemailPin = voicemail.VoicemailPin,
            TenantCode = voicemail.TenantCode
        }, context).ConfigureAwait(false), created => created.Id));
    }

    private Task<string> MakeScheduleProfileAsync(SetupLog log, ProfileData profile, CallContext context)
    {
        return PartAsync<ScheduleProfile>(log, profile.Id, profile.TenantCode, context, async () => Result(await scheduleProfiles.CreateScheduleProfileAsync(profile, context).ConfigureAwait(false), created => created.Id));
    }

    /// <summary>
    /// The destination's queue and voicemail default to those just made.
    /// </summary>
    private Task<string> MakeDestinationAsync(SetupLog log, RouteDestinationData destination, string queueId, string voicemailId, CallContext context)
    {
        if (destination is null)
            return Task.FromResult<string>(null);

        return PartAsync<RouteDestination>(log, destination.Id, destination.TenantCode, context, async () => Result(await CreateRouteDestinationAsync(new RouteDestinationRequest
        {
            RouteType = destination.RouteType ?? string.Empty,
            Name = destination.Name ?? string.Empty,
            Timezone = destination.Timezone ?? "UTC",
            CallQueueId = destination.CallQueueId ?? queueId,
            VoicemailConfigId = destination.VoicemailConfigId ?? voicemailId,
            RouteCode = destination.RouteCode,
            ParentRouteDestinationId = destination.ParentRouteDestinationId,
            TenantCode = destination.TenantCode
        }, context).ConfigureAwait(false), created => created.Id));
    }

    /// <summary>
    /// Routing and overflow rules on the destination they name, else on the one just made; action
    /// and trigger names must name members of RoutingActionType and RoutingTriggerEvent.
    /// </summary>
    private async Task MakeRulesAsync(SetupLog log, List<RoutingRuleData> rules, List<OverflowRuleData> overflows, string destinationId, CallContext context)
    {
        foreach (var rule in rules ?? [])
        {
            await PartAsync<RoutingRule>(log, rule.Id, rule.TenantCode, context, async () =>
            {
                // A missing action or trigger name reads as null and is allowed. A name that does
                // not parse adds an error, and that rule is not saved.
                if (!TryReadName(rule.ActionApp, out RoutingActionType? action))
                    return (null, $"'{rule.ActionApp}' names no action");
                if (!TryReadName(rule.OnActionSuccessTriggerEvent, out RoutingTriggerEvent? onSuccess) || !TryReadName(rule.OnActionFailureTriggerEvent, out RoutingTriggerEvent? onFailure))
                    return (null, $"'{rule.OnActionSuccessTriggerEvent}' or '{rule.OnActionFailureTriggerEvent}' names no trigger");

                // When not given, PriorityOrder defaults to 0 and IsEnabled to true.
                var created = await routingRules.AddAsync(ServiceResults.TenantCode(rule.TenantCode, context), new RoutingRule
                {
                    RouteDestinationId = rule.RouteDestinationId ?? destinationId,
                    PriorityOrder = rule.PriorityOrder ?? 0,
                    Description = rule.Description,
                    ActionApp = action,
                    ActionAppData = rule.ActionAppData,
                    OnActionSuccessTriggerEvent = onSuccess,
                    OnActionFailureTriggerEvent = onFailure,
                    IsEnabled = rule.IsEnabled ?? true
                }, context.CancellationToken).ConfigureAwait(false);
                // Either an id or an error is returned, never both, because PartAsync checks the
                // error first.
                return (created?.Id, created is null ? "could not be saved" : null);
            }).ConfigureAwait(false);
        }

        foreach (var overflow in overflows ?? [])
        {
            await PartAsync<OverflowRule>(log, overflow.Id, overflow.TenantCode, context, async () =>
            {
                // Both names are parsed with no empty case, unlike routing rules, which read a
                // missing name as null. PriorityOrder defaults to 10 here.
                if (!ServiceResults.TryParseName(overflow.TriggerEvent, out RoutingTriggerEvent trigger))
                    return (null, $"'{overflow.TriggerEvent}' names no trigger");
                if (!ServiceResults.TryParseName(overflow.ActionApp, out RoutingActionType action))
                    return (null, $"'{overflow.ActionApp}' names no action");

                var created = await overflowRules.AddAsync(ServiceResults.TenantCode(overflow.TenantCode, context), new OverflowRule
                {
                    SourceRouteDestinationId = overflow.SourceRouteDestinationId ?? destinationId,
                    TriggerEvent = trigger,
                    ActionApp = action,
                    ActionAppData = overflow.ActionAppData,
                    PriorityOrder = overflow.PriorityOrder ?? 10
                }, context.CancellationToken).ConfigureAwait(false);
                return (created?.Id, created is null ? "could not be saved" : null);
            }).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Uses the row that a given id names, else makes the part; a part that fails adds one line to
    /// the errors.
    /// </summary>
    private async Task<string> PartAsync<TEntity>(SetupLog log, string id, string tenantCode, CallContext context, Func<Task<(string Id, string Error)>> make) where TEntity : Entity
    {
        string kind = typeof(TEntity).Name;
        // Given an id, the part must already exist. A live row of this tenant is used as is and
        // not counted as made. A missing or deleted row gives null and an error, so later parts
        // fall back to their own defaults.
        if (!string.IsNullOrEmpty(id))
        {
            tenantCode = ServiceResults.TenantCode(tenantCode, context);
            // The set is queried from the context, so one check serves every kind. Deleted rows do
            // not count.
            if (await repository.GetContext().Set<TEntity>().AnyAsync(e => e.TenantCode == tenantCode && e.Id == id && !e.IsDeleted, context.CancellationToken).ConfigureAwait(false))
                return id;

            log.Errors.Add($"{kind} '{id}' not found");
            return null;
        }

        var (madeId, error) = await make().ConfigureAwait(false);
        if (error is not null)
        {
            log.Errors.Add($"{kind}: {error}");
            return null;
        }

        // TryAdd leaves an existing list alone, so ids of one kind collect in the order they were
        // made.
        log.Made.TryAdd(kind, []);
        log.Made[kind].Add(madeId);
        return madeId;
    }

    private static (string Id, string Error) Result<T>(DialplanGenericResponse<T> response, Func<T, string> id)
    {
        // With an error, only its message is kept. Without one, only the id is read from the data.
        return response.Error is null ? (id(response.Data), null) : (null, response.Error.Message);
    }

    /// <summary>
    /// No name reads as null.
    /// </summary>
    private static bool TryReadName<TEnum>(string name, out TEnum? value) where TEnum : struct, Enum
    {
        value = null;
        // This lets a routing rule leave out its action or triggers.
        if (string.IsNullOrEmpty(name))
            return true;

        bool read = ServiceResults.TryParseName(name, out TEnum member);
        // On a failed read the value holds the enum's default, but callers stop on false.
        value = member;
        return read;
    }

    /// <summary>
    /// The ids made, by kind, and the errors of the parts that failed.
    /// </summary>
    private sealed class SetupLog
    {
        public Dictionary<string, List<string>> Made { get; } = [];

        public List<string> Errors { get; } = [];

        /// <summary>
        /// Partial means some parts were made and some failed. All failing, or nothing asked, is
        /// not partial.
        /// </summary>
        public bool IsPartialSuccess => Made.Count > 0 && Errors.Count > 0;

        /// <summary>
        /// Zero for a kind that nothing was made of.
        /// </summary>
        public int Count(string kind) => Made.TryGetValue(kind, out var ids) ? ids.Count : 0;
    }
}
