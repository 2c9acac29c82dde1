/*
 * Reads table and column names from the EF Core model of the context behind an IEntityRepository.
 * Each public method finds the entity type for T through GetEntityType. GetTableName returns the
 * schema-qualified table name, GetColumnName maps one property name to its column, and
 * GetSchemaDetails returns the table name plus a property-to-column map. A missing table, property
 * or entity type throws instead of returning empty.
 */
#pragma warning disable EF1001
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using CYVITIX.DialplanPostgres.BaseEntities;
using CYVITIX.DialplanPostgres.Repositories;
using CYVITIX.Service.Base.Exceptions;
namespace CYVITIX.DialplanPostgres.Extensions
{
    public static class SchemaExtensions
    {
        /// <summary>
        /// Throws SchemaTablePropertyException when the model yields no table name for T.
        /// </summary>
        public static string GetTableName<T>(this IEntityRepository<T> repository)
                where T : Entity, IEntity
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            var entityType = GetEntityType(repository);
            var tableName = entityType.GetSchemaQualifiedTableName();

            // Folds null into empty so one check covers both.
            tableName ??= string.Empty;

            if (string.IsNullOrEmpty(tableName))
                throw new SchemaTablePropertyException($"Information for {typeof(T).Name} not found");

            return tableName;
        }

        public static string GetColumnName<T>(this IEntityRepository<T> repository, string propertyName)
            where T : Entity, IEntity
        {
            var entityType = GetEntityType(repository);
            // The property name is matched without regard to case, so "tenantcode" finds
            // TenantCode; the first match wins.
            var property = entityType.GetProperties().Where(p => p.Name.Equals(propertyName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();

            if (property == null)
                throw new SchemaColumnPropertyException($"{propertyName} information for {typeof(T).Name} not found");

            // Returns the column name the model holds, which can differ from the property name
            // under a naming convention.
            return property.GetColumnName();
        }

        public static (string tableName, Dictionary<string, string> columns) GetSchemaDetails<T>(this IEntityRepository<T> repository)
                where T : Entity, IEntity
        {
            var entityType = GetEntityType(repository);
            var tableName = entityType.GetSchemaQualifiedTableName();

            if (string.IsNullOrEmpty(tableName))
                throw new SchemaTablePropertyException($"Information for {typeof(T).Name} not found");

            // Keys are the model's property names and use the default comparer, so lookups in this
            // map are case-sensitive, unlike GetColumnName.
            Dictionary<string, string> dctColumns = [];
            var properties = entityType.GetProperties();

            // An entity type with no properties is reported as an error rather than an empty map.
            if (!properties.Any())
                throw new SchemaColumnPropertyException($"Properties for {typeof(T).Name} not found");

            foreach (var property in properties)
                dctColumns.Add(property.Name, property.GetColumnName());

            return new(tableName!, dctColumns);
        }

        private static IEntityType GetEntityType<T>(IEntityRepository<T> repository)
            where T : Entity, IEntity
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            // The entity type comes from the repository's own context model, so T must be mapped
            // in that context.
            var entityType = repository.GetContext().Model.FindEntityType(typeof(T));

            // A T missing from the model raises NullReferenceException, not one of the schema
            // exceptions.
            if (entityType is null)
                throw new NullReferenceException(nameof(entityType));

            return entityType;
        }
    }
}
