/*
 * Sets or clears one role's favourite mark on a message; the mark is a separate
 * MessageFavouriteForRole row, not a field on the message.
 * UpdateFavouriteMessageFlagForMessageGroup expands one message id into the ids of its whole
 * group. It then runs UpdateFavouriteMessageFlag for each id inside a single transaction scope and
 * rolls back if any call reports failure. Both adding and removing look up the message's MissionId
 * and pass the row through the synchronization context's template step. They then record creation
 * or modification information there and report the change to the message operation context. A null
 * role id makes both add and remove do nothing, yet the caller still gets success.
 */
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageUpdate;
using DomainServices.Interfaces.Synchronization.Messages;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Internal.MessageUpdate;

internal class MessageUpdateFavouriteMessageFlagSubservice : IMessageUpdateFavouriteMessageFlagSubservice
{
    private readonly IRepository<MessageFavouriteForRole> messageFavouriteForRoleRepository;
    private readonly IRepository<Message> messageRepository;
    private readonly IMessageOperationContext messageOperationContext;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IOverviewMessageGroupService overviewMessageGroupService;
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

    public MessageUpdateFavouriteMessageFlagSubservice(IRepository<MessageFavouriteForRole> messageFavouriteForRoleRepository,
        IRepository<Message> messageRepository,
        IMessageOperationContext messageOperationContext,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IOverviewMessageGroupService overviewMessageGroupService,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider)
    {
        this.messageFavouriteForRoleRepository = messageFavouriteForRoleRepository;
        this.messageRepository = messageRepository;
        this.messageOperationContext = messageOperationContext;
        this.dataContextProvider = dataContextProvider;
        this.overviewMessageGroupService = overviewMessageGroupService;
        this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
    }

    /// <summary>
    /// Returns true for every role and message, so the failure branch in UpdateFavouriteMessageFlag
    /// is not reached with this implementation.
    /// </summary>
    public bool CanUpdateFavouriteMessageFlag(Guid? roleId, Guid? messageId)
    {
        return true;
    }

    /// <summary>
    /// Every id returned by the group lookup is updated in the same transaction. If the lookup
    /// returns no ids, nothing is changed and the scope is still committed with a success result.
    /// </summary>
    public async Task<OperationResultContract> UpdateFavouriteMessageFlagForMessageGroup(Guid messageId, Guid? roleId, bool isFavouriteMessage)
    {
        using (var transactionScope = dataContextProvider.CreateTransactionScope())
        {
            var groupMessageIds = await overviewMessageGroupService.GetIdsOfAllMessagesBelongingToGroups(new[] { messageId });
            foreach (var groupMessageId in groupMessageIds)
            {
                var operationResult = await UpdateFavouriteMessageFlag(groupMessageId, roleId, isFavouriteMessage);

                if (!operationResult.Success)
                {
                    await transactionScope.RollbackAsync();
                    return new OperationResultContract(false, "");
                }
            }

            await transactionScope.CommitAsync();
        }

        return new OperationResultContract(true, "");
    }

    /// <summary>
    /// True inserts a row and false removes an existing one. Success is returned once the
    /// permission check passes, whether or not a row was actually inserted or found.
    /// </summary>
    public async Task<OperationResultContract> UpdateFavouriteMessageFlag(Guid messageId, Guid? roleId, bool isFavouriteMessage)
    {
        if (!CanUpdateFavouriteMessageFlag(roleId, messageId))
        {
            return new OperationResultContract(false, "");
        }

        if (!isFavouriteMessage)
        {
            await DeleteFavouriteMessage(messageId, roleId);
        }
        else
        {
            await AddFavouriteMessage(messageId, roleId);
        }

        return new OperationResultContract(true, "");
    }

    private async Task AddFavouriteMessage(Guid messageId, Guid? roleId)
    {
        if (roleId.HasValue)
        {
            var messageFavouriteForRole = new MessageFavouriteForRole
            {
                RoleId = roleId.Value,
                MessageId = messageId
            };
            // SingleAsync throws when no message, or more than one, has this id, so an unknown id
            // stops the add before anything is inserted. The mission id is used only in the
            // synchronization record.
            var missionId = await messageRepository.GetMany(x => x.Id == messageId).Select(x => x.MissionId).SingleAsync();
            // The template step may hand back a different instance. The reassigned value is what
            // gets inserted, and its Id, DateCreated and SiteId are the ones recorded below.
            messageFavouriteForRole = messageSynchronizationContextProvider.GetContext().ApplyTemplateIfNecessary(messageFavouriteForRole);

            await messageFavouriteForRoleRepository.AddAsync(messageFavouriteForRole);
            // Recorded after AddAsync, reading Id, DateCreated and SiteId from the object that was
            // passed to the repository.
            messageSynchronizationContextProvider.GetContext().AddCreationInformation(messageFavouriteForRole.Id,
                messageFavouriteForRole.DateCreated,
                typeof(MessageFavouriteForRole),
                messageFavouriteForRole.SiteId,
                missionId);

            await messageOperationContext.Add(messageId, ActionTypeEnum.Add, MessageChangeTypeEnum.IsFavouriteChangedToTrue);
        }
    }

    private async Task DeleteFavouriteMessage(Guid messageId, Guid? roleId)
    {
        if (roleId.HasValue)
        {
            // Matches on both message and role and takes the first row found. When none exists, no
            // delete, synchronization record or change notification follows.
            var favouriteMessageToRemove = await messageFavouriteForRoleRepository.GetFirstOrDefaultAsync(fm => fm.MessageId == messageId && fm.RoleId == roleId.Value);
            // Runs before the null check, so a message id that does not exist throws even when
            // there is no favourite to remove.
            var missionId = await messageRepository.GetMany(x => x.Id == messageId).Select(x => x.MissionId).SingleAsync();

            if (favouriteMessageToRemove is not null)
            {
                favouriteMessageToRemove = messageSynchronizationContextProvider.GetContext().ApplyTemplateIfNecessary(favouriteMessageToRemove);
                await messageFavouriteForRoleRepository.DeleteAsync(favouriteMessageToRemove);
                // A deleted row is logged as modification information, stamped with the current
                // UTC time rather than a date taken from the entity.
                messageSynchronizationContextProvider.GetContext().AddModificationInformation(favouriteMessageToRemove.Id,
                    DateTime.UtcNow,
                    typeof(MessageFavouriteForRole),
                    favouriteMessageToRemove.SiteId,
                    missionId);

                await messageOperationContext.Add(messageId, ActionTypeEnum.Add, MessageChangeTypeEnum.IsFavouriteChangedToTrue);
            }
        }
    }
}
