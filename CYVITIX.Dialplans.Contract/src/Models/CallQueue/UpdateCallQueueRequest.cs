/*
 * Carries changes for the call queue named by Id. Every other field is nullable, so a sender can
 * supply only the settings it means to send; what a null means is decided by the code that applies
 * the request.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.CallQueue
{
    [DataContract]
    public class UpdateCallQueueRequest
    {
        /// <summary>
        /// Id starts as an empty string, not null, so a request that lacks it still serializes a
        /// value.
        /// </summary>
        [DataMember(Order = 1)]
        public string Id { get; set; } = string.Empty;

        [DataMember(Order = 2)]
        public string? TenantCode { get; set; }

        [DataMember(Order = 3)]
        public string? Name { get; set; }

        [DataMember(Order = 4)]
        public string? RingStrategy { get; set; }

        /// <summary>
        /// The two limits are nullable ints, so an omitted value stays distinct from an explicit 0.
        /// </summary>
        [DataMember(Order = 5)]
        public int? MaxWaitTimeSeconds { get; set; }

        [DataMember(Order = 6)]
        public int? MaxQueueSize { get; set; }

        [DataMember(Order = 7)]
        public string? MusicOnHoldClass { get; set; }

        [DataMember(Order = 8)]
        public string? EntryAnnouncementAudioPath { get; set; }

        [DataMember(Order = 9)]
        public string? EntryAnnouncementText { get; set; }
        
        [DataMember(Order = 10)]
        public string? PeriodicCallerAnnouncementFilePath {get; set;}
        [DataMember(Order = 11)]
        public string? PeriodicCallerAnnouncementText {get; set;}
        [DataMember(Order = 12)]
        public int? PeriodicCallerAnnouncementFrequencySeconds {get; set;}
        [DataMember(Order = 13)]
        public string? ConnectingCallerAnnouncementFilePath {get; set;}
        [DataMember(Order = 14)]
        public string? ConnectingCallerAnnouncementText {get; set;}
    }
}
