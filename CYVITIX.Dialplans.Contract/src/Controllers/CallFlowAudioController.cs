/*
 * Exposes create, read, list, update and delete HTTP actions for call flow audio entries and
 * forwards each one to an ICallFlowAudioService found through service discovery. Every action asks
 * discovery for the service on each request and returns a ServiceNotAvaliableResponse when none is
 * found. Otherwise it builds the service request, builds a call context from the shared
 * IRequestData and the cancellation token, and checks response.Error before returning the payload.
 * Create and update accept multipart form data, and an uploaded file is buffered whole into a byte
 * array, with its name, so it can travel inside the service request. For every action except
 * create, a missing tenant code falls back to the tenant in IRequestData.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using CYVITIX.Dialplans.Contract.Models;
using CYVITIX.Dialplans.Contract.Models.CallFlowAudio;
using CYVITIX.Dialplans.Contract.Services;
using CYVITIX.Service.Base.Controllers;
using CYVITIX.Service.Base.Models;
using CYVITIX.Service.Base.Models.Responses;
using CYVITIX.Service.Base.Services.Context;
using CYVITIX.Service.Base.Services.Discovery;
using CallFlowAudioResponse = CYVITIX.Dialplans.Contract.Models.CallFlowAudio.CallFlowAudioResponse;

namespace CYVITIX.Dialplans.Contract.Controllers;

/// <summary>
/// Controller for managing call flow audio files and text-to-speech.
/// </summary>
[Authorize]
[ApiController]
public class CallFlowAudioController : ApiController
{
    /// <summary>
    /// Each action resolves the service from discovery when it runs, instead of holding one
    /// instance, so every request gets whatever instance discovery returns at that moment, or null
    /// when none is reachable.
    /// </summary>
    private readonly IDiscoverableService<ICallFlowAudioService> _callFlowAudioServiceDiscovery;
    /// <summary>
    /// This request-scoped data supplies the default tenant code and is the input each action
    /// passes to ConfigureCallContext.
    /// </summary>
    private readonly IRequestData _requestData;
    /// <summary>
    /// Kept here so the actions can log upload details; the same logger is also passed to the base
    /// constructor.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="CallFlowAudioController"/> class.
    /// </summary>
    /// <param name="callFlowAudioServiceDiscovery">The service discovery instance for the call flow audio service.</param>
    /// <param name="logger">The logger.</param>
    /// <param name="requestData">The request data.</param>
    public CallFlowAudioController(IDiscoverableService<ICallFlowAudioService> callFlowAudioServiceDiscovery, ILogger<CallFlowAudioController> logger, IRequestData requestData) : base(logger)
    {
        _callFlowAudioServiceDiscovery = callFlowAudioServiceDiscovery;
        _requestData = requestData;
        _logger = logger;
    }

    /// <summary>
    /// Creates a new call flow audio file with optional file upload and text-to-speech.
    /// </summary>
    /// <param name="request">The create call flow audio request containing audio data.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>An <see cref="IActionResult"/> containing the call flow audio creation details.</returns>
    [HttpPost]
    [Consumes("multipart/form-data")]
    [ProducesResponseType(typeof(GenericResponse<CallFlowAudioResponse>), StatusCodes.Status201Created)]
    [ProducesResponseType(typeof(GenericResponse<CallFlowAudioResponse>), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(GenericResponse<CallFlowAudioResponse>), StatusCodes.Status500InternalServerError)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
    public async Task<IActionResult> CreateCallFlowAudioAsync([FromForm] CreateCallFlowAudioRequest request, CancellationToken cancellationToken = default)
    {
        // Logs whether a file was bound before discovery runs, so a missing upload still shows in
        // the logs when the service turns out to be unavailable.
        _logger.LogInformation("AudioFile is null: {IsNull}, FileName: {FileName}, Length: {Length}", 
            request.AudioFile == null, request.AudioFile?.FileName, request.AudioFile?.Length);
        
        // The request's token is passed to discovery, and a null result is answered with the 503
        // response declared above, before any file is read.
        var callFlowAudioService = await _callFlowAudioServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (callFlowAudioService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse("ICallFlowAudioService"), nameof(CreateCallFlowAudioAsync));
        }

        // Convert IFormFile to byte array for protobuf serialization
        byte[] fileData = null;
        // Both values stay null when no file is uploaded, so the service request then carries no
        // file data, as with an entry that only has text-to-speech.
        string fileName = null;
        
        if (request.AudioFile != null)
        {
            try
            {
                // The upload is copied into a MemoryStream and then into an array, so the whole
                // file sits in memory; a 5 MB upload briefly needs about 10 MB, because ToArray
                // makes a second copy.
                using (var stream = request.AudioFile.OpenReadStream())
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        // The copy observes the cancellation token, and a cancellation here throws
                        // an exception that the catch below turns into a FileReadError response.
                        await stream.CopyToAsync(memoryStream, cancellationToken).ConfigureAwait(false);
                        fileData = memoryStream.ToArray();
                        // The client-supplied file name is forwarded unchanged.
                        fileName = request.AudioFile.FileName;
                        
                        // Log for debugging
                        _logger.LogInformation("File read successfully - FileName: {FileName}, FileData Length: {Length}", 
                            fileName, fileData?.Length ?? 0);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading, cancellation included, ends the action here and the
                // service is never called; the exception message is added to the error details.
                _logger.LogError(ex, "Error reading AudioFile: {Message}", ex.Message);
                return FormatResponse(new ApiError
                {
                    Title = "File Read Error",
                    ErrorCode = "FileReadError",
                    Details = "Failed to read audio file: " + ex.Message
                });
            }
        }

        // Log before creating contract object
        _logger.LogInformation("Creating CallFlowAudioData - FileData is null: {IsNull}, FileName: {FileName}, FileData Length: {Length}", 
            fileData == null, fileName, fileData?.Length ?? 0);

        // The tenant code comes only from the form in this action, with no fallback to
        // IRequestData, unlike the other actions.
        var grpcRequest = new CallFlowAudioData
        {
            Name = request.Name,
            AudioType = request.AudioType,
            PriorityOrder = request.PriorityOrder,
            TextToSpeech = request.TextToSpeech,
            Description = request.Description,
            TenantCode = request.TenantCode,
            FileData = fileData,
            FileName = fileName
        };

        // A fresh call context is built for each service call from the request data and this
        // action's token.
        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        var response = await callFlowAudioService.CreateCallFlowAudioAsync(grpcRequest, callContext).ConfigureAwait(false);

        // Failures come back in response.Error, not as exceptions, and a non-null error is
        // formatted in place of the payload.
        if (response.Error != null)
        {
            return FormatResponse(response.Error);
        }

        // A successful create returns 201 with the service response as it is, rather than going
        // through FormatResponse the way the other actions do.
        return StatusCode(StatusCodes.Status201Created, response);
    }

    /// <summary>
    /// Gets a call flow audio file by id.
    /// </summary>
    /// <param name="id">The id of the call flow audio file.</param>
    /// <param name="tenantCode">The tenant code.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>An <see cref="IActionResult"/> containing the call flow audio file details.</returns>
    [HttpGet("{id}")]
    [ProducesResponseType(typeof(GenericResponse<GetCallFlowAudioResponse>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(GenericResponse<GetCallFlowAudioResponse>), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
    public async Task<IActionResult> GetCallFlowAudioByIdAsync([FromRoute] string id, [FromQuery] string tenantCode, CancellationToken cancellationToken = default)
    {
        // Same discovery check as create, so a missing service returns before any request object
        // is built.
        var callFlowAudioService = await _callFlowAudioServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (callFlowAudioService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse("ICallFlowAudioService"), nameof(GetCallFlowAudioByIdAsync));
        }

        // A tenantCode in the query wins, so ?tenantCode=A sends A, and when the parameter is left
        // out the tenant from IRequestData is sent.
        var request = new GetCallFlowAudioRequest
        {
            Id = id,
            TenantCode = tenantCode ?? _requestData.TenantCode
        };

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        // The id from the route is forwarded unchecked, so the service alone decides whether the
        // entry exists.
        var response = await callFlowAudioService.GetCallFlowAudioByIdAsync(request, callContext).ConfigureAwait(false);

        if (response.Error != null)
        {
            return FormatResponse(response.Error);
        }

        return FormatResponse(response, nameof(GetCallFlowAudioByIdAsync));
    }

    /// <summary>
    /// Gets all call flow audio files by tenant and optionally filtered by audio type.
    /// </summary>
    /// <param name="tenantCode">The tenant code.</param>
    /// <param name="audioType">Optional audio type filter.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>An <see cref="IActionResult"/> containing the call flow audio files.</returns>
    [HttpGet]
    [ProducesResponseType(typeof(GenericResponse<GetAllCallFlowAudioResponse>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
    public async Task<IActionResult> GetAllCallFlowAudiosAsync([FromQuery] string tenantCode, [FromQuery] string audioType, CancellationToken cancellationToken = default)
    {
        // Resolves the service first; with no service there is nothing to list, and the 503
        // response is returned.
        var callFlowAudioService = await _callFlowAudioServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (callFlowAudioService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse("ICallFlowAudioService"), nameof(GetAllCallFlowAudiosAsync));
        }

        // A final string.Empty fallback means the list request never carries a null tenant code
        // even when both the query and IRequestData lack one.
        var request = new GetAllCallFlowAudioRequest
        {
            TenantCode = tenantCode ?? _requestData.TenantCode ?? string.Empty,
            AudioType = audioType
        };

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        var response = await callFlowAudioService.GetAllCallFlowAudiosAsync(request, callContext).ConfigureAwait(false);

        if (response.Error != null)
        {
            return FormatResponse(response.Error);
        }

        return FormatResponse(response, nameof(GetAllCallFlowAudiosAsync));
    }

    /// <summary>
    /// Updates a call flow audio file.
    /// </summary>
    /// <param name="id">The id of the call flow audio file.</param>
    /// <param name="request">The update call flow audio request.</param>
    /// <param name="tenantCode">The tenant code.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>An <see cref="IActionResult"/> containing the updated call flow audio details.</returns>
    [HttpPut("{id}")]
    [Consumes("multipart/form-data")]
    [ProducesResponseType(typeof(GenericResponse<UpdateCallFlowAudioResponse>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(GenericResponse<UpdateCallFlowAudioResponse>), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(GenericResponse<UpdateCallFlowAudioResponse>), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
    public async Task<IActionResult> UpdateCallFlowAudioAsync([FromRoute] string id, [FromForm] UpdateCallFlowAudioWebRequest request, [FromQuery] string tenantCode, CancellationToken cancellationToken = default)
    {
        // Discovery runs before the form file is read, so no upload is buffered when the service
        // is unavailable.
        var callFlowAudioService = await _callFlowAudioServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (callFlowAudioService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse("ICallFlowAudioService"), nameof(UpdateCallFlowAudioAsync));
        }

        // Convert IFormFile to byte array for protobuf serialization
        byte[] fileData = null;
        string fileName = null;
        
        // The same buffering as create, and any read failure likewise returns FileReadError before
        // the service is called.
        if (request.AudioFile != null)
        {
            try
            {
                using (var stream = request.AudioFile.OpenReadStream())
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        await stream.CopyToAsync(memoryStream, cancellationToken).ConfigureAwait(false);
                        fileData = memoryStream.ToArray();
                        fileName = request.AudioFile.FileName;
                        
                        // Log for debugging
                        _logger.LogInformation("Update - File read successfully - FileName: {FileName}, FileData Length: {Length}", 
                            fileName, fileData?.Length ?? 0);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error reading AudioFile in Update: {Message}", ex.Message);
                return FormatResponse(new ApiError
                {
                    Title = "File Read Error",
                    ErrorCode = "FileReadError",
                    Details = "Failed to read audio file: " + ex.Message
                });
            }
        }

        // Without a new upload, FileData and FileName stay null, so an update that only changes
        // text fields sends no file bytes.
        var grpcRequest = new UpdateCallFlowAudioRequest
        {
            Id = id,
            TenantCode = tenantCode ?? _requestData.TenantCode,
            Name = request.Name,
            PriorityOrder = request.PriorityOrder,
            TextToSpeech = request.TextToSpeech,
            Description = request.Description,
            FileData = fileData,
            FileName = fileName
        };

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        // Only called once the file, if any, has been read fully, so the service never receives
        // partial bytes.
        var response = await callFlowAudioService.UpdateCallFlowAudioAsync(grpcRequest, callContext).ConfigureAwait(false);

        if (response.Error != null)
        {
            return FormatResponse(response.Error);
        }

        return FormatResponse(response, nameof(UpdateCallFlowAudioAsync));
    }

    /// <summary>
    /// Deletes a call flow audio file.
    /// </summary>
    /// <param name="id">The id of the call flow audio file.</param>
    /// <param name="tenantCode">The tenant code.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>An <see cref="IActionResult"/> containing the deleted call flow audio details.</returns>
    [HttpDelete("{id}")]
    [ProducesResponseType(typeof(GenericResponse<DeleteCallFlowAudioResponse>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(GenericResponse<DeleteCallFlowAudioResponse>), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(ServiceNotAvaliableResponse), StatusCodes.Status503ServiceUnavailable)]
    public async Task<IActionResult> DeleteCallFlowAudioAsync([FromRoute] string id, [FromQuery] string tenantCode, CancellationToken cancellationToken = default)
    {
        // Same pattern as the other actions: check the service, build the request, call it, then
        // check Error.
        var callFlowAudioService = await _callFlowAudioServiceDiscovery.GetServiceAsync(cancellationToken).ConfigureAwait(false);
        if (callFlowAudioService == null)
        {
            return FormatResponse(new ServiceNotAvaliableResponse("ICallFlowAudioService"), nameof(DeleteCallFlowAudioAsync));
        }

        // The id comes from the route and the tenant is chosen as in the get action: the query
        // value first, then IRequestData.
        var request = new DeleteCallFlowAudioRequest
        {
            Id = id,
            TenantCode = tenantCode ?? _requestData.TenantCode
        };

        var callContext = ConfigureCallContext(_requestData, cancellationToken);
        var response = await callFlowAudioService.DeleteCallFlowAudioAsync(request, callContext).ConfigureAwait(false);

        if (response.Error != null)
        {
            return FormatResponse(response.Error);
        }

        return FormatResponse(response, nameof(DeleteCallFlowAudioAsync));
    }
}
