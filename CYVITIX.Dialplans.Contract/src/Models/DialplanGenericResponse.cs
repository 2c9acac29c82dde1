/*
 * Wraps one value of type T, or an error, as a serializable response with an optional total count,
 * pagination and error flag. The data constructor clears IsError and the error constructor sets
 * it. Error is kept out of System.Text.Json output.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

// ReSharper disable once CheckNamespace
namespace CYVITIX.Dialplans.Contract.Models;

[DataContract]
public class DialplanGenericResponse<T> : GrpcDataResponse<T>
{
    public DialplanGenericResponse(T data)
    {
        Data = data;
        IsError = false;
    }

    public DialplanGenericResponse(GrpcError error)
    {
        Error = error;
        IsError = true;
    }

    /// <summary>
    /// Leaves Data, Error and IsError unset, so IsError reads null rather than false.
    /// </summary>
    protected DialplanGenericResponse()
    {
    }

    [DataMember(Order = 1)]
    [JsonIgnore]
    public override GrpcError Error { get; set; }

    [DataMember(Order = 2)]
    public override T Data { get; set; }

    [DataMember(Order = 3)]
    public int? TotalItems { get; set; }

    [DataMember(Order = 4)]
    public Pagination Pagination { get; set; }

    [DataMember(Order = 5)]
    public bool? IsError { get; set; }
}
