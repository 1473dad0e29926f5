/*
 * Adds and soft-deletes organogram areas, coordinating database writes with synchronization
 * events, search indexing, cache refresh requests and mission notifications. AddItemAsync
 * validates the area type and its dependencies first. Inside one database transaction it then
 * inserts the area with its markers, tasks and file links, checks the parent's row version and
 * publishes a creation event for Group areas before committing. Indexing, share-status building,
 * cache refresh and notifications run only after the commit. DeleteAsync refuses areas that have
 * live children or blocking resources, then soft-deletes the area by one of two paths and
 * afterwards publishes a delete event and queues refreshes and notifications.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Notifications.Grpc;
using Licensing;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DomainServices.Services.MissionServices.Organogram
{
    internal partial class OrganogramStandardService : BaseOrganogramService<OrganogramArea>, IOrganogramStandardService
    {
        /// <summary>
        /// Creates one organogram area and returns its new id, any marker and task results,
        /// structure change data and the computed share statuses. When dateCreated is null the
        /// creation time is the current UTC time. Throws ValidationErrorException when the parent
        /// row is missing or stale.
        /// </summary>
        public async Task<AddOrganogramResultContract> AddItemAsync(AddEditOrganogramItemContract addEditOrganogramItemContract, DateTime? dateCreated)
        {
            var addOrganogramResultContract = new AddOrganogramResultContract();

            Console.WriteLine($"AddItemAsync start. ItemName: {addEditOrganogramItemContract.Name}, ParentId: {addEditOrganogramItemContract.ParentAreaId}, MissionId: {addEditOrganogramItemContract.MissionId}");

            // The resolved type is used twice later: it decides whether IsShared is forced off and
            // whether a Group creation event is published.
            var areaType = await GetOrganogramAreaTypeAsync(addEditOrganogramItemContract.OrganogramAreaType);

            // The dependency check runs before the transaction is opened, so a failure here leaves
            // nothing written.
            await CheckOrganogramAreaDependenciesAsync(addEditOrganogramItemContract.ParentAreaId,
                addEditOrganogramItemContract.MissionId, areaType);

            Console.WriteLine($"AddItemAsync - After GetOrganogramAreaTypeAsync & CheckOrganogramAreaDependenciesAsync. ItemName: {addEditOrganogramItemContract.Name}, ParentId: {addEditOrganogramItemContract.ParentAreaId}, MissionId: {addEditOrganogramItemContract.MissionId}");

            var license = await LicenseService.GetLicense();

            // Every write up to Commit belongs to this transaction on the repository's DbContext.
            // If an exception escapes before Commit, disposing the transaction without committing
            // rolls those writes back in EF Core.
            using (var transaction = await organogramAreasRepository.ApplicationDbContext.Database.BeginTransactionAsync())
            {

                if (addEditOrganogramItemContract.ParentAreaId.HasValue)
                {
                    Console.WriteLine($"AddItemAsync - hasValue for parentAreaId. ItemName: {addEditOrganogramItemContract.Name}, ParentId: {addEditOrganogramItemContract.ParentAreaId}, MissionId: {addEditOrganogramItemContract.MissionId}");
                    // Runs only when a parent is given, inside the transaction and before the new
                    // area is mapped.
                    CompensateReceiversRolesAndPositions(
                        addEditOrganogramItemContract.ParentAreaId,
                        addEditOrganogramItemContract.AreaLeaderPositionsStructure,
                        addEditOrganogramItemContract.AreaLeaderRolesStructure);

                    Console.WriteLine($"AddItemAsync - After CompensateReceiversRolesAndPositions. ItemName: {addEditOrganogramItemContract.Name}, ParentId: {addEditOrganogramItemContract.ParentAreaId}, MissionId: {addEditOrganogramItemContract.MissionId}");
                }

                // standard avdelning ska inte kunna ha delbar till andra
                if (areaType != OrganogramAreaTypeEnum.Group
                   && addEditOrganogramItemContract.MissionId != null)
                {
                    Console.WriteLine($"AddItemAsync - standard avdelning ska inte kunna ha delbar till andra. ItemName: {addEditOrganogramItemContract.Name}, ParentId: {addEditOrganogramItemContract.ParentAreaId}, MissionId: {addEditOrganogramItemContract.MissionId}");
                    // A non-Group area that belongs to a mission is always stored unshared.
                    // Because both share-status blocks further down require IsShared == true, only
                    // Group areas can add shared targets there.
                    addEditOrganogramItemContract.IsShared = false;
                }

                var newOrganogramArea = addEditOrganogramItemContract.MapAsOrganogramArea();
                // CreatedBy is the fixed database user name, not the session user; the dateCreated
                // argument lets a caller supply the creation time.
                newOrganogramArea.CreatedBy = SitedEntity.DefaultDatabaseUserName;
                newOrganogramArea.CreateDate = dateCreated ?? DateTime.UtcNow;

                if(addEditOrganogramItemContract.MissionId != null)
                {
                    Console.WriteLine($"AddItemAsync - pre SiteId. ItemName: {addEditOrganogramItemContract.Name}, ParentId: {addEditOrganogramItemContract.ParentAreaId}, MissionId: {addEditOrganogramItemContract.MissionId}");
                    // The mission is loaded only to copy its SiteId onto the new area. Areas
                    // without a mission keep whatever SiteId the mapping produced.
                    var mission = await repositoryProvider.GetRepository<Mission>().GetSingleByIdAsync(addEditOrganogramItemContract.MissionId.Value);

                    newOrganogramArea.SiteId = mission.SiteId;

                    Console.WriteLine($"AddItemAsync - post SiteId. ItemName: {addEditOrganogramItemContract.Name}, ParentId: {addEditOrganogramItemContract.ParentAreaId}, MissionId: {addEditOrganogramItemContract.MissionId}");
                }
               
                Console.WriteLine($"AddItemAsync - pre new Id. ItemName: {addEditOrganogramItemContract.Name}, ParentId: {addEditOrganogramItemContract.ParentAreaId}, MissionId: {addEditOrganogramItemContract.MissionId}");

                // From here on, the id of the returned entity is the one used for child rows and
                // for the result.
                var newAndCreatedOrganogramArea = await organogramAreasRepository.AddAsync(newOrganogramArea);

                Console.WriteLine($"AddItemAsync - new newOrganogramArea added. ItemName: {addEditOrganogramItemContract.Name}, ParentId: {addEditOrganogramItemContract.ParentAreaId}, MissionId: {addEditOrganogramItemContract.MissionId}, NewId: {newOrganogramArea.Id}, NewAndCreatedId: {newAndCreatedOrganogramArea.Id}");

                addOrganogramResultContract.NewAreaId = newAndCreatedOrganogramArea.Id;
                newOrganogramArea.MarkUpdated();

                // Markers and tasks are written only for non-empty lists; with null or empty input
                // the matching result property stays unset.
                if(addEditOrganogramItemContract.Markers != null && addEditOrganogramItemContract.Markers.Any())
                {
                    var addMarkerResult = await organogramAreaMarkerSubservice.AddMany(addEditOrganogramItemContract.Markers, newAndCreatedOrganogramArea.Id);
                    addOrganogramResultContract.AddMarkersResult = addMarkerResult;
                }
                
                if(addEditOrganogramItemContract.Tasks != null && addEditOrganogramItemContract.Tasks.Any())
                {
                    var addTasksResult = await organogramAreaTasksSubservice.AddMany(addEditOrganogramItemContract.Tasks, newAndCreatedOrganogramArea.Id);
                    addOrganogramResultContract.AddTasksResult = addTasksResult;
                }
      
                //Nu funkar det att lägga till underfack även om man bygger upp strukturen och sen lägger till endast första del som sedan uppdateras i serverdelen
                if (addEditOrganogramItemContract.ParentAreaId != null)
                {
                    // The parent's row-version check runs only when the caller sent the parent's
                    // last known version. It queries through the transaction's own connection,
                    // after the new area has been added, so a failed check throws and the whole
                    // insert is rolled back.
                    if (addEditOrganogramItemContract.LastUpdatedParentForeignKey.HasValue &&
                        transaction.GetDbTransaction().Connection != null)
                    {
                        Console.WriteLine($"AddItemAsync - Parent med uppdatering. ParentId: {addEditOrganogramItemContract.ParentAreaId}");

                        var statusOfParent = await CheckDatabaseRowVersionStatus<OrganogramArea>(
                            transaction.GetDbTransaction().Connection, (Guid)addEditOrganogramItemContract.ParentAreaId,
                            addEditOrganogramItemContract.LastUpdatedParentForeignKey);

                        // Valid lets the insert continue. A status not listed in this switch also
                        // falls through without throwing.
                        switch (statusOfParent)
                        {
                            case CheckEntityStatus.Valid:
                                break;
                            case CheckEntityStatus.NotFound:
                                throw new ValidationErrorException(new ValidationError()
                                {
                                    MemberName = "OrganogramArea",
                                    ClientMessage = new TranslatedClientMessage("OrganogramValidation_OrganogramAreaNotFound")
                                });

                            case CheckEntityStatus.OutDated:
                                throw new ValidationErrorException(new ValidationError()
                                {
                                    MemberName = "OrganogramArea",
                                    ClientMessage = new TranslatedClientMessage("OrganogramValidation_OrganogramAreaOutDated")
                                });

                        }
                    }
                    else if (!(transaction.GetDbTransaction().Connection != null))
                    {
                        throw new Exception(
                            "OrganogramAreasService - AddItemAsync : Some unecpected error happened when trying to find out if the last added item have all ready been updated. Return of the transaction - db connection is null, or the transaction itself is null. ");
                    }
                }

                // File links come from two sources, the parent-area file list and plain
                // FileVersionIds. Both are concatenated as given, so an id present in both
                // produces two link rows for the new area.
                var fileVersionRelation = new List<OrganogramAreaFileVersions>();

                if (addEditOrganogramItemContract.AddFilesWithParentArea != null )
                {
                    fileVersionRelation.AddRange(addEditOrganogramItemContract.AddFilesWithParentArea.FileInformations
                                                     .Select(f => new OrganogramAreaFileVersions
                                                                  {
                                                                      OrganogramAreaId = newAndCreatedOrganogramArea.Id,
                                                                      FileVersionId = f.FileVersionId,
                                                                      CreatedBy = SitedEntity.DefaultDatabaseUserName
                                                                  }));
                }

                if (addEditOrganogramItemContract.FileVersionIds != null && addEditOrganogramItemContract.FileVersionIds.Any())
                {
                    fileVersionRelation.AddRange(addEditOrganogramItemContract.FileVersionIds
                                                     .Select(id => new OrganogramAreaFileVersions
                                                                   {
                                                                       OrganogramAreaId = newAndCreatedOrganogramArea.Id,
                                                                       FileVersionId = id,
                                                                       CreatedBy = SitedEntity.DefaultDatabaseUserName
                                                                   }));
                }

                // An empty list is turned into null so the range insert below is skipped entirely.
                if (!fileVersionRelation.Any())
                    fileVersionRelation = null;

                if (fileVersionRelation != null)
                {
                    await repositoryProvider.GetRepository<OrganogramAreaFileVersions>().AddRangeAsync(fileVersionRelation);
                }

                if (areaType == OrganogramAreaTypeEnum.Group)
                {
                    Console.WriteLine($"AddItemAsync - avdelningen är av type staffunit, skapa syncentry. ParentId: {addEditOrganogramItemContract.ParentAreaId}");
                    // Only Group areas publish a creation event. It is published inside the
                    // transaction, before Commit.
                    await organogramSynchronizationSubservice.PublishCreateOrganogramAreaEvent(newAndCreatedOrganogramArea);
                }

                // Everything after this line runs outside the transaction, so a failure in
                // indexing, caching or notifications does not undo the new area.
                transaction.Commit();
            }

            // Indexing uses the id that has just been committed.
            await organogramAreaIndexerSubservice.OrganogramAreaChangedAsync(addOrganogramResultContract.NewAreaId);

            var userSession = await userSessionManager.GetCurrentUserSession();
            // The structure change data is built from the session's current role. The area type
            // comes from the contract, not from the resolved areaType.
            var structureChangeMessageData = await structureChangeSubservice.GetStructureChangeMessageData(addOrganogramResultContract.NewAreaId, addEditOrganogramItemContract.ParentAreaId, addEditOrganogramItemContract.OrganogramAreaType, userSession.CurrentRoleId);
            
            addOrganogramResultContract.Success = true;
            addOrganogramResultContract.StructureChangeMessageData = structureChangeMessageData;

            var shareStatuses = new List<MissionDepartmentsShareStatusContract>();

            // The request container is resolved from the service provider on each call.
            var availableMessageReceiversAndSendersRequestContainer = serviceProvider.GetRequiredService<IAvailableMessageReceiversAndSendersRequestContainer>();

            var oldParentMissionId = await GetMissionIdForParent(addEditOrganogramItemContract.ParentAreaId);

            // Queues a receivers and senders refresh for the parent, keyed by the parent id.
            // TryAdd returns false when that key is already queued; this is only logged and does
            // not stop the method.
            if (addEditOrganogramItemContract.ParentAreaId.HasValue && !availableMessageReceiversAndSendersRequestContainer.TryAdd((Guid)addEditOrganogramItemContract.ParentAreaId, new AvailableMessageReceiversAndSendersRequestDto((Guid)addEditOrganogramItemContract.ParentAreaId, userSession.SelectedSiteId)))
            {
                Console.WriteLine($"OrganogramStandardService.AddItemAsync - Error! Could not add message receivers and senders cache for legacy record with Id {addEditOrganogramItemContract.ParentAreaId}");
            }
            if (addEditOrganogramItemContract.MissionId != null && addEditOrganogramItemContract.IsShared == true)
            {
                Console.WriteLine("Add share status: " + string.Join(", ", addEditOrganogramItemContract.ShareToOrganogramAreas));
                // Builds one FullyShared status per target area, all for the item's own mission.
                // Example: mission M with targets [A, B] gives (M, A) and (M, B).
                var shareStatusesFromSameMission = addEditOrganogramItemContract.ShareToOrganogramAreas.Select(
                    a => new MissionDepartmentsShareStatusContract()
                    {
                        MissionId = (Guid)addEditOrganogramItemContract.MissionId,
                        OrganogramAreaId = a,
                        Status = MissionShareStatusEnum.FullyShared
                    });

                shareStatuses.AddRange(shareStatusesFromSameMission);
            }
            else
            {
                Console.WriteLine("why this?");
            }

            if (addEditOrganogramItemContract.IsShared == true && addEditOrganogramItemContract.MissionId != null)
            {

                // For a shared mission item with a parent, each structure mission returned for the
                // mission adds a FullyShared status that pairs that structure with the parent
                // area.
                var structureforMission = organogramSynchronizationSubservice.GetStructuresForMission((Guid)addEditOrganogramItemContract.MissionId);

                // 'Standard' stab/avdelnngar delar ej orgstuktur med andra, MEN om en organisation är en del av "standard" strukturen måste förändringar i organogrammet slås ut. 
                if (structureforMission.Any() && addEditOrganogramItemContract.ParentAreaId != null)
                {
                    shareStatuses.AddRange(structureforMission.Select(s => new MissionDepartmentsShareStatusContract()
                    {
                        MissionId = (Guid)s,
                        OrganogramAreaId = (Guid)addEditOrganogramItemContract.ParentAreaId,
                        Status = MissionShareStatusEnum.FullyShared
                    }));
                }
            }

            Console.WriteLine($"OrganogramStandardService.AddItemAsync - Before Invalidating caches: {addEditOrganogramItemContract.ParentAreaId}");
            // Cache refresh is skipped for top-level areas and for Command and Group types.
            // It runs only for other child areas.
            if (addEditOrganogramItemContract.ParentAreaId != null && !(addEditOrganogramItemContract.OrganogramAreaType == OrganogramAreaTypeEnum.Command || addEditOrganogramItemContract.OrganogramAreaType == OrganogramAreaTypeEnum.Group))
            {
                // This block runs only for child areas that are neither Command nor Group. It
                // first looks up the mission that owns the parent area, if there is one.
                var missionId = await missionOrganogramSearchService.GetMissionId((Guid)addEditOrganogramItemContract.ParentAreaId);

                // The comparison set always starts with the parent. Shared targets are appended
                // only for shared mission items.
                var organogramAreasToCompare = new List<Guid> { (Guid)addEditOrganogramItemContract.ParentAreaId };

                if (addEditOrganogramItemContract.MissionId != null && addEditOrganogramItemContract.IsShared == true)
                {
                    Console.WriteLine("Add share status: " + string.Join(", ", addEditOrganogramItemContract.ShareToOrganogramAreas));
                    organogramAreasToCompare.AddRange(addEditOrganogramItemContract.ShareToOrganogramAreas);
                }
                else
                {
                    Console.WriteLine("why this?");
                }

                // The default refresh request carries no structures, only the user's selected
                // site.
                var refreshMissionContract = new RefreshMissionDataBySiteIdContract(null,
                    userSession.SelectedSiteId);

                // If the parent belongs to a mission, exactly one status (that mission, parent) is
                // added. Otherwise every structure responsible for any compared area adds a status
                // and replaces the refresh request. Example: no owning mission and structures [S1,
                // S2] give (S1, parent) and (S2, parent), and the request is built with [S1, S2].
                if (missionId != null)
                    shareStatuses.Add(new MissionDepartmentsShareStatusContract
                    {
                        MissionId = missionId.Value,
                        OrganogramAreaId = (Guid)addEditOrganogramItemContract.ParentAreaId,
                        Status = MissionShareStatusEnum.FullyShared
                    });
                else
                {
                    var structures =
                        organogramSynchronizationSubservice.GetResponsibilitiesForStructures(
                            organogramAreasToCompare);

                    if (structures.Any())
                    {
                        refreshMissionContract = new RefreshMissionDataBySiteIdContract(structures,
                            userSession.SelectedSiteId);
                        shareStatuses.AddRange(structures.Select(s => new MissionDepartmentsShareStatusContract()
                        {
                            MissionId = s,
                            OrganogramAreaId = (Guid)addEditOrganogramItemContract.ParentAreaId,
                            Status = MissionShareStatusEnum.FullyShared
                        }));
                    }
                        
                    
                }
                 

                // The index refresh uses whichever refresh request was chosen above.
                var structureMissionMongoService = serviceProvider.GetService<IStructureMissionMongoIndexerSubservices>();
                await structureMissionMongoService.StructuresMissionChangedAsync(refreshMissionContract);

            }

            // Collects the ids of missions in which any area named in the share statuses is
            // responsible. Those missions are then loaded once and used both for the notification
            // and for formatting the result.
            var responsivtyStatus =
                organogramSynchronizationSubservice.GetMissionIdsWhereOrganogramAreaIsResponsible(
                    shareStatuses.Select(s => s.OrganogramAreaId).ToList());

            var missionStatus = repositoryProvider.GetRepository<Mission>().GetMany(x => responsivtyStatus.Contains(x.Id)).ToList();

            // The notification receives the parent, the item's mission and the responsible
            // missions found above.
            await SendAddOrganogramAreaMissionNotification(addEditOrganogramItemContract.ParentAreaId, addEditOrganogramItemContract.MissionId, missionStatus);

            // With no share statuses, the area list passed to the responsibility lookup is empty.
            addOrganogramResultContract.MissionDepartmentsShareStatuses = FormatResult(shareStatuses, missionStatus);

            return addOrganogramResultContract;
        }

        /// <summary>
        /// Soft-deletes an organogram area. Throws ValidationErrorException when the area still has
        /// live children or blocking resources. deleteChildMissionForMissionArea controls whether a
        /// linked child mission is detached and saved through the mission service.
        /// </summary>
        public async Task<OperationResultContract> DeleteAsync(Guid id, bool deleteChildMissionForMissionArea)
        {
            // The using declaration keeps the shared data context scope open until the method
            // returns, so every call below runs inside it.
            using var _ = dataContextProvider.CreateSharedDataContextScope();

            // har underavdelningar
            var hasChildren = await organogramAreasRepository.GetMany(x => x.ParentAreaId == id && x.DeleteDate == null).AnyAsync();

            // Only children without a DeleteDate count here, so children that were already
            // soft-deleted never block the deletion.
            if (hasChildren)
                throw new ValidationErrorException(new ValidationError()
                {
                    MemberName = "OrganogramArea",
                    ClientMessage = new TranslatedClientMessage("OrganogramValidation_OrganogramAreaWithChildrenCanNotBeDeleted")
                });

            //har uppdrag
            var hasMissionResources = await missionResourcesRepository.GetMany(x => x.OrganogramAreaId == id && x.OrganogramArea.Type != OrganogramAreaTypeEnum.Mission).AnyAsync();

            // Because the filter looks at the type of the area being deleted, resources never
            // block an area whose own type is Mission.
            if (hasMissionResources)
                throw new ValidationErrorException(new ValidationError()
                {
                    MemberName = "OrganogramArea",
                    ClientMessage = new TranslatedClientMessage("OrganogramValidation_OrganogramAreaWithMissionResourcesCanNotBeDeleted")
                });

            var deleteSectorResultContract = new DeleteSectorResultContract();

            //pga vi kollar på uppdrag för att radera så måste vi lägga in InclutdeMulipple
            var organogramArea =
                await organogramAreasRepository.GetSingleByIdAsync(id, "ParentArea", "Damages", "MissionResources", "Childrens", nameof(OrganogramArea.MissionAsOrganogramArea));

            // The linked mission is captured before the non-mission path sets it to null, so the
            // closing notification can still use it.
            var mission = organogramArea.MissionAsOrganogramArea;
            // Mission and Enforcement areas are removed recursively and recorded in history. This
            // path skips markers and damages and leaves StructureChangeMessageData unset on the
            // result.
            if (organogramArea.Type is OrganogramAreaTypeEnum.Mission or OrganogramAreaTypeEnum.Enforcement)
            {
                // för att ta bort rätt intervall
                await RecursiveSoftDeleteOrO(organogramArea);
                await organogramHistoryService.AddHistory(organogramArea);
            }
            else
            {
                var userSession = await userSessionManager.GetCurrentUserSession();

                // The structure change data is built before anything is deleted, so it still sees
                // the area's parent and type.
                deleteSectorResultContract.StructureChangeMessageData = await structureChangeSubservice.GetStructureChangeMessageDataWhenDelete(organogramArea.Id, organogramArea.ParentAreaId, organogramArea.Type, userSession.CurrentRoleId);

                await organogramAreaMarkerSubservice.DeleteMarkerAsync(organogramArea);

                if (deleteChildMissionForMissionArea)
                {
                    if (organogramArea != null && organogramArea.Type == OrganogramAreaTypeEnum.Mission && organogramArea.MissionAsOrganogramArea != null)
                    {
                        organogramArea.MissionAsOrganogramArea.ParentMissionId = null; //Child mission should be detacheted from parent mission int the databse.
                        // här behöver vi göra edit på uppdraget
                        var missionInformationFormInputContract = new MissionInformationFormInputContract();
                        missionInformationFormInputContract.FillMissionInformationFormInputContract(organogramArea.MissionAsOrganogramArea);

                        // The edited mission contract is filled from the mission entity after
                        // ParentMissionId has been cleared, so the edit carries the detached
                        // state.
                        await missionService.Edit(missionInformationFormInputContract);
                    }
                }

                //ta bort skada som representerar staber
                var deleteTime = DateTime.UtcNow;
                // One timestamp is shared by the area and all of its damages, so they carry the
                // same DeleteDate.
                organogramArea.DeleteDate = deleteTime;
                organogramArea.MissionAsOrganogramAreaId = null;
                organogramArea.MissionAsOrganogramArea = null;
                organogramArea.ExternalId = null;//store organizations use this ExternalId to deside if an organogramarea have been added from another store organization 
                await organogramAreasRepository.UpdateAsync(organogramArea);

                    // Each damage is stamped and its marker removed one by one. All damages are
                    // then saved in a single range update.
                    var damages = organogramArea.Damages.ToList();
                    foreach (var damage in damages)
                    {
                        damage.DeleteDate = deleteTime;
                        await damageMarkerSubservice.DeleteMarkerAsync(damage);
                    }

                    await damagesRepository.UpdateRangeAsync(damages);
            }

            // The delete event is published on both paths, with the id and the area as it stands
            // after the path above.
            await organogramSynchronizationSubservice.PublishDeleteOrganogramAreaEvent(id, organogramArea);

            if(organogramArea?.MissionId is not null)
            {
                // When the area belongs to a mission, this looks up a related mission area, queues
                // a receivers and senders refresh keyed by the mission id, and sends refresh
                // notifications for the mission and, if found, for the related one.
                var hasParent = await CheckExistingMissionArea(organogramArea.MissionId!.Value);

                availableMessageReceiversAndSendersRequestContainer.TryAdd(organogramArea.MissionId!.Value, new AvailableMessageReceiversAndSendersRequestDto(organogramArea.MissionId!.Value, organogramArea.SiteId));
                await CreateRefreshNotification(organogramArea.MissionId);
                if(hasParent is not null)
                    CreateRefreshNotification(hasParent);
            }

            // The mission captured earlier gets an Updated notification. It is skipped when the
            // area had no linked mission.
            if (mission != null)
            {
                var notification = missionNotificationHandlerFactory();
                await notification.Handle(new MissionNotification(mission,
                        MissionNotificationChangeType.Updated), CancellationToken.None);
            }

            // Success is set only when no validation or other exception was thrown above.
            deleteSectorResultContract.Success = true;
            return deleteSectorResultContract;
        }
    }
}
