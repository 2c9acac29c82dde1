using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.DDIDialplan
{
    /// <summary>
    /// User dial data for linking a destination to a user.
    /// </summary>
    [DataContract]
    public class UserDialData
    {
        /// <summary>
        /// Every member is nullable, so each may be omitted.
        /// </summary>
        [DataMember(Order = 1)]
        public string? UserId { get; set; }

        [DataMember(Order = 2)]
        public string? SipUsername { get; set; }

        /// <summary>
        /// Nullable; its unit is not fixed by this contract.
        /// </summary>
        [DataMember(Order = 3)]
        public int? DialTimeout { get; set; }

        [DataMember(Order = 4)]
        public string? TenantCode { get; set; }
    }
}
