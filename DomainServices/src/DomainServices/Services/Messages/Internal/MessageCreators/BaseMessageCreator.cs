/*
 * Determines whether a message's sender text and receiver text are new to the message's mission.
 * Each repository is queried for rows whose parent message is in the same mission and whose text
 * is the same. Each text with no match comes back in its own one-item list, and a text that
 * matches comes back as an empty list.
 */
using System.Threading.Tasks;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageCreators;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Internal.MessageCreators;

internal class BaseMessageCreator : IBaseMessageCreator
{
    private readonly IRepository<MessageSender> messageSenderRepository;
    private readonly IRepository<MessageReceiver> messageReceiverRepository;

    public BaseMessageCreator(IRepository<MessageReceiver> messageReceiverRepository, IRepository<MessageSender> messageSenderRepository)
    {
        this.messageSenderRepository = messageSenderRepository;
        this.messageReceiverRepository = messageReceiverRepository;
    }

    public async Task<(List<string> Senders, List<string> Receivers)> AddNewSendersAndReceiversIfAnyExist(Message message)
    {
        var newSenders = new List<string>();
        var newReceivers = new List<string>();

        // A missing sender or receiver is not skipped; its text becomes empty and is looked up
        // like any other text.
        var senderText = message.Sender?.Text ?? "";
        var receiverText = message.Receiver?.Text ?? "";

        // The lookups run before the sender's Id is reset below, so they see the sender exactly as
        // the caller passed it in.
        var isNewSender = !await messageSenderRepository.GetMany(q => q.Message.MissionId == message.MissionId && q.Text == senderText).AnyAsync();
        var isNewReceiver = !await messageReceiverRepository.GetMany(q => q.Message.MissionId == message.MissionId && q.Text == receiverText).AnyAsync();

        if (message.Sender != null)
        {
            // The sender's Id is cleared whether or not the sender is new, so the caller always
            // gets the message back with an empty sender Id.
            message.Sender.Id = Guid.Empty;
        }
        if (isNewSender)
        {
            newSenders.Add(senderText);
        }
        if (isNewReceiver)
        {
            newReceivers.Add(receiverText);
        }

        return (newSenders, newReceivers);
    }
}
