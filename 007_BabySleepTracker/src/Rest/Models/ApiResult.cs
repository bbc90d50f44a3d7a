/*
 * Holds the outcome of one call. A non-generic base carries the status, headers, exception and
 * error, and a generic subclass adds the typed body.
 */
using System;
using System.Net;
using System.Net.Http.Headers;

namespace BabySleepTracker.Models.Rest;

public class ApiResult
{
    public bool IsSuccess { get; set; }
    public HttpStatusCode StatusCode { get; set; }
    public Exception Exception { get; set; }
    public HttpResponseHeaders Headers { get; set; }
    public ErrorResponse Error { get; set; }
}

public sealed class ApiResult<T> : ApiResult
{
    public T Content { get; set; }
}
