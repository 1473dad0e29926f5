/*
 * Writes a forbidden (403) JSON response onto an HTTP context, carrying the message of an optional
 * exception.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Text;
using Microsoft.AspNetCore.Http;
using Common.Security;

namespace Common;

/// <summary>
/// Provides generic methods around authorization and forbidden responses.
/// </summary>
public static class AuthorizationHelper
{
    public static void ReturnForbiddenResult(HttpContext httpContext, Exception ex = null)
    {
        httpContext.Response.ContentType = "application/json";

        // The expression ex?.Message yields null when no exception is passed, so the body still
        // serializes.
        string json = JsonHelper.ToJson(new ForbiddenResponseBody { ErrorMessage = ex?.Message });

        httpContext.Response.StatusCode = 403;
        httpContext.Response.Body = new MemoryStream(Encoding.UTF8.GetBytes(json));
    }
}
