/*
 * Sends victims reports and victims transport reports as messages, and reads the data for a
 * single-victim report. Both send methods reject a null contract, open a transaction, create one
 * message per matching receiver under a shared group key, then create automatic copies of those
 * messages and commit. If an exception occurs before CommitAsync, the transaction is disposed
 * without being committed. GetVictimsReportData loads one victim with its sector and triage
 * collection point and flattens it into a report contract.
 */
using System;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Interfaces.Victims;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Victims;

internal class VictimsReportSubservice : IVictimsReportSubservice
{
    private readonly Framework.DataAccess.DataContext.IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider;
    private readonly DomainServices.Security.Sessions.IUserSessionManager userSessionManager;
    private readonly DomainServices.Interfaces.Messages.Internal.IMessageSenderSubservice messageSenderSubservice;
    private readonly DomainServices.Interfaces.Messages.Internal.IMessageReceiverSubservice messageReceiverSubservice;
    private readonly DomainServices.Interfaces.Messages.Internal.IMessageCreationSubservice messageCreationSubservice;
    private readonly DomainServices.Interfaces.Messages.Internal.IMessageAutomaticCopySubservice messageAutomaticCopySubservice;
    private readonly Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.Victim> victimRepository;
    private readonly DomainServices.Interfaces.Synchronization.Messages.IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

    public VictimsReportSubservice(Framework.DataAccess.DataContext.IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider, DomainServices.Security.Sessions.IUserSessionManager userSessionManager, DomainServices.Interfaces.Messages.Internal.IMessageSenderSubservice messageSenderSubservice, DomainServices.Interfaces.Messages.Internal.IMessageReceiverSubservice messageReceiverSubservice, DomainServices.Interfaces.Messages.Internal.IMessageCreationSubservice messageCreationSubservice, DomainServices.Interfaces.Messages.Internal.IMessageAutomaticCopySubservice messageAutomaticCopySubservice, Framework.DataAccess.DataContext.Repositories.IRepository<DomainModel.Entitites.Victim> victimRepository, DomainServices.Interfaces.Synchronization.Messages.IMessageSynchronizationContextProvider messageSynchronizationContextProvider)
    {
        this.dataContextProvider = dataContextProvider;
        this.userSessionManager = userSessionManager;
        this.messageSenderSubservice = messageSenderSubservice;
        this.messageReceiverSubservice = messageReceiverSubservice;
        this.messageCreationSubservice = messageCreationSubservice;
        this.messageAutomaticCopySubservice = messageAutomaticCopySubservice;
        this.victimRepository = victimRepository;
        this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
    }

    /// <summary>
    /// Both report kinds follow the same path and differ only in the message category passed down.
    /// </summary>
    public async System.Threading.Tasks.Task SendVictimsReport(DomainServices.Contracts.Victims.SendVictimsReportContract contract)
    {
        if (contract == null)
        {
            throw new System.ArgumentNullException("contract");
        }
        using Microsoft.EntityFrameworkCore.Storage.IDbContextTransaction scope = dataContextProvider.CreateTransactionScope();
        // Automatic copies are made from the ids of the messages just created, inside the same
        // transaction, so both are committed together by the CommitAsync that follows.
        await CreateAutomaticCopies(await CreateMessagesToReceivers(contract, MessageCategoryEnum.VictimsReport));
        await scope.CommitAsync();
    }

    public async System.Threading.Tasks.Task SendVictimsTransportReport(DomainServices.Contracts.Victims.SendVictimsReportContract contract)
    {
        if (contract == null)
        {
            throw new System.ArgumentNullException("contract");
        }
        using Microsoft.EntityFrameworkCore.Storage.IDbContextTransaction scope = dataContextProvider.CreateTransactionScope();
        await CreateAutomaticCopies(await CreateMessagesToReceivers(contract, MessageCategoryEnum.VictimsTransportReport));
        await scope.CommitAsync();
    }

    private async System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<System.Guid>> CreateMessagesToReceivers(DomainServices.Contracts.Victims.SendVictimsReportContract contract, global::Common.Enums.EntityEnums.MessageCategoryEnum category)
    {
        // One group key is shared by every message created for this report.
        System.Guid messageGroupKey = System.Guid.NewGuid();
        DomainServices.Contracts.Security.UserSessionContract currentUserSession = await userSessionManager.GetCurrentUserSession();
        // The role check runs only when GetContext returns a non-null context whose
        // IsHandlingSynchronizationEvent is false. A null context gives null == false, which is
        // false, so the check is skipped. When the check does run, SenderRoleId.Value throws
        // InvalidOperationException if SenderRoleId is null.
        if (messageSynchronizationContextProvider.GetContext(false)?.IsHandlingSynchronizationEvent == false && !System.Linq.Enumerable.Any(currentUserSession.ActiveRoles, (MiviZo.Infrastructure.UserSession.Contracts.UserActiveRoleContract r) => r.RoleId == contract.SenderRoleId.Value))
        {
            throw new global::Common.Exceptions.ValidationErrorException(new global::Common.ValidationError
            {
                MemberName = "SenderRoleId",
                ClientMessage = new global::Common.TranslatedClientMessage("Common_UserIsNoLongerInSelectedRole")
            });
        }
        // Only the role comes from the contract; the sender's department is always the current
        // session's department station.
        DomainServices.Dto.Messages.CreateMessageSenderDto createSenderDto = new DomainServices.Dto.Messages.CreateMessageSenderDto
        {
            RoleId = contract.SenderRoleId,
            DepartmentId = currentUserSession.DepartmentStationId
        };
        DomainServices.Dto.Messages.Process.MessageSenderDto sender = await messageSenderSubservice.CreateMessageSender(createSenderDto);
        System.Collections.Generic.List<System.Guid> createdMessagesIds = new System.Collections.Generic.List<System.Guid>();
        // Each receiver contract may expand to zero or more matching receivers, and each match
        // gets its own message. For example, two receivers matching 3 and 0 receivers yield 3
        // messages.
        foreach (DomainServices.Contracts.Victims.VictimsReportReceiverContract receiver in contract.Receivers)
        {
            DomainServices.Dto.Messages.CreateMessageReceiversDto createMessageReceiversDto = new DomainServices.Dto.Messages.CreateMessageReceiversDto
            {
                MissionResourceId = receiver.MissionResourceId,
                ReceiverGroupId = receiver.ReceiverGroupId,
                RoleId = receiver.RoleId,
                DepartmentId = ((receiver.DepartmentId != null) ? receiver.DepartmentId : currentUserSession.DepartmentStationId)
            };
            foreach (DomainServices.Dto.Messages.Receivers.MessageReceiverDto matchingReceiver in await messageReceiverSubservice.CreateMatchingMessageReceivers(createMessageReceiversDto))
            {
                DomainServices.Dto.Messages.MessageDto messageDto = new DomainServices.Dto.Messages.MessageDto
                {
                    MessageGroupKey = messageGroupKey,
                    Receiver = matchingReceiver,
                    Sender = sender,
                    MissionId = contract.MissionId
                };
                // The text is the generated message, a newline, then the user message, with
                // trailing whitespace trimmed. For example, an empty user message leaves only the
                // generated text, without the newline.
                messageDto.Text = string.Join(Environment.NewLine, contract.GeneratedMessage, contract.UserMessage).TrimEnd();
                // Ids are collected in creation order and returned so the caller can create the
                // automatic copies.
                createdMessagesIds.Add(await messageCreationSubservice.CreateMessage(category, messageDto));
            }
        }
        return createdMessagesIds;
    }

    /// <summary>
    /// Passes every created message id to the copy subservice in one call.
    /// </summary>
    private async System.Threading.Tasks.Task CreateAutomaticCopies(System.Collections.Generic.IEnumerable<System.Guid> messageIds)
    {
        await messageAutomaticCopySubservice.CreateAutomaticMessageCopies(messageIds);
    }

    public async System.Threading.Tasks.Task<DomainServices.Contracts.Victims.SingleVictimReportDataContract> GetVictimsReportData(System.Guid victimId)
    {
        // SingleAsync throws unless exactly one victim has victimId. Only Sector and
        // CollectionPointTriage are added as Includes.
        Victim entity = await Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.SingleAsync(Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.Include(Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.Include(victimRepository.GetAll(), (Victim v) => v.Sector), (Victim v) => v.CollectionPointTriage), (Victim v) => v.Id == victimId);
        // IsTransportUrgent is true only for the TopPriority transport type, and IsChild is
        // derived from AgeEnum by the helper. Navigations that are null produce null names through
        // the ?. operator.
        return new DomainServices.Contracts.Victims.SingleVictimReportDataContract
        {
            NumberPrefix = entity.NumberPrefix,
            Number = entity.Number,
            TriageLocation = entity.CollectionPointTriage?.Name,
            Triage = new global::Common.Enums.EnumContract<global::Common.Enums.EntityEnums.VictimTriageEnum>(entity.TriageEnum),
            TriageDate = entity.TriageDate,
            Gender = global::Common.Enums.EnumContract<global::Common.Enums.EntityEnums.GenderEnum>.Get(entity.GenderEnum),
            IsChild = VictimGenderEnumHelper.GetIsChild(entity.AgeEnum),
            IsTransportUrgent = (entity.TransportTypeEnum == global::Common.Enums.EntityEnums.VictimTransportTypeEnum.TopPriority),
            SectorName = entity.Sector?.Name,
            TransportResource = entity.TransportResource?.Name,
            TransportDestination = entity.Destination,
            FoundLocation = entity.MapAddress,
            LocationSymbol = global::Common.Enums.EnumContract<global::Common.Enums.EntityEnums.TimelineLocationSymbolEnum>.Get(entity.TimelineLocationSymbolEnum),
            LastName = entity.LastName,
            FirstName = entity.FirstName,
            DateOfBirth = entity.DateOfBirth
        };
    }
}
