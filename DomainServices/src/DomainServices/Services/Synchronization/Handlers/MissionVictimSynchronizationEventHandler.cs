/*
 * Applies mission victim synchronization events to the local victim store and reports whether
 * ResolveEvent applied them. HandleEvent and ResolveEvent each open a scope for the event's
 * session, await the base implementation, then dispatch on EventType to private handlers, logging
 * and rethrowing any exception. Each handler casts the event to BaseMissionSynchronizationEvent,
 * converts its Contract to a typed sync contract and checks the victim repository first, so ids
 * that are already present are not created again and missing ids are not edited. Then it calls
 * IVictimService with the contract's own timestamp. Most Resolve methods reuse the matching Handle
 * method.
 */
using System.Linq;
using Common;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Interfaces.Victims;
using Framework.DataAccess.DataContext.Repositories;
using Common.Logging;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Synchronization.Handlers;

/// <summary>
/// ResolveEvent has no branch for AddExtendedInformation, so that event type is applied only
/// through HandleEvent and resolves to false.
/// </summary>
public class MissionVictimSynchronizationEventHandler(
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
        IRepository<Victim> victimRepository,
        IVictimService victimService,
        ILogger logger)
    : BaseSynchronizationEventHandler, IMissionSynchronizationEventHandler
{
    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.Mission_Victim;

    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        // The using block disposes the scope on every exit, including when a handler throws, and
        // it wraps the base call as well as the dispatch.
        using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            try
            {
                // This is awaited before dispatch, so if the base throws, no handler runs and the
                // exception goes to the log-and-rethrow path.
                await base.HandleEvent(currentEvent);

                // An event type with no case here does nothing and raises no error.
                switch (currentEvent.EventType)
                {
                    case SynchronizationEventType.Mission_Victim_Create:
                          await HandleVictimCreate(currentEvent);
                        break;
                    case SynchronizationEventType.Mission_Victim_AddExtendedInformation:
                          await HandleVictimAddExtendedInformation(currentEvent);
                        break;
                    case SynchronizationEventType.Mission_Victim_Edit:
                          await HandleVictimEdit(currentEvent);
                        break;
                    case SynchronizationEventType.Mission_Victim_AddMultiple:
                          await HandleVictimAddMultiple(currentEvent);
                        break;
                    case SynchronizationEventType.Mission_Victim_Delete:
                          await HandleVictimDelete(currentEvent);
                        break;
                    case SynchronizationEventType.Mission_Victim_IsFavouriteSet:
                          await HandleIsFavouriteSet(currentEvent);
                        break;
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
                // A bare throw keeps the original stack trace, so callers still see the failure
                // after it has been logged.
                throw;
            }
        }
    }
    
    private async Task HandleVictimAddExtendedInformation(BaseSynchronizationEvent currentEvent)
    {
        // Extended information is applied only when a victim with the event key already exists
        // locally. Otherwise the event is dropped without error.
        if (currentEvent is BaseMissionSynchronizationEvent missionSynchronizationEvent &&
            await victimRepository.AnyAsync(a => a.Id == missionSynchronizationEvent.Key.Value))
        {
            var contract = missionSynchronizationEvent.Contract
                .ToSpecifiedType<BaseSynchronizationCreateContract<AddEditSingleVictimExtendedInformationsContract>>();

            // The victim id comes from the event key and overrides whatever the payload carried.
            contract.Contract.VictimId = missionSynchronizationEvent.Key.Value;

            await victimService.AddExtendedInformationAsync(contract.Contract, contract.DateCreated);
        }
    }
    
    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            try
            {
                await base.ResolveEvent(currentEvent);
    
                // Any type not listed, including AddExtendedInformation, yields false.
                return currentEvent.EventType switch
                {
                    SynchronizationEventType.Mission_Victim_Create => await ResolveVictimCreate(currentEvent),
                    SynchronizationEventType.Mission_Victim_Edit => await ResolveVictimEdit(currentEvent),
                    SynchronizationEventType.Mission_Victim_AddMultiple => await ResolveVictimAddMultiple(currentEvent),
                    SynchronizationEventType.Mission_Victim_Delete => await ResolveVictimDelete(currentEvent),
                    SynchronizationEventType.Mission_Victim_IsFavouriteSet => await ResolveIsFavouriteSet(currentEvent),
                    _ => false
                };
            }
            catch (Exception e)
            {
                logger.Error(e);
                throw;
            }
        }
    }

    private async Task HandleVictimCreate(BaseSynchronizationEvent currentEvent)
    {
        // The create runs only when no victim has the event key, so a repeated create event does
        // nothing.
        if (currentEvent is BaseMissionSynchronizationEvent missionSynchronizationEvent &&
            !await victimRepository.AnyAsync(a => a.Id == missionSynchronizationEvent.Key.Value))
        {
            var contract = missionSynchronizationEvent.Contract
                .ToSpecifiedType<BaseSynchronizationCreateContract<AddSingleVictimContract>>();

            // The new victim takes the event key as its id, which is the id that later edit and
            // existence checks look up.
            contract.Contract.Id = missionSynchronizationEvent.Key;

            await victimService.AddSingleAsync(contract.Contract, contract.DateCreated);
        }
    }

    private async Task<bool> ResolveVictimCreate(BaseSynchronizationEvent currentEvent)
    {
        if (currentEvent is BaseMissionSynchronizationEvent missionSynchronizationEvent)
        {
            await HandleVictimCreate(missionSynchronizationEvent);
            // This returns true for any mission event, even when HandleVictimCreate skipped the
            // insert because the victim existed.
            return true;
        }
        return false;
    }

    private async Task HandleVictimEdit(BaseSynchronizationEvent currentEvent)
    {
        if (currentEvent is BaseMissionSynchronizationEvent missionSynchronizationEvent)
        {
            var synchronizationContract = missionSynchronizationEvent.Contract
                .ToSpecifiedType<BaseSynchronizationUpdateContract<EditSingleVictimContract>>();

            // An edit for a victim that is not present locally is skipped. The existence check
            // uses the event key, while EditSingleAsync receives the payload contract.
            if (await victimRepository.AnyAsync(a => a.Id == missionSynchronizationEvent.Key.Value))
            {
                await victimService.EditSingleAsync(synchronizationContract.Contract, synchronizationContract.DateModified);
            }
        }
    }

    private async Task<bool> ResolveVictimEdit(BaseSynchronizationEvent currentEvent)
    {
        if (currentEvent is BaseMissionSynchronizationEvent)
        {
            var synchronizationContract = currentEvent.Contract
                .ToSpecifiedType<BaseSynchronizationUpdateContract<EditSingleVictimContract>>();
            var victim = await victimRepository.GetSingleByIdAsync(currentEvent.Key.Value);
            // Last writer wins: the incoming edit applies when the local DateModified is equal or
            // older. For example, with local 10:05 and incoming 10:00 it returns false and the
            // local row stays.
            if (victim.DateModified <= synchronizationContract.DateModified)
            {
                // HandleVictimEdit converts the contract again and re-checks existence before
                // editing.
                await HandleVictimEdit(currentEvent);
                return true;
            }
        }
        return false;
    }

    private async Task HandleVictimAddMultiple(BaseSynchronizationEvent currentEvent)
    {
        if (currentEvent is BaseMissionSynchronizationEvent missionSynchronizationEvent)
        {
            var synchronizationContract = missionSynchronizationEvent.Contract
                .ToSpecifiedType<BaseSynchronizationCreateContract<AddMultipleVictimsSynchronizationContract>>();

            // For example, payload ids A, B and C with A already stored give existingVictims = [A]
            // and victimsToAdd = [B, C].
            var victimIds = synchronizationContract.Contract.MultipleVictimsSynchronizationInfo.Select(x => x.Id).ToList();
            var existingVictims = await victimRepository.GetMany(x => victimIds.Contains(x.Id)).Select(x => x.Id).ToListAsync();
            var victimsToAdd = synchronizationContract.Contract.MultipleVictimsSynchronizationInfo
                .Where(x => !existingVictims.Contains(x.Id))
                .ToList();
            
            // When every victim already exists, the service is not called.
            if (victimsToAdd.Any()) 
            {
                var multipleVictimsContract = synchronizationContract.Contract;

                // This must run before the info list is replaced below. It groups over the full
                // original list, so a combination whose victims all exist is still visited and set
                // to zero.
                RecalculateAddMultipleVictimsContractTriageCounts(victimsToAdd, multipleVictimsContract);
                
                synchronizationContract.Contract.MultipleVictimsSynchronizationInfo = victimsToAdd;
                // The service receives the recalculated triage counts, the filtered info list and
                // the original DateCreated.
                await victimService.AddMultipleAsync(multipleVictimsContract.AddMultipleVictimsContract, multipleVictimsContract.MultipleVictimsSynchronizationInfo, synchronizationContract.DateCreated);
            }
        }
    }

    /// <summary>
    /// Contains matches the same object instances, because victimsToAdd was filtered from this very
    /// list. For example, two victims of one triage and gender/age combination, one of them
    /// existing, give a count of 1.
    /// </summary>
    private static void RecalculateAddMultipleVictimsContractTriageCounts(List<VictimForAddMultipleSynchronizationContract> victimsToAdd, AddMultipleVictimsSynchronizationContract multipleVictimsContract)
    {
        // A combination with no victims left is set to zero, so no value it already had in the
        // contract stays.
        var result = multipleVictimsContract.MultipleVictimsSynchronizationInfo.GroupBy(x => new { x.TriageType, x.GenderAge })
            .Select(x => new
            {
                x.Key,
                Count = x.Count(v => victimsToAdd.Contains(v))
            })
            .ToList();

        foreach (var group in result)
        {
            // Combinations that never occur in the original list are not touched.
            multipleVictimsContract.AddMultipleVictimsContract.SetTriageCount(group.Key.TriageType, group.Key.GenderAge, group.Count);
        }
    }

    private async Task<bool> ResolveVictimAddMultiple(BaseSynchronizationEvent currentEvent)
    {
        if (currentEvent is BaseMissionSynchronizationEvent)
        {
            await HandleVictimAddMultiple(currentEvent);
            // This returns true for any mission event, even when nothing was added.
            return true;
        }
        return false;
    }

    private async Task HandleVictimDelete(BaseSynchronizationEvent currentEvent)
    {
        if (currentEvent is BaseMissionSynchronizationEvent missionSynchronizationEvent)
        {
            var synchronizationContract = missionSynchronizationEvent.Contract
                .ToSpecifiedType<BaseSynchronizationDeleteGenericContract<ListIdsContract>>();
            
            await HandleVictimDeleteInternal(synchronizationContract);
        }
    }

    private async Task HandleVictimDeleteInternal(BaseSynchronizationDeleteGenericContract<ListIdsContract> synchronizationContract)
    {
        // The contract's Ids are narrowed to those found in the repository. If none are found,
        // Delete is not called.
        var victimIds = synchronizationContract.Contract.Ids;
        var existingVictimIds = await victimRepository.GetMany(x => victimIds.Contains(x.Id)).Select(x => x.Id).ToListAsync();
        
        if (existingVictimIds.Any())
        {
            synchronizationContract.Contract.Ids = existingVictimIds;
            await victimService.Delete(synchronizationContract.Contract);
        }
    }
    
    private async Task<bool> ResolveVictimDelete(BaseSynchronizationEvent currentEvent)
    {
        if (currentEvent is BaseMissionSynchronizationEvent missionSynchronizationEvent)
        {
            var synchronizationContract = missionSynchronizationEvent.Contract
                .ToSpecifiedType<BaseSynchronizationDeleteGenericContract<ListIdsContract>>();
                
            var victimIds = synchronizationContract.Contract.Ids;
            // The filtering is done here as well, so that this method can return true only when at
            // least one id exists. HandleVictimDeleteInternal then queries again.
            var victimsToDelete = await victimRepository.GetMany(x => victimIds.Contains(x.Id)).Select(x => x.Id).ToListAsync();
                
            if (victimsToDelete.Any())
            {
                synchronizationContract.Contract.Ids = victimsToDelete;
                await HandleVictimDeleteInternal(synchronizationContract);
                return true;
            }
        }
        // Unlike create, an event whose ids are all absent resolves to false.
        return false;
    }

    private async Task HandleIsFavouriteSet(BaseSynchronizationEvent currentEvent)
    {
        if (currentEvent is BaseMissionSynchronizationEvent missionSynchronizationEvent)
        {
            // The payload is read as a create contract, and the victim is identified by the
            // payload, not the event key. No existence check is made before the update.
            var contract = missionSynchronizationEvent.Contract.ToSpecifiedType<BaseSynchronizationCreateContract<VictimIsFavouriteContract>>();

            await victimService.UpdateIsFavourite(contract.Contract);
        }
    }

    private async Task<bool> ResolveIsFavouriteSet(BaseSynchronizationEvent currentEvent)
    {
        if (currentEvent is BaseMissionSynchronizationEvent missionSynchronizationEvent)
        {
            await HandleIsFavouriteSet(missionSynchronizationEvent);
            // This returns true for any mission event.
            return true;
        }
        return false;
    }
}
