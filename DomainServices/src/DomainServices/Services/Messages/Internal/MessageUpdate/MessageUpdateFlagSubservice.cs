/*
 * Base for subservices that change one boolean flag on Message entities. Derived classes supply
 * the permission check, the change type to report and the flag assignment itself. For child
 * messages whose category is in CategoriesThatUseMainMessageFlags, the flag is applied to the
 * parent ("main") message instead. The group variant sets the flag on one chosen message of the
 * group and clears it on all others inside a transaction, then reports the changes after commit.
 * Each changed message is saved through the synchronization context's template step and logged as
 * modified; IsFeatureUnlocked is the permission helper that derived classes call.
 */
using Common.Enums.EntityEnums;
using Common.Roles;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Roles;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageUpdate;
using DomainServices.Interfaces.Synchronization.Messages;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;
using DomainModel.Security;

namespace DomainServices.Services.Messages.Internal.MessageUpdate;

internal abstract class MessageUpdateFlagSubservice : IMessageUpdateFlagSubservice
{
    private readonly IRepository<Message> messageRepository;
    private readonly IMessageOperationContext messageOperationContext;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IOverviewMessageGroupService overviewMessageGroupService;
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
    private readonly ICachedRoleFunctionsProviderSubservice cachedRoleFunctionsProviderSubservice;
    private readonly ISecurityContextProvider securityContextProvider;

    /// <summary>
    /// Only children of these categories are redirected to their parent by GetMainMetaMessage;
    /// children of any other category keep their own flag.
    /// </summary>
    public static readonly MessageCategoryEnum[] CategoriesThatUseMainMessageFlags =
    [
        MessageCategoryEnum.Message,
        MessageCategoryEnum.Note,
        MessageCategoryEnum.InformationNote
    ];

    protected abstract MessageChangeTypeEnum MessageChangeType { get; }

    public abstract Task<bool> CanUpdateFlag(Guid? roleId);
    /// <summary>
    /// Must return whether the value actually changed. False makes UpdateMessage skip the save, the
    /// synchronization record and, in the callers, the change notification.
    /// </summary>
    protected abstract bool UpdateFlagValue(ref Message message, bool flagValue);

    protected MessageUpdateFlagSubservice(IRepository<Message> messageRepository,
        IRepository<Role> roleRepository,
        IMessageOperationContext messageOperationContext,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IOverviewMessageGroupService overviewMessageGroupService,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
        ICachedRoleFunctionsProviderSubservice cachedRoleFunctionsProviderSubservice,
        ISecurityContextProvider securityContextProvider)
    {
        this.messageRepository = messageRepository;
        this.messageOperationContext = messageOperationContext;
        this.dataContextProvider = dataContextProvider;
        this.overviewMessageGroupService = overviewMessageGroupService;
        this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        this.cachedRoleFunctionsProviderSubservice = cachedRoleFunctionsProviderSubservice;
        this.securityContextProvider = securityContextProvider;
    }

    /// <summary>
    /// msg is the main message for the requested id. When it was redirected to a parent and the
    /// group is non-empty, the first group id holds the flag; otherwise msg itself does. Example:
    /// child C of parent P, with the group listed as G1, G2, P. The flag is set on G1 and cleared
    /// on G2 and P.
    /// </summary>
    public async Task<OperationResultContract> UpdateFlagValueForMessageGroup(Guid messageId, Guid? roleId, bool flagValue)
    {
        if (!await CanUpdateFlag(roleId))
            return new OperationResultContract(false, "");

        var originalMsgId = messageId;
        await using var transactionScope = dataContextProvider.CreateTransactionScope();
        var msg = await GetMainMetaMessage(messageId);
        var messageIds = await overviewMessageGroupService.GetIdsOfAllMessagesBelongingToGroups(msg);

        if (msg.Id != messageId && messageIds.Count > 0)
        {
            messageId = messageIds.FirstOrDefault();
        }
        else
        {
            messageId = msg.Id;
        }

        var flagsRemoved = new List<Guid>();
        var updatedMainMessage = false;

        // Only messages whose ids are in the group set are loaded, so the main message is changed
        // only if the lookup included it.
        foreach (var message in await messageRepository.GetMany(x => messageIds.Contains(x.Id)).ToListAsync())
        {
            if (message.Id != messageId)
            {
                if (await UpdateMessage(message, false))
                    flagsRemoved.Add(message.Id);
            }
            else
            {
                updatedMainMessage = await UpdateMessage(message, flagValue);
            }
        }

        // Notifications are added after commit and only for messages whose flag actually changed.
        // Cleared messages are reported together as one batch with false.
        await transactionScope.CommitAsync();

        if (flagsRemoved.Count > 0)
            await messageOperationContext.Add(flagsRemoved, MessageChangeType, false);

        if (updatedMainMessage)
            await messageOperationContext.Add(messageId, MessageChangeType, flagValue);

        return new OperationResultContract(true, "");
    }

    /// <summary>
    /// When the id was redirected to a parent, the change is reported for both the parent and the
    /// requested child. If the flag already had this value, success is returned with no save and no
    /// notification.
    /// </summary>
    public async Task<OperationResultContract> UpdateFlagValue(Guid messageId, Guid? roleId, bool flagValue)
    {
        if (!await CanUpdateFlag(roleId))
            return new OperationResultContract(false, "");

        var message = await GetMainMetaMessage(messageId);

        var didUpdate = await UpdateMessage(message, flagValue);
        if (!didUpdate)
            return new OperationResultContract(true, "");

        await messageOperationContext.Add(message.Id, MessageChangeType, flagValue);

        if (messageId != message.Id)
            await messageOperationContext.Add(messageId, MessageChangeType, flagValue);

        return new OperationResultContract(true, "");
    }

    /// <summary>
    /// Follows the parent link one level only: a parent is returned as it is, even if it has a
    /// parent of its own.
    /// </summary>
    private async Task<Message> GetMainMetaMessage(Guid messageId)
    {
        var msg = await messageRepository.GetSingleByIdAsync(messageId);
        if (msg.ParentMessageId == null || !CategoriesThatUseMainMessageFlags.Contains(msg.Category))
            return msg;

        var mainMessageId = msg.ParentMessageId ?? messageId;
        var mainMessage = await messageRepository.GetSingleByIdAsync(mainMessageId);
        return mainMessage;
    }

    /// <summary>
    /// Returns true only when the flag changed and the entity was saved. The template step may
    /// return another instance, and that instance is saved and logged.
    /// </summary>
    private async Task<bool> UpdateMessage(Message message, bool flagValue)
    {
        if (!UpdateFlagValue(ref message, flagValue))
            return false;

        message = messageSynchronizationContextProvider.GetContext().ApplyTemplateIfNecessary(message);
        await messageRepository.UpdateAsync(message);
        messageSynchronizationContextProvider.GetContext().AddModificationInformation(message.Id,
            message.DateModified,
            typeof(Message),
            message.SiteId,
            message.MissionId);

        return true;
    }

    /// <summary>
    /// Checked in order: while a synchronization event is being handled, access is granted; a
    /// mobile user is granted; a null role is denied. Any other role is checked against its cached
    /// function bitmask. Example: if the role's functions include the requested bit, the AND is
    /// non-zero and access is granted. A null synchronization context counts as not handling an
    /// event.
    /// </summary>
    protected async Task<bool> IsFeatureUnlocked(Guid? roleId, RoleFunctionEnum function)
    {
        if (messageSynchronizationContextProvider.GetContext(false)?.IsHandlingSynchronizationEvent ?? false  )
        {
            return true;
        }

        if (securityContextProvider.Get().TypeOfUser == TypeOfUserEnum.Mobile)
        {
            return true;
        }
        
        if (roleId == null)
        {
            return false;
        }

        var roleFunctions = await cachedRoleFunctionsProviderSubservice.GetFunctions(roleId);
        var shouldBeUnlocked = (roleFunctions & function) != 0;

        return shouldBeUnlocked;
    }
}
