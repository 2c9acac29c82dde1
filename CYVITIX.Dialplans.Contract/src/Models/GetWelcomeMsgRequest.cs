/*
 * Request carrying a single name as data member 1, empty by default.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Dialplans.Contract.Models;

[DataContract]
public class GetWelcomeMsgRequest
{
    [DataMember(Order = 1)] public string Name { get; set; } = string.Empty;
}
