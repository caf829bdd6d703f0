/*
 * Downloads files over HTTP with BestHTTP and reports the outcome through an Action<bool, byte[]>
 * callback. GetAzureResourceFolderUrl picks the base folder: ResourceFolderUrl, or the debug
 * server address when that is unset. GetAzureResourceUrl appends a checked path to that folder.
 * The Get coroutine builds and sends a request, waits while IsHTTPRequestActive holds, then passes
 * request and response to OnHttpResponse. OnHttpResponse reports either success with the body
 * bytes or failure with null. Put only logs an error and reports failure.
 */
using BestHTTP;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using UnityEngine;

public class AzureWebServiceClient : MonoBehaviour
{
    private static readonly string AzureBlobResourceFolderUrlFormat = @"https://{0}.blob.core.windows.net/{1}/";

    private static readonly string StorageAccountName = "brimedorassetbundles";

    private static readonly string ContainerName = "trolls2";

    private static readonly string BlobType = "BlockBlob";

    private static readonly string StorageServiceVersion = "2015-04-05";

    public static bool HasActiveRequest { get; private set; }

    public enum ContentType
    {
        Binary = 0,
        JSON = 1
    }

    /// <summary>
    /// Any value not listed falls back to application/octet-stream, the same as Binary.
    /// </summary>
    static string GetContentTypeString(ContentType contentType)
    {
        switch (contentType)
        {
            case ContentType.Binary:
                {
                    return "application/octet-stream";
                }
            case ContentType.JSON:
                {
                    return "application/json";
                }
            default:
                {
                    return "application/octet-stream";
                }
        }
    }

    /// <summary>
    /// The folder the asset bundle files are served from; unset, the game server's address.
    /// </summary>
    public static string ResourceFolderUrl { get; set; }

    public static string GetAzureResourceFolderUrl()
    {
        return ResourceFolderUrl ?? DebugSettings.Instance.ServerAddress;
    }

    public static string GetAzureResourceUrl(string resourcePath)
    {
        if (string.IsNullOrEmpty(resourcePath))
        {
            Log.Error("HTTP", ErrorCode.EmptyResourcePath, "ResourcePath string is null/empty!");
            return string.Empty;
        }

        // These checks only log: apart from a null or empty path, the URL is still built, e.g.
        // "units/troll" becomes the folder URL followed by "units/troll".
        Log.ErrorIf("HTTP", resourcePath.Contains("."), ErrorCode.InvalidResourcePath, "ResourcePath string should NOT contain its file extension");
        Log.ErrorIf("HTTP", resourcePath.Contains("\\"), ErrorCode.InvalidResourcePath, "ResourcePath string contains invalid character '\\'");

        Log.ErrorIf("HTTP", resourcePath.EndsWith("/"), ErrorCode.InvalidResourcePath, "ResourcePath must be a file and NOT a folder '" + resourcePath + "'");
        Log.ErrorIf("HTTP", resourcePath.Contains("//"), ErrorCode.InvalidResourcePath, "ResourcePath contains an invalid folder: '" + resourcePath + "'");

        return GetAzureResourceFolderUrl() + resourcePath;
    }

    public void OnHttpResponse(HTTPRequest originalRequest, HTTPResponse response, Action<bool, byte[]> callback = null)
    {
        // A null response means no reply at all, either a failed connection or an aborted stream;
        // the callback gets false and null data.
        if (response == null)
        {
            Debug.Log("HTTP: HTTP '" + (originalRequest != null ? originalRequest.MethodType.ToString() : "request") + "' failed, either could not connect to server or stream was aborted in-progress");
            if (originalRequest != null && originalRequest.Exception != null)
            {
                Debug.Log(originalRequest.Exception);
            }
            if (callback != null)
                callback(false, null);
            return;
        }

        // Any non-success status, 404 included, is reported as failure with null data; only a
        // success passes response.Data on.
        if (!response.IsSuccess || response.StatusCode == 404)
        {
            if (originalRequest.Exception != null)
            {
                Debug.Log(originalRequest.Exception);
            }
            if (callback != null)
                callback(false, null);
        }
        else if (callback != null)
            callback(true, response.Data);
    }

    public bool IsHTTPRequestActive(HTTPRequest request)
    {
        // Initial, Queued and Processing count as in flight; any other state ends the wait in Get.
        return (request.State == HTTPRequestStates.Processing) || (request.State == HTTPRequestStates.Initial) || (request.State == HTTPRequestStates.Queued);
    }

    public IEnumerator Get(string blobName, AzureWebServiceClient.ContentType contentType, Action<bool, byte[]> callback = null)
    {
        // The blob name is appended as is, without the path checks GetAzureResourceUrl makes.
        string url = (GetAzureResourceFolderUrl() + blobName);

        var request = new HTTPRequest(new Uri(url));
        // Allows up to 10 seconds to connect and 20 for the whole request, with keep-alive and
        // caching off and retries allowed.
        request.Timeout = TimeSpan.FromSeconds(20);
        request.ConnectTimeout = TimeSpan.FromSeconds(10);
        request.IsKeepAlive = false;
        request.DisableCache = true;
        request.DisableRetry = false;
        request.Send();

        // In play mode the coroutine yields one frame per check. Otherwise the loop spins on the
        // calling thread until the request leaves the active states, so the caller blocks for as
        // long as the request takes.
        if (Application.isPlaying)
        {
            while (IsHTTPRequestActive(request))
            {
                yield return null;
            }
        }
        else
        {
            while (IsHTTPRequestActive(request)) { };
        }

        OnHttpResponse(request, request.Response, callback);
    }

    public IEnumerator Put(string blobName, AzureWebServiceClient.ContentType contentType, byte[] utf8EncodedContent, Action<bool, byte[]> callback = null)
    {
        // Always fails: nothing is sent, and the callback receives false and null through
        // OnHttpResponse's null-response path.
        Log.Error("AssetBundle", ErrorCode.EditorOnly, "Called PUT request from OUTSIDE of the editor!??");
        OnHttpResponse(null, null, callback);
        yield break;
    }

    /// <summary>
    /// Joins the inputs with the invariant culture into one string with fixed runs of newlines. The
    /// order is: method, three newlines, content length, two newlines, content type, seven
    /// newlines, then headers and resource with no separator between them, so any separator there
    /// must already be part of the headers string.
    /// </summary>
    private static string CreateCanonicalizedString(string requestMethod, string contentLength, string contentTypeStr, string canonicalizedHeaders, string canonicalizedResource)
    {
        const string formatMethod = "{0}" + "\n\n\n" + "{1}" + "\n\n" + "{2}" + "\n\n\n\n\n\n\n" +
            "{3}" + "{4}";

        string canonicalizedString = string.Format(
            CultureInfo.InvariantCulture,
            formatMethod,
            requestMethod,
            contentLength,
            contentTypeStr,
            canonicalizedHeaders,
            canonicalizedResource);

        return canonicalizedString;
    }
}
