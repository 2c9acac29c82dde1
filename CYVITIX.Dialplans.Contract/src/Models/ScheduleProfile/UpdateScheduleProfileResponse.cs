/*
 * Wraps the updated profile in a ScheduleProfileResponse that exists from construction.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.ScheduleProfile
{
    [DataContract]
    public class UpdateScheduleProfileResponse
    {
        [DataMember(Order = 1)]
        public ScheduleProfileResponse ScheduleProfile { get; set; } = new ScheduleProfileResponse();
    }
}
