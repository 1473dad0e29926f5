/*
 * Marks messages as hidden, either a single message or every message in the groups of a given
 * message, after checking for each one that the role may remove it. The check combines the role's
 * incoming-mail-monitoring setting, the licence features and whether a synchronization event is
 * being handled with the message's category and mission, and leaves the decision to the deletion
 * validator. Each hidden message then goes through the synchronization context, is saved, gets a
 * history entry with the operating user and is registered as an update in the operation context.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageUpdate;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel;
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace DomainServices.Services.Messages.Internal.MessageUpdate;

internal class MessageUpdateStatusAsHiddenFlagSubservice : IMessageUpdateStatusAsHiddenFlagSubservice
{
    private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
    private readonly IRepository<Message> messageRepository;
    private readonly IMessageOperationContext messageOperationContext;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IOverviewMessageGroupService overviewMessageGroupService;
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
    private readonly IMessageDeletionValidationSubservice messageDeletionValidationSubservice;
    private readonly IUserSessionManager userSessionManager;
    private readonly ILicenseManager licenseManager;
    private readonly IMessageOperatingUserProvider messageOperatingUserProvider;
    private readonly IRoleConfigurationManager roleConfigurationManager;

    public MessageUpdateStatusAsHiddenFlagSubservice
    (
        IMessageHistoryAddingSubservice messageHistoryAddingSubservice, IRepository<Message> messageRepository, IMessageOperationContext messageOperationContext,
        IDataContextProvider<DataEntitiesContext> dataContextProvider, IOverviewMessageGroupService overviewMessageGroupService,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider, IMessageDeletionValidationSubservice messageDeletionValidationSubservice,
        IUserSessionManager userSessionManager, ILicenseManager licenseManager, IMessageOperatingUserProvider messageOperatingUserProvider,
        IRoleConfigurationManager roleConfigurationManager
    )
    {
        this.messageHistoryAddingSubservice = messageHistoryAddingSubservice;
        this.messageRepository = messageRepository;
        this.messageOperationContext = messageOperationContext;
        this.dataContextProvider = dataContextProvider;
        this.overviewMessageGroupService = overviewMessageGroupService;
        this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        this.messageDeletionValidationSubservice = messageDeletionValidationSubservice;
        this.userSessionManager = userSessionManager;
        this.licenseManager = licenseManager;
        this.messageOperatingUserProvider = messageOperatingUserProvider;
        this.roleConfigurationManager = roleConfigurationManager;
    }

    /// <summary>
    /// Hides the whole group inside one transaction: the first message that fails the check rolls
    /// the transaction back, undoing updates already made to earlier messages in it, and returns a
    /// failed result.
    /// </summary>
    public async Task<OperationResultContract> UpdateStatusAsHiddenForMessageGroup(Guid messageId, Guid? roleId)
    {
        using (IDbContextTransaction transactionScope = dataContextProvider.CreateTransactionScope())
        {
            // The single id is wrapped in a one-element array and expanded to the ids of all
            // messages in its groups.
            IEnumerable<Guid> messageIds = await overviewMessageGroupService.GetIdsOfAllMessagesBelongingToGroups(new[] {messageId});
            IQueryable<Message> messages = messageRepository.GetMany(x => messageIds.Contains(x.Id));
            // ToListAsync reads all messages before the loop, so every update runs after the query
            // has finished.
            foreach (Message message in await messages.ToListAsync())
            {
                bool canHideMessage = await CanHideMessage(message.Category, message.MissionId, roleId);
                if (!canHideMessage)
                {
                    await transactionScope.RollbackAsync();
                    return new OperationResultContract(false);
                }

                await UpdateMessage(message);
            }

            // Reached only when every message passed the check; an empty group commits nothing and
            // still returns success.
            await transactionScope.CommitAsync();
        }

        return new OperationResultContract(true);
    }

    /// <summary>
    /// Single-message variant with no explicit transaction; a denied check leaves the message
    /// unchanged and returns false.
    /// </summary>
    public async Task<OperationResultContract> UpdateStatusAsHidden(Guid messageId, Guid? roleId)
    {
        Message message = await messageRepository.GetSingleByIdAsync(messageId);

        bool canHideMessage = await CanHideMessage(message.Category, message.MissionId, roleId);

        if (canHideMessage)
        {
            await UpdateMessage(message);
            return new OperationResultContract(true);
        }

        return new OperationResultContract(false);
    }

    private async Task<bool> CanHideMessage(MessageCategoryEnum messageCategory, Guid? messageMissionId, Guid? roleId)
    {
        IDictionary<Guid, RoleConfigurationContract> roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();

        // Without a role id the flag is false; with one, the dictionary indexer throws
        // KeyNotFoundException if that role has no configuration entry.
        bool isIncomingMailMonitoring = roleId.HasValue && roleConfigurations[roleId.Value].IsIncomingMailMonitoring;
        Licensing.License? license = await licenseManager.GetLicense();

        // When GetContext(false) returns null, the synchronization flag counts as false.
        return messageDeletionValidationSubservice.CanDeleteMessage(
            messageCategory,
            messageMissionId,
            isIncomingMailMonitoring,
            messageSynchronizationContextProvider.GetContext(false)?.IsHandlingSynchronizationEvent ?? false,
            license.Features);
    }

    private async Task UpdateMessage(Message message)
    {
        // Status is set first, so the template step, the save and the history entry all work on
        // the hidden state.
        message.Status = MessageStatusEnum.Hidden;

        // The returned message replaces the local one, so every later step uses what
        // ApplyTemplateIfNecessary produced.
        message = messageSynchronizationContextProvider.GetContext(true).ApplyTemplateIfNecessary(message);

        await messageRepository.UpdateAsync(message);
        // Modification information is gathered after UpdateAsync has run, so it reads the
        // message's DateModified at that point.
        messageSynchronizationContextProvider.GetContext(true).AddModificationInformation(message.Id, message.DateModified, typeof(Message), message.SiteId, message.MissionId);

        MessageOperatingUserContract messageOperatingUser = await messageOperatingUserProvider.Get();
        // The history entry pairs the new status with the user performing the operation.
        await messageHistoryAddingSubservice.Add(message.Id, message.Status, messageOperatingUser);
        await messageOperationContext.Add(message.Id, ActionTypeEnum.Update);
    }
}
