/*
 * Holds a bad-request payload with type, title, trace id and per-key error lists; Status is set to
 * 400 by the constructor and has no setter.
 */
using System.Collections.Generic;

namespace Common.Exceptions;

public class CX5BadRequestObjectResult
{
    public string Type { get; set; }

    public string Title { get; set; }

    public int Status { get; }

    public string TraceId { get; set; }

    public IDictionary<string, string[]> Errors { get; set; }

    public CX5BadRequestObjectResult(string title)
    {
        Title = title;
        Status = 400;
    }
}
