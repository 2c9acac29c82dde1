using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using CYVITIX.DialplanPostgres.Attributes;

namespace CYVITIX.DialplanPostgres.BaseEntities
{
    /// <summary>
    /// Base for all stored records: audit fields, string Id, soft delete and tenant scope.
    /// </summary>
    public class Entity : IEntity
    {
        public DateTime? CreatedDate { get; set; }
        [StringLength(55)]
        public string? CreatedBy { get; set; } = default;
        public DateTime? ModifiedDate { get; set; }
        [StringLength(55)]
        public string? ModifiedBy { get; set; }
        
        /// <summary>
        /// Every new instance gets a fresh GUID string, so the Id exists before saving.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("id")]
        [JsonProperty("id")]
        public string Id { get; set; } = $"{Guid.NewGuid()}";

        /// <summary>
        /// Soft Delete Option, When True it will be treated as deleted in the system
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        [JsonIgnore]
        public bool IsDeleted { get; set; } = false;

        /// <summary>
        /// If soft delete set to true, DateTime can be annotated here
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        [JsonIgnore]
        public DateTime? DeletedDateTime { get; set; } = default;

        
        /// <summary>
        /// Tenant Code to which Tenant this table belongs to; Data security margins
        /// </summary>
        [StringLength(55)]
        public string TenantCode { get; set; }= string.Empty;
    }
}
