/*
 * Contract for stored records: a string key named "id" in JSON, a tenant code, audit stamps and
 * soft-delete state.
 */
using System.Text.Json.Serialization;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace CYVITIX.DialplanPostgres.BaseEntities;

public interface IEntity
{
    [JsonPropertyName("id")]
    [JsonProperty("id")]
    string Id { get; set; }
    
    [StringLength(55)]
    string TenantCode { get; set; }
    
    DateTime? CreatedDate { get; set; }
    [StringLength(55)]
    string CreatedBy { get; set; }
    DateTime? ModifiedDate { get; set; }
    [StringLength(55)]
    string? ModifiedBy { get; set; }
    /// <summary>
    /// Each serializer reads only its own attribute, so both are set to keep the soft-delete fields
    /// out of JSON.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    bool IsDeleted { get; set; }
    [System.Text.Json.Serialization.JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    DateTime? DeletedDateTime { get; set; }
}
