/*
 * Wraps either one result of type T or an error as a serializable response, and each public
 * constructor sets IsError to match what it was given. The members have explicit DataMember
 * orders, and the error is left out of System.Text.Json output. The type sits in the global
 * namespace.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;

// ReSharper disable once CheckNamespace
[DataContract]
public class GenericResponse<T> : GrpcDataResponse<T>
{
    public GenericResponse(T data)
    {
        Data = data;
        IsError = false;
    }

    public GenericResponse(GrpcError error)
    {
        Error = error;
        IsError = true;
    }

    /// <summary>
    /// Leaves Data, Error and IsError all unset, so IsError reads null here rather than false.
    /// </summary>
    protected GenericResponse()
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
    public bool? IsError { get; set; }
}
