/*
 * Wraps an array of T, or an error, as a serializable list response that also carries an optional
 * total, pagination and an error flag. Unlike the single-item wrappers, every constructor leaves
 * Data holding an array.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

// ReSharper disable once CheckNamespace
namespace CYVITIX.Dialplans.Contract.Models;

[DataContract]
public class DialplanGenericListResponse<T> : GrpcListResponse<T>
{
    public DialplanGenericListResponse(T[] data)
    {
        Data = data;
        IsError = false;
    }

    public DialplanGenericListResponse(GrpcError error)
    {
        Error = error;
        // The error path sets Data to an empty array rather than null, so readers can enumerate
        // Data without checking IsError first.
        Data = [];
        IsError = true;
    }

    /// <summary>
    /// IsError stays null on this path, not false.
    /// </summary>
    protected DialplanGenericListResponse()
    {
        Data = [];
    }

    [DataMember(Order = 1)]
    [JsonIgnore]
    public override GrpcError Error { get; set; }

    [DataMember(Order = 2)]
    public override T[] Data { get; set; }

    [DataMember(Order = 3)]
    public int? TotalItems { get; set; }

    [DataMember(Order = 4)]
    public Pagination Pagination { get; set; }

    [DataMember(Order = 5)]
    public bool? IsError { get; set; }
}
