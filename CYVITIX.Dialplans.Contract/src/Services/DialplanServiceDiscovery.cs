/*
 * Provides six discoverable wrappers, one for each dialplan service interface: blocked numbers,
 * call flow audio, call queues, dialplan, schedule profiles and voicemail. Each is registered
 * through the SingletonService attribute with shared set to false and builds its own
 * DialplanContract. Each resolves its interface by passing the contract's fixed service name to
 * the base DiscoverableService.GetServiceAsync. Because every wrapper uses the same name, all six
 * interfaces are looked up under the one dialplan service entry. The constructors only pass the
 * service provider and configuration on to the base class.
 */
using ServiceRegister;
using CYVITIX.Service.Base.Services.Discovery;

namespace CYVITIX.Dialplans.Contract.Services;

#region BlockedNumberService

[SingletonService(shared: false)]
public class DiscoverableBlockedNumberService : DiscoverableService<IBlockedNumberService>, IDiscoverableService<IBlockedNumberService>
{
    /// <summary>
    /// Only ServiceName is read from this instance; its URLs and key are not used in this class.
    /// </summary>
    private readonly DialplanContract _contract = new();

    /// <summary>
    /// Does no setup of its own; the service provider and configuration go straight to the base
    /// class.
    /// </summary>
    public DiscoverableBlockedNumberService(IServiceProvider services, Microsoft.Extensions.Configuration.IConfiguration configuration) : base(services, configuration)
    {
    }

    /// <summary>
    /// Reports the contract's name, which is the same for all six wrappers.
    /// </summary>
    public override string ServiceName => _contract.ServiceName;

    /// <summary>
    /// Hands the name to the base overload that takes it explicitly and passes the cancellation
    /// token through, which defaults to none.
    /// </summary>
    public override Task<IBlockedNumberService> GetServiceAsync(CancellationToken cancellationToken = default)
    {
        return base.GetServiceAsync(_contract.ServiceName, cancellationToken);
    }
}

#endregion

#region CallFlowAudioService

[SingletonService(shared: false)]
public class DiscoverableCallFlowAudioService : DiscoverableService<ICallFlowAudioService>, IDiscoverableService<ICallFlowAudioService>
{
    /// <summary>
    /// Same pattern as DiscoverableBlockedNumberService: a private contract used only for its name.
    /// </summary>
    private readonly DialplanContract _contract = new();

    public DiscoverableCallFlowAudioService(IServiceProvider services, Microsoft.Extensions.Configuration.IConfiguration configuration) : base(services, configuration)
    {
    }

    public override string ServiceName => _contract.ServiceName;

    public override Task<ICallFlowAudioService> GetServiceAsync(CancellationToken cancellationToken = default)
    {
        // Resolves ICallFlowAudioService under the shared dialplan service name rather than a name
        // of its own.
        return base.GetServiceAsync(_contract.ServiceName, cancellationToken);
    }
}

#endregion

#region CallQueueService

[SingletonService(shared: false)]
public class DiscoverableCallQueueService : DiscoverableService<ICallQueueService>, IDiscoverableService<ICallQueueService>
{
    /// <summary>
    /// Each wrapper creates a separate DialplanContract instead of sharing one.
    /// </summary>
    private readonly DialplanContract _contract = new();

    public DiscoverableCallQueueService(IServiceProvider services, Microsoft.Extensions.Configuration.IConfiguration configuration) : base(services, configuration)
    {
    }

    public override string ServiceName => _contract.ServiceName;

    public override Task<ICallQueueService> GetServiceAsync(CancellationToken cancellationToken = default)
    {
        // Resolves ICallQueueService under the same dialplan service name.
        return base.GetServiceAsync(_contract.ServiceName, cancellationToken);
    }
}

#endregion

#region DialplanService

[SingletonService(shared: false)]
public class DiscoverableDialplanService : DiscoverableService<IDialplanService>, IDiscoverableService<IDialplanService>
{
    /// <summary>
    /// Private contract instance, read only for ServiceName.
    /// </summary>
    private readonly DialplanContract _contract = new();

    public DiscoverableDialplanService(IServiceProvider services, Microsoft.Extensions.Configuration.IConfiguration configuration) : base(services, configuration)
    {
    }

    public override string ServiceName => _contract.ServiceName;

    public override Task<IDialplanService> GetServiceAsync(CancellationToken cancellationToken = default)
    {
        // Resolves IDialplanService under the same dialplan service name as the other wrappers.
        return base.GetServiceAsync(_contract.ServiceName, cancellationToken);
    }
}

#endregion

#region ScheduleProfileService

[SingletonService(shared: false)]
public class DiscoverableScheduleProfileService : DiscoverableService<IScheduleProfileService>, IDiscoverableService<IScheduleProfileService>
{
    /// <summary>
    /// Private contract instance, read only for ServiceName.
    /// </summary>
    private readonly DialplanContract _contract = new();

    public DiscoverableScheduleProfileService(IServiceProvider services, Microsoft.Extensions.Configuration.IConfiguration configuration) : base(services, configuration)
    {
    }

    public override string ServiceName => _contract.ServiceName;

    public override Task<IScheduleProfileService> GetServiceAsync(CancellationToken cancellationToken = default)
    {
        // Resolves IScheduleProfileService under the shared dialplan service name.
        return base.GetServiceAsync(_contract.ServiceName, cancellationToken);
    }
}

#endregion

#region VoicemailService

[SingletonService(shared: false)]
public class DiscoverableVoicemailService : DiscoverableService<IVoicemailService>, IDiscoverableService<IVoicemailService>
{
    /// <summary>
    /// Private contract instance, read only for ServiceName.
    /// </summary>
    private readonly DialplanContract _contract = new();

    public DiscoverableVoicemailService(IServiceProvider services, Microsoft.Extensions.Configuration.IConfiguration configuration) : base(services, configuration)
    {
    }

    public override string ServiceName => _contract.ServiceName;

    public override Task<IVoicemailService> GetServiceAsync(CancellationToken cancellationToken = default)
    {
        // Resolves IVoicemailService under the shared dialplan service name; the token is passed
        // through unchanged.
        return base.GetServiceAsync(_contract.ServiceName, cancellationToken);
    }
}

#endregion
