/*
 * Wraps a synchronized payload of type T with the list of creation and modification records that
 * describe it.
 */
using System.Linq;
using Common.Extensions;
using DomainServices.Contracts.Synchronization.Messages.InformationAndTemplates;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Interfaces.Synchronization.Messages.InformationAndTemplates;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DomainServices.Contracts.Synchronization.Messages;

internal class SynchronizationMessageContract<T> : ISynchronizationMessageContract
{
    public List<IMessageSynchronizationContextBaseInfoContract> Information { get; set; }

    public T Contract { get; set; }

    public SynchronizationMessageContract(T contract, List<IMessageSynchronizationContextBaseInfoContract> information)
    {
        Contract = contract;
        Information = information;
    }

    public List<IMessageSynchronizationContextBaseInfoTemplateContract> CreateTemplates()
    {
        // A new template per record, in list order; a null Information throws.
        return Information.Select(x => x.CreateTemplate()).ToList();
    }

    public string GetContractAsString()
    {
        // Uses the declared T, not the runtime type, so a T of object prints "object" whatever the
        // payload is; the output has two lines, the type name and the payload JSON.
        return $"Contract type: {typeof(T).Name}\n" +
            $"contract: {JsonConvert.SerializeObject(Contract)}";
    }
}
