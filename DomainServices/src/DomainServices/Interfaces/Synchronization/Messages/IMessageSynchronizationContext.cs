/*
 * Message synchronization context. It records creation and modification information for entities,
 * messages, message history and planned messages, and applies templates to entities where needed.
 * Templates carry an IsProcessed flag and an entity type name. GetFirstUnprocessedTemplate looks
 * one up by type, and VerifyApplicationOfTemplates checks them afterwards. SiteId and MissionId
 * are nullable, and IsHandlingSynchronizationEvent reports whether an incoming synchronization
 * event is being handled.
 */
using MiviZo.Infrastructure.UserSession.Interfaces;
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Synchronization.Messages.InformationAndTemplates;

namespace DomainServices.Interfaces.Synchronization.Messages;

internal interface IMessageSynchronizationContext
{
    Guid? SiteId { get; }
    Guid? MissionId { get; }

    bool IsHandlingSynchronizationEvent { get; }

    /// <summary>
    /// Looks up a template by entity type. Templates expose TypeOfEntity and IsProcessed for this.
    /// </summary>
    IMessageSynchronizationContextBaseInfoTemplateContract GetFirstUnprocessedTemplate(Type type);
    /// <summary>
    /// The site id is required, while the mission id may be null.
    /// </summary>
    void AddCreationInformation(Guid entityId, DateTime dateCreated, Type typeOfCreatedEntity, Guid siteId, Guid? missionId);
    void AddMessageHistoryCreationInformation(Guid entityId, Guid? roleId, DateTime dateCreated, Guid siteId, Guid? missionId);
    /// <summary>
    /// dateSent and transportWay are nullable.
    /// </summary>
    void AddMessageCreationInformation(Guid entityId, DateTime dateCreated, DateTime? dateSent, global::Common.Enums.EntityEnums.MessageTransportWayEnum? transportWay, Guid siteId, Guid? missionId);
    void AddModificationInformation(Guid entityId, DateTime dateModified, Type typeOfCreatedEntity, Guid siteId, Guid? missionId);
    /// <summary>
    /// Constrained to Entity subtypes, and returns the same type it receives.
    /// </summary>
    T ApplyTemplateIfNecessary<T>(T entity) where T : DomainModel.Common.Entities.Abstractions.Entity;
    /// <summary>
    /// This overload takes the whole Message instead of the separate fields above.
    /// </summary>
    void AddMessageCreationInformation(Message message);
    Message ApplyMessageCreationTemplatesIfNecessary(Message message);
    void AddPlannedMessageCreationInformation(PlannedMessage message);
    void AddPlannedMessageModificationInformation(PlannedMessage message);
    PlannedMessage ApplyPlannedMessageTemplatesIfNecessary(PlannedMessage message);
    /// <summary>
    /// Returns the recorded information as info contracts, each able to create its own template.
    /// </summary>
    List<IMessageSynchronizationContextBaseInfoContract> GetInformation();
    void VerifyApplicationOfTemplates();
}
