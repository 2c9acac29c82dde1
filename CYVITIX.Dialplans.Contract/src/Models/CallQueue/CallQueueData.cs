/*
 * Holds the settings for a new call queue. It has no Id of its own, and every field except
 * TenantCode, which starts empty, stays null until the sender sets it.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.CallQueue
{
    [DataContract]
    public class CallQueueData
    {
        [DataMember(Order = 1)]
        public string Name { get; set; }
        [DataMember(Order = 2)]
        public string RingStrategy { get; set; }
        /// <summary>
        /// Nullable, so an omitted limit stays null instead of reading as 0.
        /// </summary>
        [DataMember(Order = 3)]
        public int? MaxWaitTimeSeconds { get; set; }
        [DataMember(Order = 4)]
        public int? MaxQueueSize { get; set; }
        [DataMember(Order = 5)]
        public string MusicOnHoldClass { get; set; }
        [DataMember(Order = 6)]
        public string EntryAnnouncementAudioPath { get; set; }
        [DataMember(Order = 7)]
        public string EntryAnnouncementText { get; set; }
        [DataMember(Order = 8)]
        public string PeriodicCallerAnnouncementFilePath {get; set;}
        [DataMember(Order = 9)]
        public string PeriodicCallerAnnouncementText {get; set;}
        /// <summary>
        /// Also nullable, so a missing frequency can be told apart from an explicit 0.
        /// </summary>
        [DataMember(Order = 10)]
        public int? PeriodicCallerAnnouncementFrequencySeconds {get; set;}
        [DataMember(Order = 11)]
        public string ConnectingCallerAnnouncementFilePath {get; set;}
        [DataMember(Order = 12)]
        public string ConnectingCallerAnnouncementText {get; set;}
        [DataMember(Order = 13)]
        public string TenantCode { get; set; } = string.Empty;
    }
}
