/*
 * Changes the map location of a message, and optionally of its whole group, by updating or
 * deleting its marker. UpdateLocation first checks that the message exists and that its category
 * may be moved. It then gathers the target ids: the message or its group, plus information notes
 * whose parent is among them. Each target is updated inside one transaction. A single update
 * either deletes the marker when both coordinates are null or writes one with rotation 0, then
 * reports the address and coordinates to the message operation context.
 */
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageUpdate;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Internal.MessageUpdate;

internal class MessageUpdateLocationSubservice : IMessageUpdateLocationSubservice
{
    private readonly IMessageOperationContext messageOperationContext;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IOverviewMessageGroupService overviewMessageGroupService;
    private readonly IMessageMarkerSubservice messageMarkerSubService;
    private readonly IRepository<Message> messageRepository;

    public MessageUpdateLocationSubservice(IMessageOperationContext messageOperationContext,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IOverviewMessageGroupService overviewMessageGroupService,
        IMessageMarkerSubservice messageMarkerSubService,
        IRepository<Message> messageRepository)
    {
        this.messageOperationContext = messageOperationContext;
        this.dataContextProvider = dataContextProvider;
        this.overviewMessageGroupService = overviewMessageGroupService;
        this.messageMarkerSubService = messageMarkerSubService;
        this.messageRepository = messageRepository;
    }

    /// <summary>
    /// Returns true for every input, so UpdateSingleLocation's failure result is not produced with
    /// this implementation.
    /// </summary>
    public bool CanUpdateMessageLocation(Guid? roleId, Guid messageId)
    {
        return true;
    }

    public async Task<OperationResultContract> UpdateLocation(MessageLocationUpdateContract contract)
    {
        var message = await messageRepository.GetSingleByIdAsync(contract.MessageId);
        if (message == null)
        {
            return new OperationResultContract (false, "Message not found with this Id!");
        }

        // InformationNote is absent from the list, so a note cannot be moved directly; it is moved
        // along with its parent through GetIdsOfInformationNotes.
        var AllowedCategoriesToUpdate = new List<MessageCategoryEnum>()
        {
            MessageCategoryEnum.Message,
            MessageCategoryEnum.Note,
            MessageCategoryEnum.ProcessingNote,
            MessageCategoryEnum.MapNote,
            MessageCategoryEnum.ExternalMessage,
            MessageCategoryEnum.DispatchNote,
            MessageCategoryEnum.LogisticRequirement,
            MessageCategoryEnum.Message,
            MessageCategoryEnum.MissionNote,
            MessageCategoryEnum.VideoDokumentationNote,
            MessageCategoryEnum.VideoDokumentationNote,
            MessageCategoryEnum.CompletionNote
        };
        // Only the requested message's category is checked; group members and attached notes are
        // updated whatever their category.
        if (!AllowedCategoriesToUpdate.Contains(message.Category))
        {
            return new OperationResultContract(false, "MessageCategory is not allowed to be Updated. Update ParentMessage to change the Location!");
        }

        using (var transactionScope = dataContextProvider.CreateTransactionScope())
        {
            var messageIds = await GetIdsOfMessagesWhichShouldBeUpdated(contract);

            foreach (var messageId in messageIds)
            {
                // Each target gets its own copy of the contract with its own MessageId.
                // UpdateForMessageGroup is not copied and is not read by UpdateSingleLocation.
                var operationResult = await UpdateSingleLocation(new MessageLocationUpdateContract
                {
                    MessageId = messageId,
                    MapAddress = contract.MapAddress,
                    Latitude = contract.Latitude,
                    Longitude = contract.Longitude,
                    RoleId = contract.RoleId
                });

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

    private async Task<OperationResultContract> UpdateSingleLocation(MessageLocationUpdateContract contract)
    {
        if (CanUpdateMessageLocation(contract.RoleId, contract.MessageId))
        {
            // Both coordinates null means the marker is removed. If exactly one is null, an
            // ArgumentException escapes the loop instead of a failure result being returned.
            if (contract.Latitude == null && contract.Longitude == null)
            {
                await messageMarkerSubService.DeleteMarkerAsync(contract.MessageId);
            }
            else
            {
                if (contract.Latitude is null || contract.Longitude is null)
                    throw new ArgumentException(nameof(contract));

                // The rotation angle is reset to 0 on every location change.
                var dto = new UpdateMessageMarkerDto
                {
                    Id = contract.MessageId,
                    MapAddress = contract.MapAddress,
                    MapLatitude = contract.Latitude,
                    MapLongitude = contract.Longitude,
                    MarkerRotationAngle = 0
                };
                await messageMarkerSubService.UpdateMarkerAsync(dto);

            }

            // Reported for both deletion and update; after a deletion the null coordinates are
            // passed on.
            await messageOperationContext.Add(contract.MessageId, contract.MapAddress, contract.Longitude, contract.Latitude);


            return new OperationResultContract(true, "");
        }

        return new OperationResultContract(false, "");
    }

    private async Task<IEnumerable<Guid>> GetIdsOfMessagesWhichShouldBeUpdated(MessageLocationUpdateContract contract)
    {
        // Example: with group lookup on, a group A, B and an information note N under B give A, B,
        // N. With it off, the result is A plus A's notes.
        IEnumerable<Guid> idsOfMessages = contract.UpdateForMessageGroup ? await overviewMessageGroupService.GetIdsOfAllMessagesBelongingToGroups(new[] { contract.MessageId }) : new[] { contract.MessageId };

        // Notes are collected one level deep only: notes whose parent is itself a collected note
        // are not added.
        var result = idsOfMessages.Union(await GetIdsOfInformationNotes(idsOfMessages)).Distinct();

        return result;
    }

    private async Task<IEnumerable<Guid>> GetIdsOfInformationNotes(IEnumerable<Guid> messageIds)
    {
        // Selects information notes whose ParentMessageId is one of the given ids and returns only
        // their ids.
        return await messageRepository.GetMany(x =>
                x.Category == MessageCategoryEnum.InformationNote &&
                x.ParentMessageId != null &&
                messageIds.Contains(x.ParentMessageId.Value))
            .Select(x => x.Id)
            .ToListAsync();
    }
}
