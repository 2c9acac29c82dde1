/*
 * Describes the dialplan service for discovery: a fixed service name, service and gateway URLs
 * that can be overridden, and a version read from the assembly containing this type.
 */
using CYVITIX.Service.Base.Models.Discovery;

namespace CYVITIX.Dialplans.Contract;

public class DialplanContract : IServiceContract
{
    public string SecurityKey { get; set; } = string.Empty;

    public string ServiceName => "CYVITIX.Dialplan";

    public string ServiceUrl { get; set; } = "https://localhost:5078";

    public string GatewayUrl { get; set; } = "https://localhost:8080";

    public string ServiceVersion { get; } = $"{typeof(DialplanContract).Assembly.GetName().Version}";
}
