/*
 * Returns a tenant's call queues in a list that starts empty when constructed, along with a count
 * held separately.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

using CYVITIX.Service.Base.Models;

namespace CYVITIX.Dialplans.Contract.Models.CallQueue
{
    [DataContract]
    public class GetAllCallQueueByTenantResponse
    {
        /// <summary>
        /// Error is a plain property here rather than an override, and JsonIgnore keeps it out of
        /// JSON.
        /// </summary>
        [DataMember(Order = 1)]
        [JsonIgnore]
        public GrpcError Error { get; set; }

        [DataMember(Order = 2)]
        public List<CallQueueResponse> CallQueues { get; set; } = new List<CallQueueResponse>();

        [DataMember(Order = 3)]
        public int TotalCount { get; set; }
    }
}
