/*
 * Returns one stored call queue with every setting that CallQueueData carries, plus the stored Id
 * and CreatedDate. Each setting is nullable, so an absent value comes back as null rather than a
 * default.
 */
using System;
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;


namespace CYVITIX.Dialplans.Contract.Models.CallQueue
{
    [DataContract]
    public class CallQueueResponse : GrpcResponse
    {
        /// <summary>
        /// Unlike every other Error member in these contracts, this one has no JsonIgnore, so
        /// System.Text.Json writes it into JSON output as well.
        /// </summary>
        [DataMember(Order = 1)]
        public override GrpcError Error { get; set; }

        /// <summary>
        /// Id and TenantCode start as empty strings, so a response built without a record still
        /// serializes them as empty rather than null.
        /// </summary>
        [DataMember(Order = 2)]
        public string Id { get; set; } = string.Empty; 

        [DataMember(Order = 3)]
        public string TenantCode { get; set; } = string.Empty; 

        [DataMember(Order = 4)]
        public string? Name { get; set; }

        [DataMember(Order = 5)]
        public string? RingStrategy { get; set; }

        [DataMember(Order = 6)]
        public int? MaxWaitTimeSeconds { get; set; }

        [DataMember(Order = 7)]
        public int? MaxQueueSize { get; set; }

        [DataMember(Order = 8)]
        public string? MusicOnHoldClass { get; set; }

        [DataMember(Order = 9)]
        public string? EntryAnnouncementAudioPath { get; set; }

        [DataMember(Order = 10)]
        public string? EntryAnnouncementText { get; set; }
        
        [DataMember(Order = 11)]
        public string? PeriodicCallerAnnouncementFilePath {get; set;}
        [DataMember(Order = 12)]
        public string? PeriodicCallerAnnouncementText {get; set;}
        [DataMember(Order = 13)]
        public int? PeriodicCallerAnnouncementFrequencySeconds {get; set;}
        [DataMember(Order = 14)]
        public string? ConnectingCallerAnnouncementFilePath {get; set;}
        [DataMember(Order = 15)]
        public string? ConnectingCallerAnnouncementText {get; set;}
        [DataMember(Order = 16)]
        public DateTime? CreatedDate { get; set; }
    }
}
