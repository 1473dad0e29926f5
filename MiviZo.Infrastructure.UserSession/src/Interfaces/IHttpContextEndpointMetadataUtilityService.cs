/*
 * Declares two queries about the current endpoint: whether it is a session override endpoint, and
 * its session path.
 */
namespace MiviZo.Infrastructure.UserSession.Interfaces;

public interface IHttpContextEndpointMetadataUtilityService
{
    bool GetIsSessionOverrideEndpoint();
    string GetSessionEndpointPath();
}
