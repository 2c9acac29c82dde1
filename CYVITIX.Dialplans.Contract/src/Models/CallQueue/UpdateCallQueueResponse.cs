/*
 * Wraps the updated queue in a CallQueueResponse that exists from construction.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.CallQueue
{
    [DataContract]
    public class UpdateCallQueueResponse
    {
        [DataMember(Order = 1)]
        public CallQueueResponse CallQueue { get; set; } = new CallQueueResponse();
    }
}
