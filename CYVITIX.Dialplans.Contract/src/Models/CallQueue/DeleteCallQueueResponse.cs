/*
 * Reports the outcome of a delete as a flag plus a Message that stays null unless set.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.CallQueue
{
    [DataContract]
    public class DeleteCallQueueResponse
    {
        [DataMember(Order = 1)]
        public bool Success { get; set; }

        [DataMember(Order = 2)]
        public string Message { get; set; }
    }
}
