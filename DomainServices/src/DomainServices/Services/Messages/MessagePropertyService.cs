/*
 * Changes per-message flags, location, hidden state and delivery status, handing each change to a
 * dedicated subservice and then telling clients and synchronization about it. Every public method
 * first opens a synchronization shared scope and then a shared data-context scope, and both stay
 * open until the method returns. The flag and hide methods pick a message-group or single-message
 * variant from a boolean on the contract. They send notifications only when the subservice reports
 * success. Delivery status is handled here directly: the message is loaded, changed and saved, and
 * its history is recorded inside a transaction. Modification tracking and event publishing follow
 * only after the commit.
 */
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageUpdate;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Security.Roles;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore.Storage;

namespace DomainServices.Services.Messages;

internal class MessagePropertyService : IMessagePropertyService
{
    /// <summary>
    /// Used only by the delivery-status path; every other change reaches the data through its
    /// subservice.
    /// </summary>
    private readonly IRepository<Message> messageRepository;
    private readonly IMessageOperationContext messageOperationContext;
    private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IMessageUpdateNewsMessageFlagSubservice messageUpdateNewsMessageFlagService;
    private readonly IMessageUpdatePressReleaseFlagSubservice messageUpdatePressReleaseFlagService;
    private readonly IMessageUpdateSituationReportFlagSubservice messageUpdateSituationReportFlagService;
    private readonly IMessageUpdateFavouriteMessageFlagSubservice messageUpdateFavouriteMessageFlagService;
    private readonly IMessageUpdateStatusAsHiddenFlagSubservice messageUpdateStatusAsHiddenFlagService;
    private readonly IMessageUpdateLocationSubservice messageUpdateLocationService;
    private readonly IMessageSynchronizationSubservice messageSynchronizationSubservice;
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
    private readonly INewsMessageClientNotifier newsMessageClientNotifier;
    private readonly IMessageOperatingUserProvider messageOperatingUserProvider;

    public MessagePropertyService(
        IRepository<Message> messageRepository,
        IRepository<Role> roleRepository,
        IMessageOperationContext messageOperationContext,
        IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IMessageUpdateNewsMessageFlagSubservice messageUpdateNewsMessageFlagService,
        IMessageUpdatePressReleaseFlagSubservice messageUpdatePressReleaseFlagService,
        IMessageUpdateSituationReportFlagSubservice messageUpdateSituationReportFlagService,
        IMessageUpdateFavouriteMessageFlagSubservice messageUpdateFavouriteMessageFlagService,
        IMessageUpdateStatusAsHiddenFlagSubservice messageUpdateStatusAsHiddenFlagService,
        IMessageUpdateLocationSubservice messageUpdateLocationService,
        IMessageSynchronizationSubservice messageSynchronizationSubservice,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
        INewsMessageClientNotifier newsMessageClientNotifier,
        IRoleConfigurationManager roleConfigurationManager,
        IMessageOperatingUserProvider messageOperatingUserProvider)
    {
        this.messageRepository = messageRepository;
        this.messageOperationContext = messageOperationContext;
        this.messageHistoryAddingSubservice = messageHistoryAddingSubservice;
        this.dataContextProvider = dataContextProvider;
        this.messageUpdateNewsMessageFlagService = messageUpdateNewsMessageFlagService;
        this.messageUpdateSituationReportFlagService = messageUpdateSituationReportFlagService;
        this.messageUpdatePressReleaseFlagService = messageUpdatePressReleaseFlagService;
        this.messageUpdateFavouriteMessageFlagService = messageUpdateFavouriteMessageFlagService;
        this.messageUpdateStatusAsHiddenFlagService = messageUpdateStatusAsHiddenFlagService;
        this.messageUpdateLocationService = messageUpdateLocationService;
        this.messageSynchronizationSubservice = messageSynchronizationSubservice;
        this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        this.newsMessageClientNotifier = newsMessageClientNotifier;
        this.messageOperatingUserProvider = messageOperatingUserProvider;
    }

    public async Task<OperationResultContract> UpdateNewsMessageFlag(MessageFlagUpdateContract updateContract)
    {
        // With using declarations, the two scopes are disposed in reverse order when the method
        // exits: the data-context scope first, then the synchronization scope. The same order
        // holds in every method below.
        using var scope = messageSynchronizationContextProvider.CreateSharedScope();
        using var sharedScope = dataContextProvider.CreateSharedDataContextScope();

        // UpdateForMessageGroup selects the group variant when true and the single-message variant
        // when false. MessageId, RoleId and FlagValue are passed through unchanged in both cases.
        var result = updateContract.UpdateForMessageGroup
            ? await messageUpdateNewsMessageFlagService.UpdateFlagValueForMessageGroup(updateContract.MessageId, updateContract.RoleId, updateContract.FlagValue)
            : await messageUpdateNewsMessageFlagService.UpdateFlagValue(updateContract.MessageId, updateContract.RoleId, updateContract.FlagValue);
        // A failed result is returned as it is, with no ticker notification and no synchronization
        // event, so other parties only hear about changes that were applied.
        if (result.Success)
        {
            // Ticker clients for the contract's mission are notified before the synchronization
            // event goes out. Only this flag and hiding trigger a ticker notification.
            await newsMessageClientNotifier.SendTickerMessagesChanged(updateContract.MissionId);
            await messageSynchronizationSubservice.PublishBasicUpdateFlagEvent(updateContract, SynchronizationEventType.Mission_Message_UpdateNewsMessageFlag);
        }

        return result;
    }

    public async Task<OperationResultContract> UpdateFavouriteMessageFlag(MessageFlagUpdateContract updateContract)
    {
        using var scope = messageSynchronizationContextProvider.CreateSharedScope();
        using var sharedScope = dataContextProvider.CreateSharedDataContextScope();

        // The favourite flag uses its own subservice methods and a dedicated publish call rather
        // than PublishBasicUpdateFlagEvent, so its event carries the contract through a separate
        // path.
        var result = updateContract.UpdateForMessageGroup
            ? await messageUpdateFavouriteMessageFlagService.UpdateFavouriteMessageFlagForMessageGroup(updateContract.MessageId, updateContract.RoleId, updateContract.FlagValue)
            : await messageUpdateFavouriteMessageFlagService.UpdateFavouriteMessageFlag(updateContract.MessageId, updateContract.RoleId, updateContract.FlagValue);
        if (result.Success)
        {
            await messageSynchronizationSubservice.PublishUpdateFavouriteMessageFlagEvent(updateContract);
        }

        return result;
    }

    public async Task<OperationResultContract> UpdatePressReleaseFlag(MessageFlagUpdateContract updateContract)
    {
        using var scope = messageSynchronizationContextProvider.CreateSharedScope();
        using var sharedScope = dataContextProvider.CreateSharedDataContextScope();

        // Same pattern as the news flag, but no ticker notification is sent; only the
        // synchronization event type differs.
        var result = updateContract.UpdateForMessageGroup
            ? await messageUpdatePressReleaseFlagService.UpdateFlagValueForMessageGroup(updateContract.MessageId, updateContract.RoleId, updateContract.FlagValue)
            : await messageUpdatePressReleaseFlagService.UpdateFlagValue(updateContract.MessageId, updateContract.RoleId, updateContract.FlagValue);
        if (result.Success)
        {
            await messageSynchronizationSubservice.PublishBasicUpdateFlagEvent(updateContract, SynchronizationEventType.Mission_Message_UpdatePressReleaseFlag);
        }

        return result;
    }

    public async Task<OperationResultContract> UpdateSituationReportFlag(MessageFlagUpdateContract updateContract)
    {
        using var scope = messageSynchronizationContextProvider.CreateSharedScope();
        using var sharedScope = dataContextProvider.CreateSharedDataContextScope();

        // Same pattern as the press-release flag; the event type is the only difference.
        var result = updateContract.UpdateForMessageGroup
            ? await messageUpdateSituationReportFlagService.UpdateFlagValueForMessageGroup(updateContract.MessageId, updateContract.RoleId, updateContract.FlagValue)
            : await messageUpdateSituationReportFlagService.UpdateFlagValue(updateContract.MessageId, updateContract.RoleId, updateContract.FlagValue);
        if (result.Success)
        {
            await messageSynchronizationSubservice.PublishBasicUpdateFlagEvent(updateContract, SynchronizationEventType.Mission_Message_UpdateSituationReportFlag);
        }

        return result;
    }

    public async Task<OperationResultContract> UpdateMessageLocation(MessageLocationUpdateContract updateContract)
    {
        using var scope = messageSynchronizationContextProvider.CreateSharedScope();
        using var sharedScope = dataContextProvider.CreateSharedDataContextScope();

        // Location has no group variant; the whole contract goes to the subservice, and the same
        // contract is published on success.
        var result = await messageUpdateLocationService.UpdateLocation(updateContract);
        if (result.Success)
        {
            await messageSynchronizationSubservice.PublishUpdateMessageLocationEvent(updateContract);
        }

        return result;
    }

    public async Task<OperationResultContract> HideMessage(MessageDeleteContract contract)
    {
        using var scope = messageSynchronizationContextProvider.CreateSharedScope();
        using var sharedScope = dataContextProvider.CreateSharedDataContextScope();

        // DeleteForMessageGroup chooses group or single hiding. The change is made by setting the
        // hidden status, but the event published on success is the delete event.
        var result = contract.DeleteForMessageGroup
            ? await messageUpdateStatusAsHiddenFlagService.UpdateStatusAsHiddenForMessageGroup(contract.MessageId, contract.RoleId)
            : await messageUpdateStatusAsHiddenFlagService.UpdateStatusAsHidden(contract.MessageId, contract.RoleId);
        if (result.Success)
        {
            // Hiding affects the ticker just as the news flag does, so ticker clients for the
            // mission are refreshed.
            await newsMessageClientNotifier.SendTickerMessagesChanged(contract.MissionId);
            await messageSynchronizationSubservice.PublishDeleteMessageEvent(contract);
        }

        return result;
    }

    /// <summary>
    /// Thin wrapper; all the work, including event publishing, happens in UpdateMessageStatus.
    /// </summary>
    public async Task<OperationResultContract> UpdateMessageStatusAsSent(Guid messageId)
    {
        return await UpdateMessageStatus(messageId, MessageStatusEnum.Sent);
    }

    /// <summary>
    /// Shares the same path as the Sent case; only the stored status differs.
    /// </summary>
    public async Task<OperationResultContract> UpdateMessageStatusAsNotDelivered(Guid messageId)
    {
        return await UpdateMessageStatus(messageId, MessageStatusEnum.NotDelivered);
    }

    /// <summary>
    /// Database writes happen inside a transaction. Modification information, the operation-context
    /// entry and the email-sent event all come after CommitAsync, so they are only reached once the
    /// writes are committed. Any exception skips them and propagates to the caller.
    /// </summary>
    private async Task<OperationResultContract> UpdateMessageStatus(Guid messageId, MessageStatusEnum messageStatus)
    {
        using var scope = messageSynchronizationContextProvider.CreateSharedScope();
        using var sharedScope = dataContextProvider.CreateSharedDataContextScope();
        // The transaction is created outside the try, so the finally block covers only failures
        // that happen after it exists.
        var transactionScope = dataContextProvider.CreateTransactionScope();
        try
        {
            var message = await messageRepository.GetSingleByIdAsync(messageId);
            message.Status = messageStatus;
            // The returned instance replaces the local message, and that instance is what gets
            // saved and used for history and modification information.
            message = messageSynchronizationContextProvider.GetContext(true).ApplyTemplateIfNecessary(message);
            await messageRepository.UpdateAsync(message);
            var messageOperatingUser = await messageOperatingUserProvider.Get();
            // History records the status value just assigned, together with the operating user
            // fetched on the line above.
            await messageHistoryAddingSubservice.Add(message.Id, message.Status, messageOperatingUser);
            await transactionScope.CommitAsync();
            // Runs after the commit so the synchronization context only records modifications that
            // were persisted. Site and mission identifiers come from the loaded message.
            messageSynchronizationContextProvider.GetContext(true).AddModificationInformation(message.Id, message.DateModified, typeof(Message), message.SiteId, message.MissionId);
            await messageOperationContext.Add(messageId, ActionTypeEnum.Update, MessageChangeTypeEnum.Status);
            // The email-sent event is published for both Sent and NotDelivered, because both
            // wrappers come through here.
            await messageSynchronizationSubservice.PublishEmailMessageSentEvent(messageId);
        }
        finally
        {
            // Disposes the transaction on both the committed and the exception path.
            if (transactionScope is not null)
                await transactionScope.DisposeAsync();
        }

        // Always reports success with an empty message; failures appear only as exceptions, never
        // as a false result.
        return new OperationResultContract(true, "");
    }
}
