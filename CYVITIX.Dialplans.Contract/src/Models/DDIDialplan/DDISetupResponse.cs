using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models.DDIDialplan
{
    /// <summary>
    /// Response from DDI Setup orchestration containing all created entity IDs.
    /// </summary>
    [DataContract]
    public class DDISetupResponse
    {
        /// <summary>
        /// True when some entities were created and others failed; Errors lists the failures.
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsPartialSuccess { get; set; }

        [DataMember(Order = 2)]
        public List<string> Errors { get; set; }

        /// <summary>
        /// Keys name the kind of entity created, values hold the new ids.
        /// </summary>
        [DataMember(Order = 3)]
        public Dictionary<string, string> CreatedEntityIds { get; set; }
    }
}
