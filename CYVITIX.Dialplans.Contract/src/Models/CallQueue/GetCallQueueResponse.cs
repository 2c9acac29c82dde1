/*
 * Wraps a single CallQueueResponse, created up front so the property is not null when first read.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.CallQueue
{
    [DataContract]
    public class GetCallQueueResponse
    {
        [DataMember(Order = 1)]
        public CallQueueResponse CallQueue { get; set; } = new CallQueueResponse();
    }
}
