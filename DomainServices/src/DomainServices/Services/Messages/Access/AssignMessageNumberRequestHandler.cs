/*
 * Assigns a sequence number to one message as a job item handler. Handle picks which numbers to
 * set from the site's synchronization role and whether the request already carries a global
 * number. It then loads and checks the message's key fields. Inside a transaction it computes the
 * next number, or takes the incoming global number, and writes it to the global column, the local
 * column or both. A child message's number is prefixed with its parent's local number, and any
 * exception is logged and returned as an unsuccessful result.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Extensions;
using Common.Logging;
using DomainModel;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Container.MessageNumbering;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Access;

internal class AssignMessageNumberRequestHandler(
    ISynchronizationSettingsService synchronizationSettingsService,
    IRepository<Message> messageRepository, 
    IDataContextProvider<DataEntitiesContext> dataContextProvider,
    ILogger logger) : IJobItemHandler<AssignMessageNumberRequestDto, AssignMessageNumberResultDto>
{
    public async Task<AssignMessageNumberResultDto> Handle(AssignMessageNumberRequestDto request)
    {
        try
        {
            var isGlobalNumberSetter = SynchronizationRoleEnumHelper.IsGlobalNumberSetter(synchronizationSettingsService.GetSynchronizationRole());
            // A site that does not set global numbers but receives one is applying a number that
            // arrived through synchronization.
            var isFromSynchronizationEvent = !isGlobalNumberSetter && !string.IsNullOrEmpty(request.GlobalNumber);
            // Three cases follow. A global setter writes the same new number to both columns. A
            // non-setter with no incoming number writes only a new local number. A non-setter with
            // an incoming number copies it into the global column only.
            var shouldSetGlobalNumber = isGlobalNumberSetter || isFromSynchronizationEvent;
            var shouldSetLocalNumber = !isFromSynchronizationEvent;

            var messageInformation = await GetMessageInformation(request.MessageId);
            
            // Throws on a missing message, a missing mission or a number that is already present,
            // so the catch below returns a failure before any transaction is opened.
            ValidateMessageInformation(request.MessageId, messageInformation, shouldSetGlobalNumber, shouldSetLocalNumber);

            using var transaction = dataContextProvider.CreateTransactionScope();

            // The null-forgiving MissionId is backed by the mission check in
            // ValidateMessageInformation.
            var number = !isFromSynchronizationEvent ?  await GetMessageNumber(messageInformation.Id, messageInformation.MissionId!.Value,messageInformation.ParentMessageId, shouldSetGlobalNumber)
                : request.GlobalNumber!;
            
            await UpdateMessage(messageInformation.Id, number, shouldSetGlobalNumber, shouldSetLocalNumber);

            // Committed only after the update succeeds, so the number lookup and the write finish
            // together.
            await transaction.CommitAsync();
            
            return new AssignMessageNumberResultDto()
            {
                Success = true,
                GlobalNumber = shouldSetGlobalNumber ? number : messageInformation.GlobalNumber,
                LocalNumber = shouldSetLocalNumber ? number : messageInformation.LocalNumber,
                MessageId = messageInformation.Id,
                MissionId = messageInformation.MissionId,
                SiteId = messageInformation.SiteId
            };
        }
        catch (Exception exception)
        {
            logger.Error(exception);
            // A failure result carries only the ids from the request and no numbers.
            return new AssignMessageNumberResultDto
            {
                Success = false,
                MessageId = request.MessageId,
                SiteId = request.SiteId
            };
        }
    }

    private async Task<string> GetMessageNumber(Guid messageId, Guid missionId, Guid? parentMessageId, bool setGlobalNumber)
    {
        // Always asks for the Child kind of number.
        return await GetMessageNumber(dataContextProvider, messageRepository, missionId, messageId, parentMessageId, MessageNumberKindEnum.Child, setGlobalNumber);
    }

    private async Task UpdateMessage(Guid messageId, string number, bool shouldSetGlobalNumber, bool shouldSetLocalNumber)
    {
        // A stub entity with only the key and the new number is passed on, together with the exact
        // properties the repository should update.
        var message = new Message()
        {
            Id = messageId,
            TemporarilyAllowModificationOfUnmodifiableProperties = true,
            DateModifiedHasBeenSet = true
        };

        if (shouldSetGlobalNumber && shouldSetLocalNumber)
        {
            // When both columns are set, they get the identical string.
            message.LocalNumber = message.GlobalNumber = number;
            await messageRepository.UpdateSpecificPropertiesAsync(message, [m => m.LocalNumber, m => m.GlobalNumber]);
        }
        else if (shouldSetGlobalNumber)
        {
            message.GlobalNumber = number;
            await messageRepository.UpdateSinglePropertyAsync(message, m => m.GlobalNumber);
        }
        else if (shouldSetLocalNumber)
        {
            message.LocalNumber = number;
            await messageRepository.UpdateSinglePropertyAsync(message, m => m.LocalNumber);
        }
    }

    private async Task<string> GetMessageNumber(IDataContextProvider<DataEntitiesContext> dataContextProvider, IRepository<Message> messageRepository, Guid missionId, Guid messageId, Guid? parentMessageId, MessageNumberKindEnum kind, bool setGlobalNumber)
    {
        // For a root message the raw sequence value is returned as is, for example 7 becomes "7".
        var nextNumber = await dataContextProvider.Get().GetMessageNumber(missionId, messageId, parentMessageId, kind);
        if (!parentMessageId.HasValue)
            return nextNumber.ToString();

        var parentMessageNumber = await messageRepository.GetAll().Where(x=>x.Id == parentMessageId).Select(x=> new ParentMessageNumberDto()
        {
            Id = x.Id,
            LocalNumber = x.LocalNumber,
            GlobalNumber = x.GlobalNumber
        }).FirstOrDefaultAsync();

        // Throws when the parent is missing or unnumbered, which makes the null-forgiving access
        // on the next line hold.
        ValidateParentMessage(messageId, parentMessageId.Value, parentMessageNumber, setGlobalNumber);

        // For example, parent local number "3" and next number 2 give "3.2". The parent's local
        // number is used even when the result goes into the global column.
        return $"{parentMessageNumber!.LocalNumber}.{nextNumber}";
    }

    private async Task<MessageInformationDto?> GetMessageInformation(Guid messageId)
    {
        // Projects only the columns the handler needs. The result is null when no message has this
        // id.
        return await messageRepository.GetMany(x => x.Id == messageId).Select(x=> new MessageInformationDto()
        {
            Id = x.Id,
            ParentMessageId = x.ParentMessageId,
            SiteId = x.SiteId,
            MissionId = x.MissionId,
            GlobalNumber = x.GlobalNumber,
            LocalNumber = x.LocalNumber
        }).FirstOrDefaultAsync();
    }

    private void ValidateMessageInformation(Guid messageId, MessageInformationDto? message, bool setGlobalNumber, bool setLocalNumber)
    {
        if (message == null)
        {
            throw new Exception($"Assign message number, message ({messageId}) not found.");
        }

        if (!message.MissionId.HasValue)
        {
            throw new Exception($"Assign message number, message ({messageId}) is not assigned to mission.");
        }

        // Rejects a repeat request for the same message instead of overwriting its number.
        if (setGlobalNumber && !string.IsNullOrEmpty(message.GlobalNumber))
        {
            throw new Exception($"Assign message number, message ({messageId}) already has global number.");
        }


        if (setLocalNumber && !string.IsNullOrEmpty(message.LocalNumber))
        {
            throw new Exception($"Assign message number, message ({messageId}) already has local number.");
        }
    }

    private void ValidateParentMessage(Guid messageId, Guid parentMessageId, ParentMessageNumberDto? parentMessageNumber, bool setGlobalNumber)
    {
        if (parentMessageNumber == null)
        {
            throw new Exception($"Assign message number, parent message ({parentMessageId} for message {messageId}) not found.");
        }

        if (string.IsNullOrEmpty(parentMessageNumber.LocalNumber))
        {
            throw new Exception($"Assign message number, parent message ({parentMessageId} for message {messageId}) has not local number assigned.");
        }

        // When a global number is being set, the parent must also have one, even though only its
        // local number goes into the child's number.
        if (setGlobalNumber && string.IsNullOrEmpty(parentMessageNumber.GlobalNumber))
        {
            throw new Exception($"Assign message number, parent message ({parentMessageId} for message {messageId}) has not global number assigned.");
        }
    }

    /// <summary>
    /// Holds the parent's numbers used to build a child's number.
    /// </summary>
    private class ParentMessageNumberDto
    {
        public Guid Id { get; set; }
        public string? LocalNumber { get; set; }
        public string? GlobalNumber { get; set; }
    }

    /// <summary>
    /// Holds the message fields needed for validation and for the result.
    /// </summary>
    private class MessageInformationDto()
    {
        public Guid Id { get; set; }
        public Guid? ParentMessageId { get; set; }
        public Guid SiteId { get; set; }
        public Guid? MissionId { get; set; }
        public string? GlobalNumber { get; set; }
        public string? LocalNumber { get; set; }
    }

}
