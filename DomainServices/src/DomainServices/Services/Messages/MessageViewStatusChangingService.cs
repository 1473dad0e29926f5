/*
 * Marks a message as viewed on behalf of a caller's role. A strategy chosen by the message's
 * category decides whether the change is allowed and which view status results. MessageViewed
 * reads the caller's role flags and loads a small projection of the message to check permission.
 * If allowed, it updates the message, writes a history entry and commits in one transaction. Only
 * after the commit does it record synchronization data, log an operation entry and publish a
 * viewed event, all inside shared synchronization and data-context scopes.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageViewing;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Security.Roles;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace DomainServices.Services.Messages;

internal class MessageViewStatusChangingService : IMessageViewStatusChangingService
{
    private readonly IRepository<Message> messageRepository;
    private readonly IMessageOperationContext messageOperationContext;
    private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
    private readonly IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider;
    private readonly IMessageSynchronizationSubservice messageSynchronizationSubservice;
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
    private readonly IRoleConfigurationManager roleConfigurationManager;
    /// <summary>
    /// Injected strategies; GetStrategy picks one per call by category, falling back to the one
    /// flagged as default.
    /// </summary>
    private readonly IEnumerable<IMessageViewStatusChangingStrategy> messageMarkedAsViewedStrategies;
    private readonly IMessageOperatingUserProvider messageOperatingUserProvider;

    public MessageViewStatusChangingService(
        IRepository<Message> messageRepository,
        IMessageOperationContext messageOperationContext,
        IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
        IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider,
        IMessageSynchronizationSubservice messageSynchronizationSubservice,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
        IRoleConfigurationManager roleConfigurationManager,
        IEnumerable<IMessageViewStatusChangingStrategy> messageMarkedAsViewedStrategies,
        IMessageOperatingUserProvider messageOperatingUserProvider)
    {
        this.messageRepository = messageRepository;
        this.messageOperationContext = messageOperationContext;
        this.messageHistoryAddingSubservice = messageHistoryAddingSubservice;
        this.dataContextProvider = dataContextProvider;
        this.messageSynchronizationSubservice = messageSynchronizationSubservice;
        this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        this.roleConfigurationManager = roleConfigurationManager;
        this.messageMarkedAsViewedStrategies = messageMarkedAsViewedStrategies;
        this.messageOperatingUserProvider = messageOperatingUserProvider;
    }

    public async Task<OperationResultContract> MessageViewed(MessageViewedContract contract)
    {
        var roleConfigurations = await this.roleConfigurationManager.GetRoleConfigurations();
        var roleId = contract.RoleId;
        // A null RoleId leaves all three flags false without reading the configurations; otherwise
        // each flag comes from the configuration entry for that role id.
        var isUserQualityManager = roleId is not null && roleConfigurations[roleId.Value].IsQualityManager;
        var isUserAssistant = roleId is not null && roleConfigurations[roleId.Value].IsAssistant;
        var isUserRadio = roleId is not null && roleConfigurations[roleId.Value].IsRadio;

        // Using declarations keep both shared scopes open until the method returns, so they cover
        // the projection query, the transaction and the post-commit steps.
        using var synchronizationScope = this.messageSynchronizationContextProvider.CreateSharedScope();
        using var dataContextScope = this.dataContextProvider.CreateSharedDataContextScope();

        // Only the receiver and sender role ids and the category are projected, enough for the
        // permission check without loading the full entity.
        var x = await this.messageRepository.GetAll()
            .Where(x => x.Id == contract.MessageId)
            .Select(x => new
            {
                ReceiverRoleId = x.Receiver!.RoleId,
                SenderRoleId = x.Sender!.RoleId,
                x.Category,
            })
            .FirstOrDefaultAsync();
        // An unknown MessageId makes the projection null, and this dereference throws.
        var messageCategory = x!.Category;
        var strategy = this.GetStrategy(messageCategory);

        // When the strategy refuses, nothing is written or published and an unsuccessful result is
        // returned.
        if (strategy.CanChange(contract.IsExecutedAsResultOfReceivingEmail, isUserQualityManager, isUserAssistant, isUserRadio, contract.RoleId, messageReceiverRoleId: x.ReceiverRoleId))
        {
            // Disposed by await using when the block exits; changes become durable only through
            // CommitAsync below.
            await using IDbContextTransaction? transaction = this.dataContextProvider.CreateTransactionScope();

            // Reloads the full entity so it can be modified and saved.
            var message = await this.messageRepository.GetSingleByIdAsync(contract.MessageId);
            // The current ViewStatus is passed in, so the strategy can derive the new status from
            // the old one.
            message.ViewStatus = strategy.GetViewStatus(contract.IsExecutedAsResultOfReceivingEmail, isUserQualityManager, isUserAssistant,
                isUserRadio, contract.RoleId, messageReceiverRoleId: x.ReceiverRoleId, message.ViewStatus);
            // The call may return a different instance, so the result replaces message before
            // history and update use it.
            message = this.messageSynchronizationContextProvider.GetContext(true).ApplyTemplateIfNecessary(message);

            var operatingUser = await this.messageOperatingUserProvider.Get();
            // History is written inside the same transaction as the update, with the message's
            // status and new view status.
            await this.messageHistoryAddingSubservice.Add(message.Id, message.Status, message.ViewStatus, operatingUser);

            await this.messageRepository.UpdateAsync(message);
            await transaction!.CommitAsync();

            // Runs after the commit, so synchronization data is recorded only for a saved change.
            this.messageSynchronizationContextProvider.GetContext(true).AddModificationInformation(message.Id, message.DateModified, typeof(Message), message.SiteId, message.MissionId);

            // The operation entry and viewed event also follow the commit, so listeners never see
            // an uncommitted change.
            await this.messageOperationContext.Add(contract.MessageId, ActionTypeEnum.Update, MessageChangeTypeEnum.MarkedAsViewed);
            await this.messageSynchronizationSubservice.PublishMessageViewedEvent(contract);

            return new OperationResultContract(success: true, "");
        }

        return new OperationResultContract(success: false, "");
    }

    private IMessageViewStatusChangingStrategy GetStrategy(MessageCategoryEnum messageCategory)
    {
        // If several strategies share a category, the first one in the injected order wins.
        var matchingStrategy = this.messageMarkedAsViewedStrategies.Where(x => x.MessageCategory == messageCategory).FirstOrDefault();

        return matchingStrategy ?? this.messageMarkedAsViewedStrategies.Where(x => x.IsDefault).FirstOrDefault()!;
    }
}
