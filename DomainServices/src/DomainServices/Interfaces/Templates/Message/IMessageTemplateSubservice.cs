/*
 * Clones messages for a cloned entity under a clone configuration and returns a result contract
 * describing the cloned messages.
 */
using DomainServices.Contracts.Templates;
using DomainServices.Dto.Templates;

namespace DomainServices.Interfaces.Templates.Message;

public interface IMessageTemplateSubservice
{
    Task<CloneMessagesResultContract> Clone(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration);
}
