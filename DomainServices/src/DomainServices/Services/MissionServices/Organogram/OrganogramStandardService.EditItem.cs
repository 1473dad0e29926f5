/*
 * Updates an existing organogram area from an add/edit contract inside one transaction, then
 * notifies other parties of the change. The contract is first limited to licensed features. When
 * it has no id, it is matched to a stored area by mission and external id. After validation, the
 * area is loaded with its resources, share configurations and mission tree. Inside the transaction
 * the method may share the mission to a new department, saves the entity, updates dispatch and
 * leader data, records history and publishes a sync event. Refresh and gRPC notifications are sent
 * only after commit.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Notifications.Grpc;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using Licensing;
using DomainModel.Common.Entities.Abstractions;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Dto.Messages.RequestHandling;

namespace DomainServices.Services.MissionServices.Organogram;

internal partial class OrganogramStandardService : BaseOrganogramService<OrganogramArea>, IOrganogramStandardService
{
    /// <summary>
    /// A null LeadingResourceId clears the leader only when isFontendLogic is true. A non-null
    /// dateModified overrides the entity timestamp before the final save.
    /// </summary>
    private async Task<OperationResultContract> EditItemAsync(AddEditOrganogramItemContract addEditOrganogramItemContract, DateTime? dateModified, bool isFontendLogic)
    {
        if (addEditOrganogramItemContract == null)
            throw new ArgumentNullException(nameof(addEditOrganogramItemContract));

        // The contract is cast conditionally, so contracts that are not standard item contracts
        // skip the license limits.
        License license = await licenseManager.GetLicense();
        
        // Apply license limitations
        (addEditOrganogramItemContract as AddEditOrganogramStandardItemContract)?.ApplyLicenseLimitations(license.Features);

        // Without an id the area can only be found through ExternalId. If no area matches, Id
        // becomes Guid.Empty and the case is left to Validate.
        if (addEditOrganogramItemContract.Id == null || addEditOrganogramItemContract.Id == Guid.Empty)
        {
            if (string.IsNullOrEmpty(addEditOrganogramItemContract.ExternalId))
                return new AddOperationResultContract(Guid.Empty, false, "Organogramm Bereich konnte nicht gefunden werden.");

            // When the organogram is a standard organogram, then the area has already been added when the mission is created. In this case (the sync over the mqtt is also based on it), when an update event (add a new center) is received, the area is searched for based on the missionId and the externalId. In addition, the apps always have the same local ID. The following query ensures that the server is looking for an ID that the client can understand.
            addEditOrganogramItemContract.Id = (await organogramAreasRepository.GetFirstOrDefaultAsync(o => o.MissionId == addEditOrganogramItemContract.MissionId && o.ExternalId == addEditOrganogramItemContract.ExternalId))?.Id ?? Guid.Empty;
        }

        // A non-null result is a validation failure and is returned before any transaction starts.
        AddOrganogramResultContract? result = await Validate(addEditOrganogramItemContract);
        if (result != null)
            return result;

        // Writes from here to CommitAsync run in this scope. The scope is disposed when the method
        // exits, including when an exception is thrown.
        await using var transactionScope = dataContextProvider.CreateTransactionScope();

        await ClearDepartmentUsage(addEditOrganogramItemContract.DepartmentStationId, addEditOrganogramItemContract.MissionId);

        // These includes load the mission, its child missions and their areas, which the later
        // steps read from the entity.
        OrganogramArea entity = await organogramAreasRepository.GetSingleByIdAsync((Guid)addEditOrganogramItemContract.Id, nameof(OrganogramArea.MissionResources), nameof(OrganogramArea.MissionShareConfigurations), nameof(OrganogramArea.Mission), $"{nameof(OrganogramArea.Mission)}.{nameof(Mission.MissionAsOrganogramArea)}", $"{nameof(OrganogramArea.Mission)}.{nameof(Mission.ChildMissions)}", $"{nameof(OrganogramArea.Mission)}.{nameof(Mission.ChildMissions)}.{nameof(Mission.MissionAsOrganogramArea)}");

        // A department share is considered only outside an initial sync, and only when a
        // department is given that differs from the stored one, the area has a mission, and no
        // share configuration names a department. Example: stored department A, contract B, no
        // department shares, so B is checked.
        if (!addEditOrganogramItemContract.IsInitialSync && addEditOrganogramItemContract.DepartmentStationId != null && entity.MissionShareConfigurations.All(x => x.DepartmentStationId == null) && entity.MissionId != null && entity.DepartmentStationId != addEditOrganogramItemContract.DepartmentStationId) {
            var statuses = await missionShareService.GetDepartmentShareStatuses(new GetShareStatusesContract { MissionId = (Guid)entity.MissionId, DepartmentStationIds = new [] { (Guid)addEditOrganogramItemContract.DepartmentStationId } });
            Guid? mainMissionDepartmentId = await missionsRepository.GetMany(x => x.Id == entity.MissionId.Value).Select(x => x.MainDepartmentStationId).FirstOrDefaultAsync();
            // The mission's main department is never shared to. A new share keeps the department's
            // current status, or NotShared when no status is returned.
            if (mainMissionDepartmentId != addEditOrganogramItemContract.DepartmentStationId) {
                await missionShareService.ShareToDepartment(new MissionShareToDepartmentContract
                {
                    MissionId = (Guid)entity.MissionId,
                    DepartmentStationId = (Guid)addEditOrganogramItemContract.DepartmentStationId,
                    OrganogramAreaId = entity.Id,
                    ShareStatus = statuses.FirstOrDefault()?.Status ?? MissionShareStatusEnum.NotShared
                });
            }
        }

        if (entity.Type == OrganogramAreaTypeEnum.Dispatch || entity.Type == OrganogramAreaTypeEnum.Dispatch)
        {
            // For dispatch areas the stored type is copied into the contract, so the update below
            // cannot change it.
            addEditOrganogramItemContract.Type = (int)entity.Type;
        }

        string? missionExternalId = missionsRepository.GetMissionExternalId(entity.MissionId);
        // The notification is built from the entity before the contract's values are applied to
        // it.
        OrganogramAreaDataChangeNotification notification = new OrganogramAreaDataChangeNotification(entity, missionExternalId);

        // This is checked before the update, because afterwards the entity already holds the new
        // values.
        bool locationOrSymbolChanged = IsOrganogramLocationOrSymbolChanged(entity, addEditOrganogramItemContract);

        entity = addEditOrganogramItemContract.ToUpdatedEntity(entity, false);
        await organogramAreasRepository.UpdateAsync(entity);

        entity = addEditOrganogramItemContract.ToUpdatedEntity(entity, false);

        if (entity.Type == OrganogramAreaTypeEnum.Dispatch)
        {
            await UpdateChildMissionDispatchAreaOnEdit(addEditOrganogramItemContract);
        }

        MissionResource? leadingMissionResource = entity.MissionResources.Where(r => r.IsOrganogramAreaLeadingResource).FirstOrDefault();
        // The leader is rewritten when no leader exists, or when the contract names a different
        // one. A concrete id always triggers this; a null id does so only for frontend calls.
        // Example: leader R1, contract null, not frontend, so there is no change.
        if (leadingMissionResource == null || (leadingMissionResource.Id != addEditOrganogramItemContract.LeadingResourceId && (addEditOrganogramItemContract.LeadingResourceId.HasValue || isFontendLogic)))
        {
            await UpdateOrganogramAreaLeader((Guid)addEditOrganogramItemContract.Id, addEditOrganogramItemContract.LeadingResourceId);
        }

        await organogramHistoryService.AddHistory(entity);

        if (locationOrSymbolChanged)
        {
            await NotifyAboutOrganogramPositionUpdate(entity, addEditOrganogramItemContract);
        }

        // The timestamp is set after history and the position notification, so only the final save
        // and the published event carry it.
        if (dateModified != null)
        {
            entity.DateModified = dateModified.Value;
        }

        await organogramAreasRepository.UpdateAsync(entity);

        // The contract must be a standard item contract for this cast. A missing mission id is
        // published as Guid.Empty.
        await organogramSynchronizationSubservice.PublishEditOrganogramAreaEvent((AddEditOrganogramStandardItemContract)addEditOrganogramItemContract, entity.Id, entity.MissionId ?? Guid.Empty, entity.DateModified, entity.SiteId);

        // Everything after this call runs outside the transaction.
        await transactionScope.CommitAsync();

        if (entity.MissionId != null)
        {
            availableMessageReceiversAndSendersRequestContainer.TryAdd((Guid)entity.MissionId, new AvailableMessageReceiversAndSendersRequestDto((Guid)entity.MissionId, entity.SiteId));
        }

        await CreateRefreshNotification(addEditOrganogramItemContract.MissionId);

        // When a main mission id is returned, that mission is refreshed as well as the edited one.
        Guid? missionIdOfMainMission = await CheckExistingMissionArea(addEditOrganogramItemContract.MissionId);
        if (missionIdOfMainMission.HasValue)
        {
            await CreateRefreshNotification(missionIdOfMainMission.Value);
        }

        // Sends the notification built before the update, together with the updated entity.
        await SendNotificationGrpc(notification, entity);

        return new OperationResultContract();
    }
}
