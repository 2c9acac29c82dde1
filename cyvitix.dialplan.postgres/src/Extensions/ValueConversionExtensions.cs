using CYVITIX.DialplanPostgres.DomainModels;
using CYVITIX.DialplanPostgres.Enums;
using System;
using System.Linq.Expressions;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Npgsql;
using NpgsqlTypes;

namespace CYVITIX.DialplanPostgres.Extensions
{
    /// <summary>
    /// Value converters used by the entity configurations.
    /// </summary>
    public static class ValueConversionExtensions
    {
        /// <summary>
        /// Converting Enum value to Database Value
        /// </summary>
        /// <typeparam name="T">Enumerated value</typeparam>
        /// <param name="propertyBuilder">Provide the model property information which needs to be converted from enum to db column</param>
        /// <param name="maxLength">Maximum length of characters can allowed in the column</param>
        public static PropertyBuilder HasEnumConversion<T>(this PropertyBuilder propertyBuilder, int maxLength)
        {
            // convert C# Enum to PSQL VARCHAR
            Expression<Func<T, string>> toString =
                i => Enum.GetName(typeof(T), i)!;
            var i = Expression.Parameter(typeof(string), "i");
            // Enum.Parse throws on a stored string that matches no member, so renaming a member
            // breaks reading existing rows.
            Expression<Func<string, T>> toEnum = Expression.Lambda<Func<string, T>>
            (
                Expression.Convert(
                    Expression.Call(
                        null,
                        typeof(Enum).GetMethod("Parse", new Type[] { typeof(Type), typeof(string) }),
                        Expression.Constant(typeof(T)),
                        i
                    ),
                    typeof(T)
                ),
                new[] { i }
            );

            ValueConverter<T, string> converter = new(toString, toEnum);

            propertyBuilder.HasConversion(converter);
            // Sets the converter on the metadata as well as through HasConversion.
            propertyBuilder.Metadata.SetValueConverter(converter);

            propertyBuilder.HasMaxLength(maxLength);

            return propertyBuilder;
        }

        /// <summary>
        /// Stores a class (e.g. a list of value objects) as JSON in a jsonb column.
        /// </summary>
        /// <typeparam name="T">Type of the property held as JSON</typeparam>
        /// <param name="propertyBuilder">Provide the model property information which needs to be stored as jsonb</param>
        public static PropertyBuilder<T> HasJsonbClassConversion<T>(this PropertyBuilder<T> propertyBuilder) where T : class
        {
            ValueConverter<T, string> converter = new(
                value => JsonSerializer.Serialize(value, (JsonSerializerOptions)null),
                json => JsonSerializer.Deserialize<T>(json, (JsonSerializerOptions)null));

            // Compares by JSON, so a change inside the list is seen as a change of the column.
            ValueComparer<T> comparer = new(
                (left, right) => JsonSerializer.Serialize(left, (JsonSerializerOptions)null) == JsonSerializer.Serialize(right, (JsonSerializerOptions)null),
                value => JsonSerializer.Serialize(value, (JsonSerializerOptions)null).GetHashCode(),
                value => JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(value, (JsonSerializerOptions)null), (JsonSerializerOptions)null));

            propertyBuilder.HasConversion(converter, comparer).HasColumnType("jsonb");

            return propertyBuilder;
        }
    }
}
