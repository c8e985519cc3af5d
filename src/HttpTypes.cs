/// <summary>
/// HTTP method of HttpRequest's requests.
/// </summary>
public enum RequestType
{
    Get,
    Post,
}

/// <summary>
/// Result of an HTTP request: the reply text, or null on an error.
/// </summary>
public delegate void HttpCallback(string text);
