/*
 * Reports the outcome of a delete as a flag plus an optional Message, which is null unless set.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.ScheduleProfile
{
    [DataContract]
    public class DeleteScheduleProfileResponse
    {
        [DataMember(Order = 1)]
        public bool Success { get; set; }

        [DataMember(Order = 2)]
        public string? Message { get; set; }
    }
}
