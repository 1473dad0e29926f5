/*
 * Wraps the caller's free text as a single text receiver. It runs the same null and DoesMatch
 * checks as the other strategies, trims the text, and returns a task that is already complete
 * because nothing needs to be looked up.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;

namespace DomainServices.Services.Messages.Internal.MessageReceivers.Creation;

internal class TextReceiversCreationStrategy : BaseMessageReceiverCreationStrategy
{
    public TextReceiversCreationStrategy(IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice) : base(messageReceiverTypeMatchingSubservice)
    {
    }

    public override MessageReceiverKindEnum ReceiverType { get; } = MessageReceiverKindEnum.Text;

    public override Task<IEnumerable<MessageReceiverDto>> CreateMessageReceivers(CreateMessageReceiversDto createReceiversDto)
    {
        if (createReceiversDto == null)
        {
            throw new ArgumentNullException(nameof(createReceiversDto));
        }

        if (!DoesMatch(createReceiversDto))
        {
            throw new ArgumentException(
                nameof(createReceiversDto),
                $"Provided input information is not valid for message receviers creation strategy of type '{GetType().Name}'.)");
        }

        // Only whitespace at the ends is removed, so "  ops desk " becomes "ops desk". Text is
        // used without its own null check once DoesMatch has passed.
        IEnumerable<MessageReceiverDto> receivers = new List<MessageReceiverDto>
        {
            new TextMessageReceiverDto(createReceiversDto.Text!.Trim(), createReceiversDto.IsCC)
        };

        return Task.FromResult(receivers);
    }
}
