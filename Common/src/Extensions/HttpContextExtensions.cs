/*
 * Classifies a request identity as Windows or non-Windows and reads a synchronization client
 * header. IsCx5Authenticated and IsWindowsIdentityAuthenticated both require IsAuthenticated and
 * differ only in whether the identity is a WindowsIdentity, so at most one of them is true.
 * GetWindowsIdentityName builds on the second.
 */
using System.Security.Principal;
using Microsoft.AspNetCore.Http;

namespace Common.Extensions;

public static class HttpContextExtensions
{
    public static bool IsWindowsIdentity(this IIdentity identity)
    {
        return identity is WindowsIdentity;
    }

    /// <summary>
    /// Jestli je uživatel autentizován tokenem.
    /// </summary>
    public static bool IsCx5Authenticated(this IIdentity identity)
    {
        return identity.IsAuthenticated && !identity.IsWindowsIdentity();
    }

    public static bool IsWindowsIdentityAuthenticated(this IIdentity identity)
    {
        return identity.IsAuthenticated && identity.IsWindowsIdentity();
    }

    public static string GetSynchronizationClientNameFromContext(this HttpContext httpContext)
    {
        // A missing header gives an empty string; several header values come back joined with
        // commas by StringValues.ToString.
        if (httpContext.Request.Headers.TryGetValue("X-Synchronization-Client", out var value))
        {
            return value.ToString();
        }
        return string.Empty;
    }

    public static string GetWindowsIdentityName(this IIdentity identity)
    {
        return identity.IsWindowsIdentityAuthenticated() ? identity.Name : null;
    }
}
