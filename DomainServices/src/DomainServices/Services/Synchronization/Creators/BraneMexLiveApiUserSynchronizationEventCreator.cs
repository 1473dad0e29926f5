/*
 * Creates one create-or-update event for each stored BraneMexLiveApiUser, copying its id, host
 * name, user name and password into a contract. Every event is stamped with the site taken from
 * the current security context.
 */
using MiviZo.RestApi;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Synchronization.Creators;

internal class BraneMexLiveApiUserSynchronizationEventCreator : ISynchronizationGlobalEventCreator
{
    private readonly IRepository<BraneMexLiveApiUser> _repository;
    private readonly ISecurityContextProvider _securityContextProvider;

    /// <summary>
    /// Order is a fixed number here, not a value cast from SynchronizationCreatorOrderEnum as in
    /// the generic creators.
    /// </summary>
    public int Order => 130;

    public BraneMexLiveApiUserSynchronizationEventCreator(
        IRepository<BraneMexLiveApiUser> repository,
        ISecurityContextProvider securityContextProvider)
    {
        _repository = repository;
        _securityContextProvider = securityContextProvider;
    }

    public async Task<List<BaseSynchronizationEvent>> CreateEvents(DateTime? startDate)
    {
        var siteContext = _securityContextProvider.Get() as ISiteContext;
        // When the context is missing or is not an ISiteContext, Guid.Empty is used as the site
        // id.
        var siteId = siteContext?.SiteId ?? Guid.Empty;

        // startDate is not used, so every call returns an event for every stored user.
        var entities = await _repository.GetAll().ToListAsync();

        var events = new List<BaseSynchronizationEvent>();
        foreach (var entity in entities)
        {
            var contract = new BranemexLiveApiUserContract
            {
                Id = entity.Id,
                HostName = entity.HostName,
                Username = entity.Username,
                Password = entity.Password
            };

            // The contract carries the entity's DateCreated as its timestamp.
            var syncContract = new BaseSynchronizationCreateContract<BranemexLiveApiUserContract>(contract, entity.DateCreated);

            events.Add(new BaseSynchronizationEvent(
                SynchronizationEventType.BraneMexLiveApiUser_CreateOrUpdate,
                SynchronizationEventCategory.BraneMexLiveApiUser,
                syncContract,
                entity.Id,
                siteId));
        }

        return events;
    }
}
