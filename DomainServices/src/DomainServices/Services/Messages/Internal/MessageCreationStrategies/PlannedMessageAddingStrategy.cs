/*
 * Adds a planned message. CanBeApplied picks this strategy when the DTO reports IsPlanned, and
 * AddMessage checks the caller's role before delegating to AddNewPlannedMessage. That method
 * resolves the sender, receivers and CC receivers through subservices and builds an
 * AddPlannedMessageDto. Inside one transaction scope, it hard-deletes any planned message whose id
 * the DTO carries, then adds the new one and commits, so an edit is carried out as a replacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Exceptions;
using DomainModel;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageAddingStrategies;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;

namespace DomainServices.Services.Messages.Internal.MessageCreationStrategies;

internal class PlannedMessageAddingStrategy(
   IDataContextProvider<DataEntitiesContext> dataContextProvider,
   IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
   IMessageReceiverSubservice messageReceiverSubservice,
   IMessageSenderSubservice messageSenderSubservice,
   IUserSessionManager userSessionManager,
   IPlannedMessageAddingSubservice plannedMessageAddingSubservice,
   IPlannedMessageDeletingSubservice plannedMessageDeletingSubservice
   ) : IMessageAddingStrategy
{
   public bool CanBeApplied(AddMessageDto addMessageDto)
   {
      if (addMessageDto == null)
         throw new ArgumentNullException(nameof(addMessageDto));

      return addMessageDto.IsPlanned();
   }

   public async Task<Contracts.Messages.AddMessageResultContract> AddMessage(AddMessageDto messageDto, Guid activeRoleId)
   {
      if (messageDto == null)
         throw new ArgumentNullException(nameof(messageDto));

      var currentUserSession = await userSessionManager.GetCurrentUserSession();
      // createIfNecessary is false, so no synchronization context is created just for this check.
      // With no context, the ?. yields null, which is not true, so the active-role check applies;
      // it is skipped only while an existing context is handling a synchronization event.
      if (messageSynchronizationContextProvider.GetContext(createIfNecessary: false)?.IsHandlingSynchronizationEvent != true &&
          !currentUserSession.HasActiveRole(activeRoleId))
         throw new ForbiddenOperationException();

      return await AddNewPlannedMessage(messageDto, activeRoleId);
   }

   /// <summary>
   /// This method does no role check of its own; AddMessage performs it before calling here.
   /// </summary>
   public async Task<Contracts.Messages.AddMessageResultContract> AddNewPlannedMessage(AddMessageDto messageDto, Guid activeRoleId)
   {
      var currentUserSession = await userSessionManager.GetCurrentUserSession();
      // senderDto is null when the DTO carries no Sender.
      var senderDto = await GetSender(messageDto, currentUserSession);
      var originalSender = senderDto;

      //set the sender if not available
      if (senderDto?.RoleId.HasValue != true)
      {
         // Only OriginalSender is replaced here, built from the active role and the session's
         // department station. CurrentSender below still receives senderDto, which may be null or
         // have no role.
         originalSender = await messageSenderSubservice.CreateMessageSender(new CreateMessageSenderDto
         {
            RoleId = activeRoleId,
            DepartmentId = currentUserSession.DepartmentStationId,
         });
      }

      // Receivers are resolved one after another, and each requested receiver may expand into
      // several MessageReceiverDto entries.
      var receivers = await GetReceivers(messageDto, currentUserSession);
      var ccReceivers = await GetCCReceivers(messageDto, currentUserSession);

      // PlannedAt is unwrapped with .Value, so a DTO without it throws InvalidOperationException
      // here, before any transaction is opened.
      var addMessageDto = new AddPlannedMessageDto
      {
         PlannedMessageId = messageDto.PlannedMessageId,
         IsNote = messageDto.IsNote,
         Status = messageDto.Status,
         Accuracy = messageDto.Accuracy,
         AlarmAt = messageDto.AlarmAt,
         Direction = messageDto.Direction,
         MapAddress = messageDto.MapAddress,
         MapLatitude = messageDto.MapLatitude,
         MapLongitude = messageDto.MapLongitude,
         MessageSubTypeId = messageDto.MessageSubTypeId,
         MessageTypeId = messageDto.MessageTypeId,
         MissionId = messageDto.MissionId,
         PlannedAt = messageDto.PlannedAt.Value,
         Priority = messageDto.Priority,
         Text = messageDto.Text,
         TransportWay = messageDto.TransportWay,
         OriginalSender = originalSender,
         CurrentSender = senderDto,
         Receivers = receivers,
         CCReceivers = ccReceivers,
         Attachments = messageDto.Attachments,
      };

      // The scope is disposed when the method returns. CommitAsync is reached only if both the
      // delete and the add complete without throwing.
      using var dataContext = dataContextProvider.CreateTransactionScope();

      // A PlannedMessageId marks an edit: the old planned message is hard-deleted before the new
      // one is added. The ids of the new message's attachment archive files are passed as
      // exclusions from archive deletion, because the new message still refers to them. The Select
      // is lazy and would throw if Attachments were null.
      if (messageDto.PlannedMessageId.HasValue)
      {
         await plannedMessageDeletingSubservice.DeletePlannedMessage(new Contracts.Messages.DeletePlannedMessageContract
         {
            RoleId = activeRoleId,
            MissionId = messageDto.MissionId,
            PlannedMessageId = messageDto.PlannedMessageId,
            IsHardDelete = true,
            IdsToSkipDeletionFromDocumentArchive = messageDto.Attachments.Select(x => x.DocumentArchiveFileId),
         });
      }

      // The result reports the id returned by the adding subservice.
      var id = await plannedMessageAddingSubservice.AddPlannedMessage(addMessageDto);

      await dataContext.CommitAsync();

      return new Contracts.Messages.AddMessageResultContract
      {
         Success = true,
         Id = id,
      };
   }

   /// <summary>
   /// Returns null when no Sender is given; otherwise the sender's department is always the
   /// session's department station, not a value from the DTO.
   /// </summary>
   private async Task<MessageSenderDto> GetSender(AddMessageDto messageDto, Contracts.Security.UserSessionContract currentUserSession)
   {
      return messageDto.Sender == null
         ? null
         : await messageSenderSubservice.CreateMessageSender(new CreateMessageSenderDto
         {
            RoleId = messageDto.Sender.RoleId,
            OrganogramAreaId = messageDto.Sender.OrganogramAreaId,
            Text = messageDto.Sender.Text,
            MissionResourceId = messageDto.Sender.MissionResourceId,
            DepartmentId = currentUserSession.DepartmentStationId,
         });
   }

   /// <summary>
   /// A receiver without a DepartmentId falls back to the session's department station. For
   /// example, a receiver with DepartmentId null from a session at station 7 is created with
   /// DepartmentId 7. Every match the subservice returns is appended in input order.
   /// </summary>
   private async Task<IEnumerable<MessageReceiverDto>> GetReceivers(AddMessageDto messageDto, Contracts.Security.UserSessionContract currentUserSession)
   {
      var receivers = new List<MessageReceiverDto>();
      foreach (var receiver in messageDto.Receivers)
      {
         var createMessageReceiversDto = new CreateMessageReceiversDto
         {
            OrganogramAreaId = receiver.OrganogramAreaId,
            ReceiverGroupId = receiver.ReceiverGroupId,
            RoleId = receiver.RoleId,
            Text = receiver.Text,
            MissionResourceId = receiver.MissionResourceId,
            DepartmentId = receiver.DepartmentId ?? currentUserSession.DepartmentStationId,
            SenderDepartmentId = receiver.SenderDepartmentId,
         };
         receivers.AddRange(await messageReceiverSubservice.CreateMatchingMessageReceivers(createMessageReceiversDto));
      }

      return receivers;
   }

   /// <summary>
   /// CC entries copy only group, role and department and are flagged IsCC. Organogram area, text,
   /// mission resource and sender department are not passed on, unlike in GetReceivers.
   /// </summary>
   private async Task<IEnumerable<MessageReceiverDto>> GetCCReceivers(AddMessageDto messageDto, Contracts.Security.UserSessionContract currentUserSession)
   {
      var ccReceivers = new List<MessageReceiverDto>();
      foreach (var ccReceiver in messageDto.CCReceivers)
      {
         var createMessageReceiversDto = new CreateMessageReceiversDto
         {
            ReceiverGroupId = ccReceiver.ReceiverGroupId,
            RoleId = ccReceiver.RoleId,
            DepartmentId = ccReceiver.DepartmentId ?? currentUserSession.DepartmentStationId,
            IsCC = true,
         };
         ccReceivers.AddRange(await messageReceiverSubservice.CreateMatchingMessageReceivers(createMessageReceiversDto));
      }

      return ccReceivers;
   }
}
