// Stand-in for the ServiceRegister package (not served): the module marker, the [SingletonService]
// attribute and the one registration call a host makes. Own code, written from its callers.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;

namespace ServiceRegister;

/// <summary>
/// Marks a type whose assembly holds services to register.
/// </summary>
public interface IModule
{
}

/// <summary>
/// Registers the class as a singleton of each interface it implements; a shared class is one
/// instance behind all of them, an unshared class gets one instance per interface.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class SingletonServiceAttribute(bool shared = true) : Attribute
{
    public bool Shared { get; } = shared;
}

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Registers every [SingletonService] class of the module's assembly as a singleton of the
    /// interfaces it implements.
    /// </summary>
    public static IServiceCollection AddModule<TModule>(this IServiceCollection services) where TModule : IModule
    {
        foreach (var type in typeof(TModule).Assembly.GetTypes())
        {
            var attribute = type.GetCustomAttribute<SingletonServiceAttribute>();
            if (attribute is null || type.IsAbstract)
                continue;

            if (attribute.Shared)
                services.AddSingleton(type);

            foreach (var contract in type.GetInterfaces())
            {
                if (attribute.Shared)
                    services.AddSingleton(contract, provider => provider.GetRequiredService(type));
                else
                    services.AddSingleton(contract, type);
            }
        }

        return services;
    }
}
