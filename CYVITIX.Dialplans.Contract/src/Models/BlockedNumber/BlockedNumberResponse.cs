using ProtoBuf;
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

namespace CYVITIX.Dialplans.Contract.Models.BlockedNumber
{
    /// <summary>
    /// Error is overridden here so it is serialized as field 1 of this contract. The Order values
    /// are wire field numbers and must stay stable for existing clients. Numbers starts as an empty
    /// list rather than null.
    /// </summary>
    [DataContract]
    public class BlockedNumberResponse : GrpcResponse
    {
        /// <summary>
        /// Grpc error
        /// </summary>
        [DataMember(Order = 1)]
        public override GrpcError? Error { get; set; }

        /// <summary>
        /// Id
        /// </summary>
        [DataMember(Order = 2)]
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// Tenant code
        /// </summary>
        [DataMember(Order = 3)]
        public string TenantCode { get; set; } = string.Empty;

        /// <summary>
        /// Name
        /// </summary>
        [DataMember(Order = 4)]
        public string? Name { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [DataMember(Order = 5)]
        public string? Description { get; set; }

        /// <summary>
        /// Numbers list
        /// </summary>
        [DataMember(Order = 6)]
        public List<string> Numbers { get; set; } = [];

        /// <summary>
        /// Total count
        /// </summary>
        [DataMember(Order = 7)]
        public int TotalCount { get; set; }

        /// <summary>
        /// Created date
        /// </summary>
        [DataMember(Order = 8)]
        public DateTime? CreatedDate { get; set; }
    }
}
