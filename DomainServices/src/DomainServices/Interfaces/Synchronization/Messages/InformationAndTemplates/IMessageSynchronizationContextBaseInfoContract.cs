/*
 * Base for recorded synchronization information. Newtonsoft.Json with JsonSubtypes picks the
 * concrete class from the Kind property when deserializing.
 */
using DomainServices.Contracts.Synchronization.Messages.InformationAndTemplates;
using JsonSubTypes;
using Newtonsoft.Json;

namespace DomainServices.Interfaces.Synchronization.Messages.InformationAndTemplates;

/// <summary>
/// Each key is the subtype's class name through nameof, so Kind must return that name. A new
/// subtype needs its own attribute here.
/// </summary>
[JsonConverter(typeof(JsonSubtypes), "Kind")]
[JsonSubtypes.KnownSubType(typeof(MessageSynchronizationCreationInfoContract), nameof(MessageSynchronizationCreationInfoContract))]
[JsonSubtypes.KnownSubType(typeof(MessageSynchronizationMessageHistoryCreationInfoContract), nameof(MessageSynchronizationMessageHistoryCreationInfoContract))]
[JsonSubtypes.KnownSubType(typeof(MessageSynchronizationMessageCreationInfoContract), nameof(MessageSynchronizationMessageCreationInfoContract))]
[JsonSubtypes.KnownSubType(typeof(MessageSynchronizationModificationInfoContract), nameof(MessageSynchronizationModificationInfoContract))]
public interface IMessageSynchronizationContextBaseInfoContract
{
    string Kind { get; }
    /// <summary>
    /// Templates also expose an Order.
    /// </summary>
    int Order { get; }

    /// <summary>
    /// Turns this information into a template contract.
    /// </summary>
    IMessageSynchronizationContextBaseInfoTemplateContract CreateTemplate();
}
