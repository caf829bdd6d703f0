/*
 * Static HTTP helpers that wrap Unity's WWW in coroutines for JSON posts, binary posts and gets
 * against a base URL, and that convert to and from JSON with Json.NET. Each request takes the next
 * id from a shared counter, raises ServerRequestEvent before sending and ServerResponseEvent
 * afterwards, and reports to the callback as an error string plus a result, where a null error
 * means success. The shared static state covers the header dictionaries, the serializer settings
 * and a lazy initialization flag that every request checks first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UnityEngine;

using TrollsModel.Rules;

public class RestTools
{
    /// <summary>
    /// Sent only by Post; PostByteArray uses _binaryHeaders and Get sends no custom headers, so the
    /// rule-version header added in Init goes out only with JSON posts.
    /// </summary>
    private static readonly Dictionary<string, string> _headers;
    private static readonly Dictionary<string, string> _binaryHeaders;
    private static readonly UTF8Encoding _encoding;
    /// <summary>
    /// Ignores unknown members when reading, leaves out nulls and default values when writing, and
    /// writes enums as names.
    /// </summary>
    private static readonly JsonSerializerSettings _serializerSettings;
    private static int _requestIdCounter;

    /// <summary>
    /// Called with the request id and path just before the request is created.
    /// </summary>
    public static Action<int, string> ServerRequestEvent;
    /// <summary>
    /// Called after the callback, with the request id and whether a parsed response arrived.
    /// </summary>
    public static Action<int, bool> ServerResponseEvent;

    static RestTools()
    {
        _headers = new Dictionary<string, string>();
        _binaryHeaders = new Dictionary<string, string>();
        _encoding = new UTF8Encoding();
        _serializerSettings = new JsonSerializerSettings();

        _headers.Add("Content-Type", "application/json");
        _binaryHeaders.Add("Content-Type", "application/octet-stream");

        _serializerSettings.MissingMemberHandling = MissingMemberHandling.Ignore;
        _serializerSettings.NullValueHandling = NullValueHandling.Ignore;
        _serializerSettings.DefaultValueHandling = DefaultValueHandling.Ignore;
        _serializerSettings.Converters.Add(new StringEnumConverter());
    }

    public static JsonSerializerSettings DefaultJsonSerializationSettings
    {
        get { return _serializerSettings; }
    }

    public static int CreateRequestId()
    {
        // Post-increment, so ids start at 0; past int.MaxValue they wrap to negative numbers in
        // the default unchecked context.
        return _requestIdCounter++;
    }

    /// <summary>
    /// The game server's address from the developer settings.
    /// </summary>
    public static string BaseUrl
    {
        get { return DebugSettings.Instance.ServerAddress; }
    }

    private static bool initialized = false;

    private static void Init()
    {
        int ruleVersion = Rules.Settings.RuleVersion;
        // Until the rule version is positive, initialized stays false and every request retries
        // Init; once it is positive, the header is added exactly once.
        if (ruleVersion <= 0)
        {
            return;
        }

        _headers.Add("X-Brimedor-RV", ruleVersion.ToString());

        initialized = true;
    }

    public static IEnumerator Post<TResponseType>(string path, object obj, Action<string, TResponseType> callback = null)
    {
        // Uses the developer-configured BaseUrl, while the private overload takes an explicit
        // base.
        return Post<TResponseType>(BaseUrl, path, obj, callback);
    }

    private static IEnumerator Post<TResponseType>(string baseUrl, string path, object obj, Action<string, TResponseType> callback = null)
    {
        if (!initialized)
            Init();

        int requestId = CreateRequestId();
        // Raised before the request exists, so listeners also see requests that later fail.
        if (ServerRequestEvent != null)
        {
            ServerRequestEvent(requestId, path);
        }

        // No separator is inserted, so the base and path must supply the slash between them.
        string url = baseUrl + path;
        var json = ToJson(obj);

        // A null obj sends an empty body, and a serialization failure also yields empty JSON and
        // therefore an empty body.
        var www = new WWW(url, (obj != null) ? _encoding.GetBytes(json) : new byte[0], _headers);

        yield return www;

        // There are three outcomes: a transport error, an empty body reported as "No data in
        // response", or a parsed body; the first two pass default(TResponseType).
        if (!string.IsNullOrEmpty(www.error))
        {
            if (callback != null)
            {
                callback(www.error, default(TResponseType));
            }

            if (ServerResponseEvent != null)
            {
                ServerResponseEvent(requestId, false);
            }
        }
        else if (string.IsNullOrEmpty(www.text))
        {
            if (callback != null)
            {
                callback("No data in response", default(TResponseType));
            }

            if (ServerResponseEvent != null)
            {
                ServerResponseEvent(requestId, false);
            }
        }
        else
        {
            // A body that fails to parse counts as failure, with a default response and the parse
            // error.
            TResponseType responseObj;
            string parseError = ParseResponse(www.text, out responseObj);

            if (callback != null)
            {
                callback(parseError, responseObj);
            }

            if (ServerResponseEvent != null)
            {
                // Success here means the body parsed, and the callback runs before this event.
                ServerResponseEvent(requestId, parseError == null);
            }
        }
    }

    public static IEnumerator PostByteArray<TResponseType>(string path, byte[] byteArray, Action<string, TResponseType> callback = null)
    {
        return PostByteArray<TResponseType>(BaseUrl, path, byteArray, callback);
    }

    private static IEnumerator PostByteArray<TResponseType>(string baseUrl, string path, byte[] byteArray, Action<string, TResponseType> callback = null)
    {
        if (!initialized)
            Init();

        int requestId = CreateRequestId();
        if (ServerRequestEvent != null)
        {
            ServerRequestEvent(requestId, path);
        }

        string url = baseUrl + path;

        // The bytes are sent as they are with an octet-stream content type, and the response is
        // still parsed as JSON.
        var www = new WWW(url, byteArray, _binaryHeaders);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            if (callback != null)
            {
                callback(www.error, default(TResponseType));
            }

            if (ServerResponseEvent != null)
            {
                ServerResponseEvent(requestId, false);
            }
        }
        else if (string.IsNullOrEmpty(www.text))
        {
            if (callback != null)
            {
                callback("No data in response", default(TResponseType));
            }

            if (ServerResponseEvent != null)
            {
                ServerResponseEvent(requestId, false);
            }
        }
        else
        {
            TResponseType responseObj;
            string parseError = ParseResponse(www.text, out responseObj);

            if (callback != null)
            {
                callback(parseError, responseObj);
            }

            if (ServerResponseEvent != null)
            {
                ServerResponseEvent(requestId, parseError == null);
            }
        }
    }

    private static string FormatResponseText(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }

        // Truncates to the first 4096 characters plus "...", so a 5000-character text keeps 4096
        // of them.
        return text.Length < 4096 ? text : text.Substring(0, 4096) + "...";
    }

    public static string ToJson(object obj)
    {
        if (obj == null)
        {
            return string.Empty;
        }

        try
        {
            // Does not pass DefaultJsonSerializationSettings, so nulls, defaults and enums follow
            // Json.NET's global defaults instead.
            return JsonConvert.SerializeObject(obj);
        }
        catch (Exception e)
        {
            Log.Error("Net", ErrorCode.Serialization, e + ": " + obj, null);
            return string.Empty;
        }
    }

    public static string ToPrettyJson(object obj, JsonSerializerSettings settings, int maxIndentationLevel = 3)
    {
        if (obj == null)
        {
            return string.Empty;
        }

        try
        {
            var serializer = JsonSerializer.Create(settings);
            var stringBuilder = new StringBuilder(128);
            var stringWriter = new StringWriter(stringBuilder, CultureInfo.InvariantCulture);
            using (var jsonWriter = new JsonTextWriter(stringWriter))
            {
                jsonWriter.Formatting = Formatting.Indented;
                // Indentation is the number of indent characters per nesting level, not a depth
                // limit, so the default of 3 indents each level by three characters.
                jsonWriter.Indentation = maxIndentationLevel;
                serializer.Serialize(jsonWriter, obj);
            }

            // Read after the using block, so the writer has flushed everything into the builder,
            // which still holds the text after the writers close.
            return stringWriter.ToString();
        }
        catch (Exception e)
        {
            Log.Error("Net", ErrorCode.Serialization, e + ": " + obj, null);
            return string.Empty;
        }
    }

    public static string ToPrettyJson(object obj, int maxIndentationLevel = 3)
    {
        // Uses the shared serializer settings, so the output leaves out nulls and defaults and
        // writes enums as names.
        return ToPrettyJson(obj, DefaultJsonSerializationSettings, maxIndentationLevel);
    }

    public static IEnumerator Get<TResponseType>(string path, Action<string, TResponseType> callback = null)
    {
        return Get<TResponseType>(BaseUrl, path, callback);
    }

    public static IEnumerator Get<TResponseType>(string baseUrl, string path, Action<string, TResponseType> callback = null)
    {
        if (!initialized)
            Init();

        int requestId = CreateRequestId();
        if (ServerRequestEvent != null)
        {
            ServerRequestEvent(requestId, path);
        }

        string url = baseUrl + path;

        // A plain GET with no body and no custom headers.
        var www = new WWW(url);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            if (callback != null)
            {
                callback(www.error, default(TResponseType));
            }

            if (ServerResponseEvent != null)
            {
                ServerResponseEvent(requestId, false);
            }
        }
        else if (string.IsNullOrEmpty(www.text))
        {
            if (callback != null)
            {
                callback("No data in response", default(TResponseType));
            }

            if (ServerResponseEvent != null)
            {
                ServerResponseEvent(requestId, false);
            }
        }
        else
        {
            TResponseType obj;
            string parseError = ParseResponse(www.text, out obj);

            if (callback != null)
            {
                callback(parseError, obj);
            }

            if (ServerResponseEvent != null)
            {
                ServerResponseEvent(requestId, parseError == null);
            }
        }
    }

    /// <summary>
    /// Use the result when the call returns successfully
    /// </summary>
    public static TResponseType JsonToObject<TResponseType>(string json, JsonSerializerSettings settings = null)
    {
        try
        {
            if (settings == null)
            {
                settings = DefaultJsonSerializationSettings;
            }

            // A failed parse and a JSON null both return default(TResponseType), so callers cannot
            // tell them apart by the result.
            return JsonConvert.DeserializeObject<TResponseType>(json, settings);
        }
        catch (Exception e)
        {
            Log.Error("Net", ErrorCode.Serialization, e + ": " + json, null);
            return default(TResponseType);
        }
    }

    /// <summary>
    /// Returns null on success, or the exception message on failure with result set to default;
    /// Post, PostByteArray and Get use this to fill their callbacks.
    /// </summary>
    private static string ParseResponse<TResponseType>(string json, out TResponseType result)
    {
        try
        {
            result = JsonConvert.DeserializeObject<TResponseType>(json, DefaultJsonSerializationSettings);
            return null;
        }
        catch (Exception e)
        {
            Log.Error("Net", ErrorCode.Serialization, e + ": " + json, null);
            result = default(TResponseType);
            return e.Message;
        }
    }
}
