/*
 * Base for synchronization services that gate work on the configured synchronization role, which
 * is read from the settings service on each check.
 */
namespace DomainServices.Services.Synchronization;

using System;
using System.Threading.Tasks;
using global::Common.Enums.EntityEnums;
using Exceptions.SynchronizationExceptions;
using Interfaces.Synchronization;

public abstract class BaseSynchronizationService
{
   private readonly ISynchronizationSettingsService synchronizationSettingsService;

   protected BaseSynchronizationService(ISynchronizationSettingsService synchronizationSettingsService)
   {
      this.synchronizationSettingsService = synchronizationSettingsService;
   }

   protected void CheckIfIsInSpecifiedRole(SynchronizationRoleEnum role)
   {
      SynchronizationRoleEnum synchronizationModeEnum = synchronizationSettingsService.GetSynchronizationRole();
      // Throws when the current role differs from the requested one, and also when the current
      // role is NoSynchronization, so passing NoSynchronization always throws.
      if ( synchronizationModeEnum != role || synchronizationModeEnum is SynchronizationRoleEnum.NoSynchronization)
      {
         throw new SynchronizationException("Invalid synchronization role for this action");
      }
   }

   protected async Task RunForSpecifiedRole(SynchronizationRoleEnum role, Func<Task> operation)
   {
      // Unlike the check above, a mismatch silently skips the operation, and a matching
      // NoSynchronization role still runs it.
      if (synchronizationSettingsService.GetSynchronizationRole() == role)
      {
         await operation();
      }
   }
}
