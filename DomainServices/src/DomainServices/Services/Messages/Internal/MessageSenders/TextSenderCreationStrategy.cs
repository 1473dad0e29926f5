/*
 * Creates a sender identified only by free text, for requests whose text has non-whitespace
 * content. A department ID, if any, is passed through without lookup, and no role or mission is
 * set on the sender.
 */
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Interfaces.Messages.Internal.MessageSenders;

namespace DomainServices.Services.Messages.Internal.MessageSenders
{
    internal class TextSenderCreationStrategy : IMessageSenderCreationStrategy
    {
        public bool DoesMatch(CreateMessageSenderDto createSenderDto)
        {
            if (createSenderDto == null)
            {
                throw new ArgumentNullException(nameof(createSenderDto));
            }

            // Every other field, such as a role ID, is ignored here, so an overlap with the role
            // strategy is left to whatever chooses among the strategies.
            return !string.IsNullOrWhiteSpace(createSenderDto.Text);
        }

        public Task<MessageSenderDto> CreateMessageSender(CreateMessageSenderDto createSenderDto)
        {
            if (createSenderDto == null)
            {
                throw new ArgumentNullException(nameof(createSenderDto));
            }

            if (!DoesMatch(createSenderDto))
            {
                throw new ArgumentException(
                    paramName: nameof(createSenderDto),
                    message: $"Provided input information is not valid for message sender creation strategy of type '{this.GetType().Name}'.)"
                );
            }

            var sender = new MessageSenderDto
            {
                Text = createSenderDto.Text.Trim(),
                DepartmentId = createSenderDto.DepartmentId,
            };
            // Nothing here is asynchronous, so an already completed task is returned.
            return Task.FromResult(sender);
        }
    }
}
