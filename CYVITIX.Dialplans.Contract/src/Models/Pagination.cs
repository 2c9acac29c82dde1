/*
 * Optional count, offset and limit for list responses, each left null when not set.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models;

[DataContract]
public class Pagination
{
    [DataMember(Order = 1)] public int? Count { get; set; }

    [DataMember(Order = 2)] public int? Offset { get; set; }

    [DataMember(Order = 3)] public int? Limit { get; set; }
}
