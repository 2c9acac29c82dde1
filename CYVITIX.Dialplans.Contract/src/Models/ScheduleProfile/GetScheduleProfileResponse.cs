/*
 * Wraps one ScheduleProfileResponse, created up front so the property reads non-null until it is
 * replaced.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.ScheduleProfile
{
    [DataContract]
    public class GetScheduleProfileResponse
    {
        [DataMember(Order = 1)]
        public ScheduleProfileResponse ScheduleProfile { get; set; } = new ScheduleProfileResponse();
    }
}
