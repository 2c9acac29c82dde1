using CYVITIX.DialplanPostgres.DomainModels;
using CYVITIX.DialplanPostgres.Enums;
using System;
using System.Linq.Expressions;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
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
            Expression<Func<string, T>> toEunm = Expression.Lambda<Func<string, T>>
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

            ValueConverter<T, string> converter = new(toString, toEunm);

            propertyBuilder.HasConversion(converter);
            // Sets the converter on the metadata as well as through HasConversion.
            propertyBuilder.Metadata.SetValueConverter(converter);

            propertyBuilder.HasMaxLength(maxLength);

            return propertyBuilder;
        }
    }
}
