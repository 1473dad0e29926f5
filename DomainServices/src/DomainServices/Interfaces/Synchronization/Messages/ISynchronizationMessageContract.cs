/*
 * A message contract that produces its templates and a string form of itself.
 */
using DomainServices.Interfaces.Synchronization.Messages.InformationAndTemplates;

namespace DomainServices.Interfaces.Synchronization.Messages;

public interface ISynchronizationMessageContract
{
    List<IMessageSynchronizationContextBaseInfoTemplateContract> CreateTemplates();

    string GetContractAsString();
}
