/*
 * Applies synchronized BranemexLiveApiUserContract records. HandleEvent opens a handler scope for
 * the event's session, checks the category, deserializes a create contract wrapping the user
 * contract, and passes it with its DateCreated to AddOrUpdate. Failures are logged and rethrown,
 * and the scope is disposed either way. ResolveEvent only checks the category and returns false.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Logging;

using MiviZo.RestApi;

using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.BranemexLive;
using DomainServices.Interfaces.Synchronization.Handlers;

namespace DomainServices.Services.Synchronization.Handlers;

public class BraneMexLiveApiUserSynchronizationEventHandler(
    IBraneMexLiveApiUserService braneMexLiveApiUserService,
    ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
    ILogger logger) : BaseSynchronizationEventHandler, ISynchronizationEventHandler
{
    private readonly IBraneMexLiveApiUserService braneMexLiveApiUserService = braneMexLiveApiUserService;

    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.BraneMexLiveApiUser;
    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            try
            {
                await base.HandleEvent(currentEvent);
                await HandleCreateOrUpdate(currentEvent);
            }
            catch (Exception e)
            {
                logger.Error(e, "");
                throw;
            }
        }
    }

    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            // Throws on a category mismatch; any matching event resolves as false.
            await base.ResolveEvent(currentEvent);

            return false;
        }
    }

    private async Task HandleCreateOrUpdate(BaseSynchronizationEvent currentEvent)
    {
        var syncContract = currentEvent.Contract.ToSpecifiedType<BaseSynchronizationCreateContract<BranemexLiveApiUserContract>>();
        // DateCreated from the sync wrapper is passed through, not a locally taken time.
        await braneMexLiveApiUserService.AddOrUpdate(syncContract.Contract, syncContract.DateCreated);
    }
}
