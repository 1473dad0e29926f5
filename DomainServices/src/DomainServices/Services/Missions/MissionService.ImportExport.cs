/*
 * Replays imported mission data as a sequence of synchronization events and prepares those events
 * for export, as part of MissionService. Each event carries its contract as a JObject plus a type
 * name. The private helpers convert that contract to its concrete type and unwrap a generic create
 * wrapper when present. They then act on the inner contract and rebuild the wrapper with the
 * event's PublishDate. Add feeds a mission's events one at a time through ResolveEvent, which
 * impersonates claims computed for each event before handing it to a scoped event resolver.
 */
using System.Security.Cryptography;
using Common.Security;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Entitites;
using MiviZo.Infrastructure.UserSession.Models;
using BraneMex.Enums;
using MiviZo.AgentsApi.Contracts;
using MiviZo.Infrastructure.UserSession.Contracts;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Extensions;
using Contracts.Import;
using DomainModel;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Dto;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Dto.Missions;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.RadioChannels;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Security.Sessions;
using DomainServices.Services;
using DomainServices.Services.Missions;
using DomainModel.Common.Entities.Abstractions;
using Enums;
using Exceptions;
using Interfaces.CommonServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using MediatR;
using DomainModel.Common.Entities;
using Common.Attributes;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Missions;
using Microsoft.Extensions.Localization;
using Common;

namespace DomainServices.Services.Missions;

internal partial class MissionService : IMissionService, IExportableEntityService<global::Contracts.Import.MissionFormImportInputContract>,
    IImportableEntityService<MissionFormImportInputContract>, IUniqueEntityService, IAddableEntityService<MissionFormImportInputContract>,
    IEditableEntityService<MissionFormImportInputContract>
{
    /// <summary>
    /// Strips values from an event's contract before export and replaces the event's JObject with a
    /// typed object. For a BaseSynchronizationCreateContract&lt;T&gt;, the inner Contract is
    /// cleaned and a new wrapper is built from it and the event's PublishDate. If that inner
    /// contract does not implement IRemovePropertyValueContract, the event's Contract is left as it
    /// was. Any other contract type is always written back, whether or not it was cleaned.
    /// </summary>
    private void RemoveValuesBeforeExport(BaseMissionSynchronizationEvent missionEvent)
    {
        var contract = this.ConvertToSpecifiedType(missionEvent.Contract as JObject, missionEvent.ContractType);

        var objectType = contract.GetType();
        // The wrapper is recognised by its open generic definition, since T varies with the entity
        // the event carries.
        if (objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(BaseSynchronizationCreateContract<>))
        {
            var contractProp = objectType.GetProperty("Contract");
            if (contractProp != null)
            {
                var innerContract = contractProp.GetValue(contract);
                if (innerContract is IRemovePropertyValueContract removeValueContract)
                {
                    _removePropertyValueService.Remove(removeValueContract);

                    // The wrapper is constructed anew around the same inner object through its (T,
                    // DateTime) constructor, so the exported event keeps its original publish
                    // date.
                    var ctor = objectType.GetConstructor(new[] { contractProp.PropertyType, typeof(DateTime) });

                    var instance = ctor.Invoke(new[] { innerContract, missionEvent.PublishDate });
                    missionEvent.Contract = instance;
                }
            }
        }
        else
        {
            if (contract is IRemovePropertyValueContract removeValueContract)
            {
                _removePropertyValueService.Remove(removeValueContract);
            }

            missionEvent.Contract = contract;
        }
    }

    /// <summary>
    /// Converts the event's contract and passes it with the caller's dictionary to
    /// FillDependencies, which fills in the ids it depends on, keyed by resolve type.
    /// </summary>
    private void GetEventDependencies(BaseMissionSynchronizationEvent missionEvent, Dictionary<ResolveTypeEnum, List<Guid>> dependenciesReference)
    {
        var contract = this.ConvertToSpecifiedType(missionEvent.Contract as JObject, missionEvent.ContractType);
        _resolveNoneExistsDependenciesService.FillDependencies(contract, dependenciesReference);
    }

    /// <summary>
    /// Returns one entry per distinct mission id, with the id's string form as its only comparable
    /// value; an empty repository yields an empty list.
    /// </summary>
    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        // Each mission is compared by its id, as MissionFormImportInputContract does.
        var missions = (await _missionRepository.GetAll().Select(x => x.Id).Distinct().ToListAsync())
            .Select(id => new UniqueValueContract(id, new List<string> { id.ToString() }));

        return new List<UniqueValueContract>(missions);
    }

    /// <summary>
    /// Resolves the mission's events in list order, awaiting each one before the next starts. Any
    /// exception stops the loop and is rethrown as a MissionImportException carrying the mission
    /// id, GlobaYearId and the original exception. This method does not undo events that were
    /// already resolved.
    /// </summary>
    public async Task<AddOperationResultContract> Add(global::Contracts.Import.MissionFormImportInputContract addContract, SynchronizedEntityCreationParams syncedEntityParams = null)
    {
        try
        {
            foreach (BaseMissionSynchronizationEvent missionSynchEvent in addContract.MissionEvents)
            {
                await this.ResolveEvent(missionSynchEvent, addContract.DependenciesReference);
            }

            // Success carries the mission id and an empty message.
            return new AddOperationResultContract(addContract.Id.Value, true, "");
        }
        catch (Exception e)
        {
            throw new MissionImportException(addContract.Id.Value, addContract.GlobaYearId, e);
        }
    }

    /// <summary>
    /// Resolves one imported event under claims computed for it. The current user's session is read
    /// before the new scope is created, and its SiteId is passed when the claims are computed.
    /// </summary>
    private async Task ResolveEvent(BaseSynchronizationEvent syncEvent, Dictionary<ResolveTypeEnum, Dictionary<Guid, string>> dependenciesReference)
    {
        var session = await _userSessionManager.GetCurrentUserSession();

        // A fresh DI scope gives each event its own resolver, security context and claims
        // provider, which are disposed when the event is done.
        using (var scope = _scopeFactory.CreateScope())
        {
            var eventResolver = scope.ServiceProvider.GetRequiredService<IEventResolver>();
            var securityContext = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>();
            var synchronizationSiteClaimsProvider = scope.ServiceProvider.GetRequiredService<ISynchronizationSiteClaimsProvider>();
            var climes = await synchronizationSiteClaimsProvider.GetClaimsForEvent(syncEvent, session.SiteId);
            // The department station id must be copied from the event's session before the next
            // line clears it; swapping the two lines would lose it. An event with no session gives
            // the claims a null station id.
            climes.DepartmentStationId = syncEvent.CurrentSession?.DepartmentStationId;
            syncEvent.CurrentSession = null;

            // Conversion, dependency handling and the final resolve all run under the impersonated
            // claims until this using block exits.
            using (securityContext.Impersonate(climes))
            {
                var contract = this.ConvertToSpecifiedType(syncEvent.Contract as JObject, syncEvent.ContractType);
                var objectType = contract.GetType();
                if (objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(BaseSynchronizationCreateContract<>))
                {
                    var contractProp = objectType.GetProperty("Contract");
                    if (contractProp != null)
                    {
                        var innerContract = contractProp.GetValue(contract);
                        // Referenced entities that do not exist yet are handled by
                        // ResolveIfNotExists, using the ids and strings in dependenciesReference,
                        // before the event reaches the resolver.
                        if (innerContract is IResolveNoneExistsDependenciesContract handleNoneExistsDependencyContract)
                        {
                            _resolveNoneExistsDependenciesService.ResolveIfNotExists(handleNoneExistsDependencyContract, dependenciesReference);

                            // A missing (T, DateTime) constructor throws an error naming both
                            // types; when called from Add, it surfaces wrapped in
                            // MissionImportException.
                            var ctor = objectType.GetConstructor(new[] { contractProp.PropertyType, typeof(DateTime) })
                                      ?? throw new InvalidOperationException(
                                             $"No public ctor on {objectType.FullName} with ({contractProp.PropertyType.FullName}, DateTime).");

                            var instance = ctor.Invoke(new[] { innerContract, syncEvent.PublishDate });

                            // If the inner contract lacks the interface, this assignment is
                            // skipped and the event reaches the resolver with its JObject contract
                            // unchanged.
                            syncEvent.Contract = instance;
                        }
                    }
                }
                else
                {
                    if (contract is IResolveNoneExistsDependenciesContract handleNoneExistsDependencyContract)
                    {
                        _resolveNoneExistsDependenciesService.ResolveIfNotExists(handleNoneExistsDependencyContract, dependenciesReference);
                    }

                    syncEvent.Contract = contract;
                }

                await eventResolver.ResolveEvent(syncEvent);
            }
        }
    }

    /// <summary>
    /// Import never edits a mission: every call returns a failed result with an empty message, and
    /// neither argument is read.
    /// </summary>
    public async Task<OperationResultContract> Edit(MissionFormImportInputContract editContract, SynchronizedEntityModificationParams syncedEntityParams = null)
    {
        return new OperationResultContract(false, "");
    }

    /// <summary>
    /// Merges equipment rows into groupedResult, one DTO per Equipment.Id, and tags every row with
    /// isParent. Calling it once for a parent mission and once for the mission itself merges both
    /// lists into the same DTOs.
    /// </summary>
    private static void AddMissionEquipments(List<MissionEquipment> missionEquipmentList, bool isParent, List<MissionRelatedEquipmentDto> groupedResult)
    {
        foreach (var missionEquipment in missionEquipmentList)
        {
            // Rows are matched by equipment rather than by MissionEquipment. Two MissionEquipment
            // rows for the same equipment X therefore end up in one DTO whose FromResources holds
            // the resources of both.
            var existingEquipment = groupedResult.Where(q => missionEquipment.Equipment.Id == q.EquipmentId).FirstOrDefault();

            // A matched DTO keeps the Name, Requested, MissionEquipmentId and IsParentMission of
            // the row that created it; only its resource list grows.
            if (existingEquipment != null)
            {
                // Here Supplied is the merged row's own MissionEquipment.Supplied, whereas new
                // DTOs below take it from the resource's special-equipment amount.
                existingEquipment.FromResources.AddRange(missionEquipment.MissionEquipmentResources.Select(p => new MissionRelatedEquipmentFromResourcesDto()
                {
                    ResourceName = p.MissionResource.Name,
                    IsParentMission = isParent,
                    Supplied = p.MissionEquipment.Supplied,
                    Abbreviation = p.MissionResource.Resource.Abbreviation,
                    MissionEquipmentResourceId = p.Id,
                    MissionResourceId = p.MissionResourceId,
                    IsSelected = p.IsSelected,
                }).ToList());
            }
            else
            {
                // For each resource, Supplied is the Amount of the first ResourceSpecialEquipment
                // entry whose SpecialEquipmentId equals this row's EquipmentId. It is null when
                // the resource, its list or a match is absent. For example, a resource with
                // entries for equipment 5 (Amount 3) and 7 (Amount 1) gives Supplied 1 on a row
                // for equipment 7. A null MissionEquipmentResources leaves FromResources null.
                groupedResult.Add(new MissionRelatedEquipmentDto()
                {
                    EquipmentId = missionEquipment.Equipment.Id,
                    MissionEquipmentId = missionEquipment.Id,
                    Name = missionEquipment.Equipment.Name,
                    Requested = missionEquipment.Requested,
                    UnitOfMeasure = missionEquipment.Equipment.UnitOfMeasure,
                    IsParentMission = isParent,
                    FromResources = missionEquipment?.MissionEquipmentResources?.Select(p => new MissionRelatedEquipmentFromResourcesDto()
                    {
                        MissionEquipmentResourceId = p.Id,
                        MissionResourceId = p.MissionResource.Id,
                        ResourceName = p.MissionResource?.Name,
                        IsParentMission = isParent,
                        IsSelected = p.IsSelected,
                        Supplied = p.MissionResource?.Resource?.ResourceSpecialEquipment?.Where(q => q.SpecialEquipmentId == missionEquipment.EquipmentId).FirstOrDefault()?.Amount,
                        Abbreviation = p.MissionResource?.Resource?.Abbreviation,
                    }).ToList(),
                });
            }
        }
    }
}
