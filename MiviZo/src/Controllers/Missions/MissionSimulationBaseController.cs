/*
 * Provides a write-permission check for controllers that modify simulation templates.
 * ValidateInMissionWritePermission calls CheckAccess and turns a denial into a
 * ForbiddenOperationException that carries the denial message. CheckAccess combines the
 * simulation's basic data, the current user session and the user's simulation module permissions.
 * Full write access always passes. Own-data write access passes for non-templates, and for
 * templates only when the current user created them.
 */
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Simulation.SimulationTemplate;
using DomainServices.Security.Sessions;
using Microsoft.AspNetCore.Mvc;
using Common.Exceptions;

namespace MiviZo.Controllers.Missions
{
    public abstract class MissionSimulationBaseController : Controller
    {
        protected readonly ISimulationTemplateService missionSimulationTemplateService;
        protected readonly IUserPermissionService userPermissionService;
        protected readonly IUserSessionManager userSessionManager;

        public MissionSimulationBaseController(
            ISimulationTemplateService missionSimulationTemplateService,
            IUserPermissionService userPermissionService,
            IUserSessionManager userSessionManager)
        {
            this.missionSimulationTemplateService = missionSimulationTemplateService;
            this.userPermissionService = userPermissionService;
            this.userSessionManager = userSessionManager;
        }

        /// <summary>
        /// Derived controllers call this before a write. It returns normally when access is
        /// allowed, so callers only need to await it.
        /// </summary>
        protected async Task ValidateInMissionWritePermission(Guid simulationTemplateId)
        {
            var result = await CheckAccess(simulationTemplateId);

            // Item1 is the allow flag and Item2 the message, which is empty when access is
            // allowed.
            if (!result.Item1)
            {
                throw new ForbiddenOperationException(result.Item2);
            }
        }

        /// <summary>
        /// The simulation and the session are loaded first, even when CanWrite alone decides the
        /// result.
        /// </summary>
        private async Task<(bool, string)> CheckAccess(Guid simulationTemplateId)
        {
            var simulation = await missionSimulationTemplateService.GetSimulationBasicContract(simulationTemplateId);
            var currentUserSession = await userSessionManager.GetCurrentUserSession();
            var permissions = userPermissionService.GetSimulationModulePermissionsBaseContract(currentUserSession, true);

            if (permissions.CanWrite)
            {
                return (true, string.Empty);
            }
            else if (permissions.CanWriteOnlyOwnData)
            {
                // Example: a user with only CanWriteOnlyOwnData edits a template created by
                // someone else. The creator id differs from the session UserId, so the call
                // returns false with the own-simulation message and the caller throws.
                if (simulation.IsTemplate)
                {
                    if (simulation.CreatorUserId != currentUserSession.UserId)
                    {
                        return (false, "You can modify data only for own simulation.");
                    }
                    else
                    {
                        return (true, string.Empty);
                    }
                }
                else
                {
                    // Non-template simulations are writable under own-data rights without checking
                    // the creator.
                    return (true, string.Empty);
                }
            }
            else
            {
                // Reached when the user has neither CanWrite nor CanWriteOnlyOwnData.
                return (false, "You can't modify simulation data.");
            }
        }
    }
}
