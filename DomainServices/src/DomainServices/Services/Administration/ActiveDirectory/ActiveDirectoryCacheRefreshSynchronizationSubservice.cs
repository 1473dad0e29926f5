/*
 * Publishes Active Directory cache changes as synchronization events. Delete-all events for users
 * or groups carry the deletion time, and add-many events wrap the insert contract together with
 * the insertion time. Every event is built by one helper in the ActiveDirectoryCache category,
 * with the site id used as both key and site, and is emitted with the same false flag.
 * BeginEventTransaction hands out the master service's event transaction scope.
 */
namespace DomainServices.Services.Administration.ActiveDirectory;

using System;
using System.Threading.Tasks;
using global::Common.Enums.EntityEnums;
using Contracts.Administration.ActiveDirectorySettings;
using Contracts.Synchronization;
using Contracts.Synchronization.Events;
using Interfaces.Administration.ActiveDirectory;
using Interfaces.Synchronization;
using Interfaces.Synchronization.Internal.Events;

public class ActiveDirectoryCacheRefreshSynchronizationSubservice : IActiveDirectoryCacheRefreshSynchronizationSubservice
{
   private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;
   private readonly ISynchronizationMasterService synchronizationMasterService;

   public ActiveDirectoryCacheRefreshSynchronizationSubservice(ISynchronizationEventEmitterService synchronizationEventEmitterService, ISynchronizationMasterService synchronizationMasterService)
   {
      this.synchronizationEventEmitterService = synchronizationEventEmitterService;
      this.synchronizationMasterService = synchronizationMasterService;
   }

   public async Task PublishDeleteUsersCacheEvent(DateTime dateDeleted, Guid siteId)
   {
      // The delete contract carries only the deletion time; the site id travels on the event
      // itself, not in the contract.
      var contract = new BaseSynchronizationDeleteContract(dateDeleted);
      await synchronizationEventEmitterService.EmitEvent(
         PrepareActiveDirectoryCacheEvent(SynchronizationEventType.ActiveDirectoryCache_Users_DeleteAll, contract, siteId, siteId), false);
   }
   
   public async Task PublishDeleteGroupsCacheEvent(DateTime dateDeleted, Guid siteId)
   {
      var contract = new BaseSynchronizationDeleteContract(dateDeleted);
      await synchronizationEventEmitterService.EmitEvent(
         PrepareActiveDirectoryCacheEvent(SynchronizationEventType.ActiveDirectoryCache_Groups_DeleteAll, contract, siteId, siteId), false);
   }
   
   public async Task PublishAddManyGroupsCacheEvent(ActiveDirectoryCacheItemsInsertContract<ActiveDirectoryGroupAddContract> addContract, DateTime dateInserted, Guid siteId)
   {
      // The whole insert contract, items included, is carried inside the create contract alongside
      // the insertion time.
      var contract = new BaseSynchronizationCreateContract<ActiveDirectoryCacheItemsInsertContract<ActiveDirectoryGroupAddContract>>(addContract, dateInserted);
      await synchronizationEventEmitterService.EmitEvent(
         PrepareActiveDirectoryCacheEvent(SynchronizationEventType.ActiveDirectoryCache_Groups_AddMany, contract, siteId, siteId), false);
   }

   public async Task PublishAddManyUsersCacheEvent(ActiveDirectoryCacheItemsInsertContract<ActiveDirectoryUserAddContract> addContract, DateTime dateInserted, Guid siteId)
   {
      var contract = new BaseSynchronizationCreateContract<ActiveDirectoryCacheItemsInsertContract<ActiveDirectoryUserAddContract>>(addContract, dateInserted);
      await synchronizationEventEmitterService.EmitEvent(
         PrepareActiveDirectoryCacheEvent(SynchronizationEventType.ActiveDirectoryCache_Users_AddMany, contract, siteId, siteId), false);
   }

   /// <summary>
   /// Returns the scope created by the master service unchanged; this class adds no behaviour to
   /// it.
   /// </summary>
   public IEventTransactionScope BeginEventTransaction()
   {
      return this.synchronizationMasterService.BeginEventTransaction();
   }

   /// <summary>
   /// Key and siteId are separate parameters, but every caller in this class passes the site id for
   /// both, so these events are keyed by site.
   /// </summary>
   private static BaseSynchronizationEvent PrepareActiveDirectoryCacheEvent(SynchronizationEventType eventType, object contract,
      Guid key, Guid siteId)
   {
      return new BaseSynchronizationEvent(eventType, SynchronizationEventCategory.ActiveDirectoryCache, contract, key, siteId);
   }
}
