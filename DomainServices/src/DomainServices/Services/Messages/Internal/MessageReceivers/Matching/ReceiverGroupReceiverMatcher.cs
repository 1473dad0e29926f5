/*
 * Classifies a receiver description as the receiver-group kind whenever a receiver group ID is
 * present, regardless of every other field of the description.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using DomainServices.Settings.Sites;

namespace DomainServices.Services.Messages.Internal.MessageReceivers.Matching
{
    internal class ReceiverGroupReceiverMatcher : IMessageReceiverTypeMatcher
    {
        private readonly ISiteSettingsProvider siteSettingsProvider;

        public MessageReceiverKindEnum ReceiverType => MessageReceiverKindEnum.ReceiverGroup;

        public ReceiverGroupReceiverMatcher(ISiteSettingsProvider siteSettingsProvider)
        {
            this.siteSettingsProvider = siteSettingsProvider;
        }

        public bool DoesMatch(MessageReceiverTypeMatchingDto receiverTypeMatchingDto)
        {
            if (receiverTypeMatchingDto == null)
            {
                throw new ArgumentNullException(nameof(receiverTypeMatchingDto));
            }

            // A non-null ReceiverGroupId alone decides the match. Role, department or text values
            // set alongside it are ignored, so for such mixes the order of matchers in the caller
            // settles the kind.
            return receiverTypeMatchingDto.ReceiverGroupId != null;
        }
    }
}
