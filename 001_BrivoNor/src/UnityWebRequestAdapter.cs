/*
 * Connects Kiota-generated API clients to Unity's networking by implementing IRequestAdapter with
 * UnityWebRequest. Every Send method passes its own deserialize delegate to SendCoreAsync.
 * SendCoreAsync builds the native request with ConvertToNativeRequestAsync, which fills in the
 * base URL, authenticates, buffers the body and copies headers. It then awaits completion, turns
 * non-2xx responses into ApiException, and parses the body through the shared parse node factory.
 * The code switches to the main thread with Awaitable.MainThreadAsync before creating, sending or
 * disposing a UnityWebRequest.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Kiota.Abstractions;
using Microsoft.Kiota.Abstractions.Authentication;
using Microsoft.Kiota.Abstractions.Serialization;
using Microsoft.Kiota.Abstractions.Store;
using UnityEngine;
using UnityEngine.Networking;

public sealed class UnityWebRequestAdapter : IRequestAdapter
{
    private readonly IAuthenticationProvider _authenticationProvider;
    /// <summary>
    /// Not readonly because EnableBackingStore replaces it with a wrapped factory.
    /// </summary>
    private IParseNodeFactory _parseNodeFactory;
    public ISerializationWriterFactory SerializationWriterFactory { get; private set; }

    /// <summary>
    /// Written into the "baseurl" path parameter of every request during conversion.
    /// </summary>
    public string BaseUrl { get; set; } = string.Empty;
    public int TimeoutSeconds { get; set; } = 30;
    public int MaxRedirects { get; set; } = 8;

    public UnityWebRequestAdapter(
        IAuthenticationProvider authenticationProvider,
        IParseNodeFactory? parseNodeFactory = null,
        ISerializationWriterFactory? serializationWriterFactory = null)
    {
        // Only the authentication provider is required; the two factories fall back to the global
        // registry defaults.
        _authenticationProvider = authenticationProvider ?? throw new ArgumentNullException(nameof(authenticationProvider));
        _parseNodeFactory = parseNodeFactory ?? ParseNodeFactoryRegistry.DefaultInstance;
        SerializationWriterFactory = serializationWriterFactory ?? SerializationWriterFactoryRegistry.DefaultInstance;
    }

    public void EnableBackingStore(IBackingStoreFactory? backingStoreFactory = null)
    {
        // Both factories are replaced, so requests sent before this call parse and serialize
        // without a backing store.
        _parseNodeFactory = ApiClientBuilder.EnableBackingStoreForParseNodeFactory(_parseNodeFactory);
        SerializationWriterFactory = ApiClientBuilder.EnableBackingStoreForSerializationWriterFactory(SerializationWriterFactory);
        if (backingStoreFactory is not null)
        {
            // This sets a process-wide singleton, so it affects every client, not just this
            // adapter.
            BackingStoreFactorySingleton.Instance = backingStoreFactory;
        }
    }

    public Task<T> SendAsync<T>(
        RequestInformation requestInfo,
        ParsableFactory<T> factory,
        Dictionary<string, ParsableFactory<IParsable>>? errorMapping = null,
        CancellationToken cancellationToken = default) where T : IParsable
    {
        if (factory is null) throw new ArgumentNullException(nameof(factory));
        return SendCoreAsync<T>(requestInfo, node => node.GetObjectValue(factory), errorMapping, cancellationToken);
    }

    public Task<IEnumerable<T>> SendCollectionAsync<T>(
        RequestInformation requestInfo,
        ParsableFactory<T> factory,
        Dictionary<string, ParsableFactory<IParsable>>? errorMapping = null,
        CancellationToken cancellationToken = default) where T : IParsable
    {
        if (factory is null) throw new ArgumentNullException(nameof(factory));
        return SendCoreAsync<IEnumerable<T>>(
            requestInfo,
            node => node.GetCollectionOfObjectValues(factory)?.ToArray(),
            errorMapping,
            cancellationToken);
    }

    public Task<T?> SendPrimitiveAsync<T>(
        RequestInformation requestInfo,
        Dictionary<string, ParsableFactory<IParsable>>? errorMapping = null,
        CancellationToken cancellationToken = default)
    {
        return SendCoreAsync(requestInfo, ReadPrimitive<T>, errorMapping, cancellationToken);
    }

    public Task<IEnumerable<T?>?> SendPrimitiveCollectionAsync<T>(
        RequestInformation requestInfo,
        Dictionary<string, ParsableFactory<IParsable>>? errorMapping = null,
        CancellationToken cancellationToken = default)
    {
        return SendCoreAsync<IEnumerable<T?>>(
            requestInfo,
            node => node.GetCollectionOfPrimitiveValues<T>()?.ToArray(),
            errorMapping,
            cancellationToken);
    }

    public async Task SendNoContentAsync(
        RequestInformation requestInfo,
        Dictionary<string, ParsableFactory<IParsable>>? errorMapping = null,
        CancellationToken cancellationToken = default)
    {
        // With no deserializer, status and error mapping still run but the body is ignored.
        _ = await SendCoreAsync<object?>(requestInfo, null, errorMapping, cancellationToken);
    }

    public async Task<T> ConvertToNativeRequestAsync<T>(RequestInformation requestInfo, CancellationToken cancellationToken = default)
    {
        if (requestInfo is null) throw new ArgumentNullException(nameof(requestInfo));
        // The type check runs before any work, so an unsupported type never touches the main
        // thread or the request.
        if (typeof(T) != typeof(UnityWebRequest))
        {
            throw new NotSupportedException("The native request type is UnityWebRequest.");
        }

        cancellationToken.ThrowIfCancellationRequested();
        // Cancellation is checked both before and after the thread switch, because the switch can
        // wait up to a frame.
        await Awaitable.MainThreadAsync();
        cancellationToken.ThrowIfCancellationRequested();

        // Set before the URI is read further down, since the URI template expands from these path
        // parameters.
        requestInfo.PathParameters["baseurl"] = BaseUrl;
        // Authentication runs before headers are copied, so any headers it adds reach the native
        // request.
        await _authenticationProvider.AuthenticateRequestAsync(requestInfo, cancellationToken: cancellationToken);

        byte[]? body = null;
        if (requestInfo.Content is not null)
        {
            using var buffer = new MemoryStream();
            // The whole content stream is copied into memory because UploadHandlerRaw takes a byte
            // array.
            await requestInfo.Content.CopyToAsync(buffer, 81920, cancellationToken);
            body = buffer.ToArray();
        }

        // The awaits above may resume off the main thread, so the code switches back before
        // constructing the Unity request.
        await Awaitable.MainThreadAsync();
        cancellationToken.ThrowIfCancellationRequested();

        // The method enum name is upper-cased, e.g. Method.POST becomes "POST".
        var request = new UnityWebRequest(requestInfo.URI, requestInfo.HttpMethod.ToString().ToUpperInvariant());

        try
        {
            // The download buffer is always attached, so SendCoreAsync can read the response
            // bytes; an upload handler is added only when there is a body.
            request.downloadHandler = new DownloadHandlerBuffer();
            request.timeout = TimeoutSeconds;
            request.redirectLimit = MaxRedirects;

            if (body is not null)
            {
                request.uploadHandler = new UploadHandlerRaw(body);
            }

            // Values of a multi-value header are joined, e.g. Accept values "application/json" and
            // "text/plain" become "application/json, text/plain".
            foreach (var (key, values) in requestInfo.Headers)
            {
                // Content-Length is skipped, leaving the length to the upload handler.
                if (!string.Equals(key, "Content-Length", StringComparison.OrdinalIgnoreCase))
                {
                    request.SetRequestHeader(key, string.Join(", ", values));
                }
            }

            // The double cast is needed because T is generic; the check at the top guarantees it
            // succeeds.
            return (T)(object)request;
        }
        catch
        {
            // The caller owns the request only on success; on failure it is disposed here.
            request.Dispose();
            throw;
        }
    }

    private async Task<T?> SendCoreAsync<T>(
        RequestInformation requestInfo,
        Func<IParseNode, T>? deserialize,
        Dictionary<string, ParsableFactory<IParsable>>? errorMapping,
        CancellationToken cancellationToken)
    {
        var request = await ConvertToNativeRequestAsync<UnityWebRequest>(requestInfo, cancellationToken);
        // Ownership flag: when a custom response handler receives the request, disposal becomes
        // its job.
        var disposeRequest = true;
        try
        {
            await Awaitable.MainThreadAsync();
            cancellationToken.ThrowIfCancellationRequested();
            await SendWebRequestAsync(request, cancellationToken);

            // HTTP error statuses produce ProtocolError, which falls through to the status-code
            // mapping below; only transport failures become IOException.
            if (request.result is UnityWebRequest.Result.ConnectionError or UnityWebRequest.Result.DataProcessingError)
            {
                throw new IOException($"UnityWebRequest failed: {request.error}");
            }

            var responseHandler = requestInfo.GetRequestOption<ResponseHandlerOption>()?.ResponseHandler;
            if (responseHandler is not null)
            {
                disposeRequest = false;
                return await responseHandler.HandleResponseAsync<UnityWebRequest, T>(request, errorMapping);
            }

            var statusCode = (int)request.responseCode;
            var bytes = request.downloadHandler.data ?? Array.Empty<byte>();
            // Media-type parameters are dropped, e.g. "application/json; charset=utf-8" becomes
            // "application/json"; a missing header gives null.
            var contentType = request.GetResponseHeader("Content-Type")?.Split(';')[0].Trim();
            // Any status outside 200–299 throws, so the code below handles successes only.
            if (statusCode < 200 || statusCode >= 300)
            {
                await ThrowResponseErrorAsync(request, bytes, contentType, errorMapping, cancellationToken);
            }

            // An empty body, 204 or 205 returns default instead of parsing, e.g. null for
            // reference types.
            if (deserialize is null || statusCode is 204 or 205 || bytes.Length == 0)
            {
                return default;
            }

            // Stream and byte[] results skip parsing, so they need no Content-Type.
            if (typeof(T) == typeof(Stream))
            {
                return (T)(object)new MemoryStream(bytes, writable: false);
            }
            if (typeof(T) == typeof(byte[]))
            {
                return (T)(object)bytes;
            }

            // The stream is disposed when this method returns, after deserialize has run; that is
            // why collections are materialized inside their delegates.
            using var content = new MemoryStream(bytes, writable: false);
            var parseNode = await _parseNodeFactory
                .GetRootParseNodeAsync(RequireContentType(contentType!), content, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
            return deserialize(parseNode);
        }
        finally
        {
            // The finally block runs on success, exceptions and cancellation alike, but switches
            // to the main thread before disposing.
            if (disposeRequest)
            {
                await Awaitable.MainThreadAsync();
                request.Dispose();
            }
        }
    }

    private static async Task SendWebRequestAsync(UnityWebRequest request, CancellationToken cancellationToken)
    {
        // The main-thread context is captured so the cancellation callback, which can fire on any
        // thread, posts Abort back to it.
        var context = SynchronizationContext.Current
            ?? throw new InvalidOperationException("Requests must be sent on Unity's main thread.");
        // Continuations run asynchronously, so awaiting code is not executed inline inside Unity's
        // completed event.
        var completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        UnityWebRequestAsyncOperation operation = request.SendWebRequest();
        Action<AsyncOperation> onCompleted = _ => completion.TrySetResult(true);
        operation.completed += onCompleted;
        using var registration = cancellationToken.Register(() => context.Post(_ =>
        {
            // If the request already finished, cancellation leaves the result alone.
            if (completion.Task.IsCompleted) return;
            request.Abort();
            completion.TrySetCanceled(cancellationToken);
        }, null));
        try
        {
            // An operation that finished before the handler was attached might not raise
            // completed, so completion is set directly; TrySetResult ignores a second call.
            if (operation.isDone)
            {
                completion.TrySetResult(true);
            }
            await completion.Task;
            // This catches cancellation that arrives just after completion won the race.
            cancellationToken.ThrowIfCancellationRequested();
        }
        finally
        {
            // Unsubscribing prevents the operation from holding a reference to this completion
            // source.
            operation.completed -= onCompleted;
        }
    }

    private async Task ThrowResponseErrorAsync(
        UnityWebRequest request,
        byte[] bytes,
        string? contentType,
        Dictionary<string, ParsableFactory<IParsable>>? errorMapping,
        CancellationToken cancellationToken)
    {
        var statusCode = (int)request.responseCode;
        // Lookup is case-insensitive, and each header has one value as Unity returns it.
        var responseHeaders = new Dictionary<string, IEnumerable<string>>(StringComparer.OrdinalIgnoreCase);
        foreach (var (key, value) in request.GetResponseHeaders() ?? new Dictionary<string, string>())
        {
            responseHeaders[key] = new[] { value };
        }

        ParsableFactory<IParsable>? errorFactory = null;
        // Lookup order is the exact code, then "4XX" or "5XX" for 400–599, then "XXX". For
        // example, 503 with only "5XX" and "XXX" mapped uses "5XX". With no mapping, no factory is
        // used.
        if (errorMapping is not null && !errorMapping.TryGetValue(
                statusCode.ToString(CultureInfo.InvariantCulture),
                out errorFactory))
        {
            if (statusCode is >= 400 and < 600)
            {
                errorMapping.TryGetValue(statusCode < 500 ? "4XX" : "5XX", out errorFactory);
            }
            errorFactory ??= errorMapping.TryGetValue("XXX", out var fallback) ? fallback : null;
        }

        ApiException? exception = null;
        // The error body is parsed only when a factory, a body and a content type are all present.
        if (errorFactory is not null && bytes.Length > 0 && !string.IsNullOrEmpty(contentType))
        {
            using var content = new MemoryStream(bytes, writable: false);
            var parseNode = await _parseNodeFactory
                .GetRootParseNodeAsync(contentType!, content, cancellationToken);
            // A parsed object that is not an ApiException is discarded in favour of the generic
            // exception.
            exception = parseNode.GetObjectValue(errorFactory) as ApiException;
        }
        exception ??= new ApiException($"The server returned HTTP {statusCode}.");
        // The status and headers are set on mapped and generic exceptions alike.
        exception.ResponseStatusCode = statusCode;
        exception.ResponseHeaders = responseHeaders;
        throw exception;
    }

    private static string RequireContentType(string? contentType)
    {
        return string.IsNullOrEmpty(contentType)
            ? throw new InvalidOperationException("The response has no Content-Type header.")
            : contentType!;
    }

    private static T? ReadPrimitive<T>(IParseNode node)
    {
        // Nullable types are unwrapped first, so int? dispatches like int.
        var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        object? value =
            type == typeof(string) ? node.GetStringValue() :
            type == typeof(bool) ? node.GetBoolValue() :
            type == typeof(byte) ? node.GetByteValue() :
            type == typeof(sbyte) ? node.GetSbyteValue() :
            type == typeof(int) ? node.GetIntValue() :
            type == typeof(long) ? node.GetLongValue() :
            type == typeof(float) ? node.GetFloatValue() :
            type == typeof(double) ? node.GetDoubleValue() :
            type == typeof(decimal) ? node.GetDecimalValue() :
            type == typeof(Guid) ? node.GetGuidValue() :
            type == typeof(DateTimeOffset) ? node.GetDateTimeOffsetValue() :
            type == typeof(TimeSpan) ? node.GetTimeSpanValue() :
            type == typeof(Microsoft.Kiota.Abstractions.Date) ? node.GetDateValue() :
            type == typeof(Microsoft.Kiota.Abstractions.Time) ? node.GetTimeValue() :
            type == typeof(byte[]) ? node.GetByteArrayValue() :
            throw new NotSupportedException($"Unsupported primitive response type: {typeof(T)}.");
        // A null node value becomes default, e.g. 0 for int but null for int?.
        return value is null ? default : (T)value;
    }
}
