/*
 * Applies to a ModelBuilder every configuration class found in an assembly by reflection. It first
 * finds the public ApplyConfiguration overload whose one parameter is built from
 * configurationType, for example IEntityTypeConfiguration<>. It then closes that method over each
 * configuration class's entity type and invokes it with a new instance.
 */
using Microsoft.EntityFrameworkCore;
using System.Reflection;

namespace CYVITIX.DialplanPostgres.Extensions
{
    public static class ModelBuilderExtensions
    {
        public static void ApplyConfigurations(this ModelBuilder modelBuilder, Assembly? assembly, Type configurationType)
        {
            var methods = typeof(ModelBuilder).GetMethods(BindingFlags.Public | BindingFlags.Instance);

            MethodInfo? applyConfigMethod = null;

            // Both ApplyConfiguration overloads take one parameter, so only the generic type
            // definition tells them apart.
            foreach (var method in methods)
            {
                if (method.Name != "ApplyConfiguration")
                    continue;

                var parameters = method.GetParameters();

                if (parameters.Length != 1) continue;

                if (parameters[0].ParameterType.IsGenericType)
                    if (parameters[0].ParameterType.GetGenericTypeDefinition() == configurationType)
                    {
                        applyConfigMethod = method;
                        break;
                    }
            }

            // When configurationType matches no overload, nothing is applied and no error is
            // raised.
            if (applyConfigMethod == null)
                return;



            var entityConfigurations = assembly?.GetTypes()
                .Where(t => t.GetInterfaces().Any(i => i.IsConstructedGenericType && i.GetGenericTypeDefinition() == configurationType));

            // A null assembly yields no configurations and the call does nothing.
            entityConfigurations ??= Enumerable.Empty<Type>();
            foreach (var entityConfig in entityConfigurations)
            {
                // Only the first matching interface is used, so a class configuring two entity
                // types has only one applied.
                var configurationInterface = Array.Find(entityConfig.GetInterfaces(), i => i.IsConstructedGenericType && i.GetGenericTypeDefinition() == configurationType);
                if (configurationInterface != null)
                {
                    var applyConfigMethodGenericTyped = applyConfigMethod.MakeGenericMethod(configurationInterface.GenericTypeArguments[0]);
                    // Each configuration class is created with Activator.CreateInstance, so it
                    // needs a public parameterless constructor.
                    applyConfigMethodGenericTyped.Invoke(modelBuilder, new object[] { Activator.CreateInstance(entityConfig) });
                }
            }
        }
    }
}
