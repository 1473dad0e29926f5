/*
 * Reports two facts about the current HTTP request through the injected accessor: whether the
 * matched endpoint carries ForceSessionOverrideAttribute, and the request path. When there is no
 * current HttpContext or no matched endpoint, both methods return a neutral value (false or null)
 * instead of throwing.
 */
using System.Diagnostics.CodeAnalysis;
using Common.Attributes.UserSessions;
using MiviZo.Infrastructure.UserSession.Interfaces;
using Microsoft.AspNetCore.Http;

namespace MiviZo.Infrastructure.UserSession.Services;

[ExcludeFromCodeCoverage]
internal class HttpContextEndpointMetadataUtilityService : IHttpContextEndpointMetadataUtilityService
{
    private readonly IHttpContextAccessor httpContextAccessor;

    public HttpContextEndpointMetadataUtilityService(IHttpContextAccessor httpContextAccessor)
    {
        this.httpContextAccessor = httpContextAccessor;
    }

    /// <inheritdoc/>
    public bool GetIsSessionOverrideEndpoint()
    {
        var metadata = httpContextAccessor.HttpContext?.GetEndpoint()?.Metadata;
        var forceSessionOverrideAttribute = metadata?.GetMetadata<ForceSessionOverrideAttribute>();
        // Only the attribute's presence matters; none of its properties are read.
        return forceSessionOverrideAttribute != null;
    }

    /// <inheritdoc/>
    public string? GetSessionEndpointPath()
    {
        var request = httpContextAccessor.HttpContext?.Request;
        return request?.Path.ToString();
    }
}
