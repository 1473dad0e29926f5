/*
 * Validates a security context either against the database or against the current session. The
 * session check takes a flag for session-override endpoints.
 */
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Models;

namespace MiviZo.Infrastructure.UserSession.Interfaces
{
    public interface ISecurityValidationService
    {
        Task<SecurityValidationResultDto> ValidateWithDatabase(ISecurityContext securityContext);
        Task<SecurityValidationResultDto> ValidateWithCurrentSession(ISecurityContext securityContext, bool isSessionOverrideEndpoint);
    }
}
