/*
 * Answers resource-permission questions for the current user session, per resource service type
 * and management right. Each method first asks the inherited synchronization check whether
 * checking should be skipped. If not, it reads the session from the session manager and tests
 * rights through HasResourceActiveRight. The list method builds a flag set for every value of the
 * resource service enum. The check methods either return a bool or throw
 * ForbiddenOperationException when no matching right is found.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Exceptions;
using static Common.Roles.RoleRights;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Services.CommonServices;
using Common.Roles;

namespace DomainServices.Services.Resources
{
    public class ResourcePermissionService : BasePermissionsSubservice, IResourcePermissionService
    {
        private readonly IRepository<Mission> missionRepository;
        private readonly IUserSessionManager userSessionManager;

        public ResourcePermissionService(IUserSessionManager userSessionManager,
                                         IRepository<Mission> missionRepository,
                                         ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) : base(synchronizationHandlerScopeProvider)
        {
            this.userSessionManager = userSessionManager;
            this.missionRepository = missionRepository;
        }

        public async Task<List<ResourceServiceTypePermissionsContract>> GetResourceServiceTypePermissions(GetResourceListSearchContract getResourceListSearchContract)
        {
            UserSessionContract userSesssion = await userSessionManager.GetCurrentUserSession();
            var missionId = userSesssion.CurrentMissionId;

            // A details view may name a mission explicitly, but that mission is used only when the
            // session has no current mission, so the session's mission wins whenever both are set.
            if (getResourceListSearchContract?.IsDetailsView == true && missionId == null)
            {
                missionId = getResourceListSearchContract.MissionId;
            }

            var mission = await missionRepository.GetSingleByIdAsync(missionId.Value);
            // Write access is withdrawn once the mission's end date is in the past, compared in
            // UTC; the other flags ignore the end date. For example, a mission that ended
            // yesterday yields CanWrite false even for a user holding the Write right.
            bool missionHasBeenFinished = mission.EndDate < System.DateTime.UtcNow;
            // Every member of the service enum gets one entry, so the returned list is as long as
            // the enum has members.
            var resourceServices = System.Enum.GetValues(typeof(global::Common.Enums.EntityEnums.ResourceServicesEnum))
                                              .Cast<global::Common.Enums.EntityEnums.ResourceServicesEnum>();

            return resourceServices.Select(resourceService => new ResourceServiceTypePermissionsContract
            {
                ResourceService = resourceService,
                CanWrite = userSesssion.HasResourceActiveRight(EResourceManagementRights.Write, resourceService) && !missionHasBeenFinished,
                CanRead = userSesssion.HasResourceActiveRight(EResourceManagementRights.Read, resourceService),
                CanDelete = userSesssion.HasResourceActiveRight(EResourceManagementRights.Delete, resourceService),
                CanPrint = userSesssion.HasResourceActiveRight(EResourceManagementRights.Print, resourceService),
                CanViewStream = userSesssion.HasResourceActiveRight(EResourceManagementRights.ViewStream, resourceService),
                CanViewTelemetry = userSesssion.HasResourceActiveRight(EResourceManagementRights.ViewTelemetry, resourceService),
            }).ToList();
        }

        public async Task CheckPermissions(global::Common.Enums.EntityEnums.ResourceServicesEnum resourceServicesEnum,
                                                               params EResourceManagementRights[] resourceManagementRights)
        {
            // Wrapping the single service in an array reuses the collection overload, which
            // performs the same skip test again before checking.
            if (!await ShouldSkipPermissionCheckingForSynchronization())
            {
                await CheckPermissions(new[] { resourceServicesEnum }, resourceManagementRights);
            }
        }

        public async Task<bool> CheckPermission(global::Common.Enums.EntityEnums.ResourceServicesEnum resourceServiceType,
                                                EResourceManagementRights resourceManagementRights)
        {
            // During synchronization this returns false, while the CheckPermissions overloads
            // simply return without throwing.
            if (await ShouldSkipPermissionCheckingForSynchronization())
            {
                return false;
            }

            UserSessionContract userSessionContract = await userSessionManager.GetCurrentUserSession();
            // A missing session also yields false.
            return userSessionContract?.HasResourceActiveRight(resourceManagementRights, resourceServiceType)
                                                   ?? false;
        }

        public async Task CheckPermissions(IEnumerable<global::Common.Enums.EntityEnums.ResourceServicesEnum> resourceServiceTypes,
                                           params EResourceManagementRights[] resourceManagementRights)
        {
            if (await ShouldSkipPermissionCheckingForSynchronization())
            {
                return;
            }

            UserSessionContract userSessionContract = await userSessionManager.GetCurrentUserSession();

            // A null session skips the loops and reaches the throw.
            if (userSessionContract != null)
            {
                // Materialized once, so the sequence is not re-enumerated for every right.
                var serviceTypesToCheck = resourceServiceTypes.ToArray();

                // The check passes as soon as any one of the given rights is active for any one of
                // the given services. For example, rights {Write, Delete} with services {A, B}
                // succeed if only Delete on B is held. Empty rights or services reach the throw.
                foreach (var resourceManagementRight in resourceManagementRights)
                {
                    foreach (var service in serviceTypesToCheck)
                    {
                        if (userSessionContract.HasResourceActiveRight(resourceManagementRight, service))
                        {
                            return;
                        }
                    }
                }
            }

            throw new ForbiddenOperationException();
        }
    }
}
