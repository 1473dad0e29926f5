/*
 * Applies translation overwrite events received through synchronization. HandleEvent opens a scope
 * bound to the event's session and runs the base entity handler first. Then, for
 * Translation_AddUpdate events only, it reads the contract as a TranslationOverwriteContract and
 * passes it through HandleSingleOperation to the overwrite service's AddUpdate. Other event types
 * get only the base handling.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.TranslationOverwrite;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Interfaces.TranslationOverwrite;
using DomainServices.Services.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

namespace Services.Synchronization.Handlers;

/// <summary>
/// The TranslationOverwrites repository goes only to the base entity handler; the add-or-update
/// itself is done by the overwrite service.
/// </summary>
public class TranslationSynchronizationEventHandler(
        ITranslationOverwriteService translationOverwriteService,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
        IRepository<TranslationOverwrites> entityRepository)
    : BaseEntitySynchronizationEventHandler<TranslationOverwrites>(entityRepository)
{
    public override Common.Enums.EntityEnums.SynchronizationEventCategory EventCategory => Common.Enums.EntityEnums.SynchronizationEventCategory.Translation;

    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            await base.HandleEvent(currentEvent);
            switch (currentEvent.EventType)
            {
                case Common.Enums.EntityEnums.SynchronizationEventType.Translation_AddUpdate:
                    await HandleSingleOperation<TranslationOverwriteContract>(currentEvent,
                        async contract => { await translationOverwriteService.AddUpdate(contract); } );
                    break;
            }
        }
    }
}
