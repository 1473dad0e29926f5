/*
 * Registers the messaging and message-administration services in the Microsoft
 * dependency-injection container, mapping each interface to its implementation with a scoped
 * lifetime, so one instance is created per scope and reused by every consumer resolved within that
 * scope. Most interfaces get exactly one implementation. Several strategy-style interfaces get
 * many: view-status changing, message creators, adding strategies, building-part definitions,
 * receiver creation and matching, sender creation and transport-way logic. For those, the
 * container hands out every implementation together as an IEnumerable in the order they are
 * registered here. Nothing is built at this point; the descriptors only take effect once a service
 * provider is created from the collection.
 */
using DomainServices.Interfaces.Administration.MessageAbbreviations;
using DomainServices.Interfaces.Administration.MessageSubTypes;
using DomainServices.Interfaces.Administration.MessageTypes;
using DomainServices.Interfaces.Administration.PredefinedMessages;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageAddingStrategies;
using DomainServices.Interfaces.Messages.Internal.MessageBuilding.Definitions;
using DomainServices.Interfaces.Messages.Internal.MessageCreators;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using DomainServices.Interfaces.Messages.Internal.MessageSenders;
using DomainServices.Interfaces.Messages.Internal.MessageTransportWays;
using DomainServices.Interfaces.Messages.Internal.MessageUpdate;
using DomainServices.Interfaces.Messages.Internal.MessageViewing;
using DomainServices.Interfaces.Messages.Querying;
using DomainServices.Services.Administration.MessageAbbreviations;
using DomainServices.Services.Administration.MessageSubTypes;
using DomainServices.Services.Administration.MessageTypes;
using DomainServices.Services.Administration.PredefinedMessages;
using DomainServices.Services.Messages;
using DomainServices.Services.Messages.Internal;
using DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;
using DomainServices.Services.Messages.Internal.MessageCreationStrategies;
using DomainServices.Services.Messages.Internal.MessageCreators;
using DomainServices.Services.Messages.Internal.MessageReceivers;
using DomainServices.Services.Messages.Internal.MessageReceivers.Creation;
using DomainServices.Services.Messages.Internal.MessageReceivers.Matching;
using DomainServices.Services.Messages.Internal.MessageSenders;
using DomainServices.Services.Messages.Internal.MessageTransportWays;
using DomainServices.Services.Messages.Internal.MessageUpdate;
using DomainServices.Services.Messages.Internal.MessageViewing.Strategies;
using DomainServices.Services.Messages.Querying;

using Microsoft.Extensions.DependencyInjection;

namespace DomainServices.ServicesConfiguration;

public static partial class ServiceConfiguration
{
    /// <summary>
    /// Being private, this extension method can only be called from inside ServiceConfiguration,
    /// including its other partial files. AddScoped appends descriptors without checking for
    /// existing ones, so calling this twice duplicates every entry. Injecting a single interface
    /// still works, because the last registration wins. However, each IEnumerable resolution would
    /// then return every implementation twice, for example 42 message creators instead of 21.
    /// </summary>
    private static void AddMessaging(this IServiceCollection services)
    {
        // Each of these lines maps one interface to one class, so constructor injection of the
        // interface yields exactly that class. To swap an implementation, edit the line rather
        // than adding another registration. A second registration would silently take over for
        // ordinary injection, while leaving both in any enumeration.
        services.AddScoped<IMessageService, MessageService>();
        services.AddScoped<IMessagePropertyService, MessagePropertyService>();
        services.AddScoped<IMessageProcessingService, MessageProcessingService>();
        services.AddScoped<IMessageHistoryService, MessageHistoryService>();
        services.AddScoped<IMessageForwardingService, MessageForwardingService>();
        services.AddScoped<IPlannedMessageService, PlannedMessageService>();
        services.AddScoped<IMessageMarkAsNotedService, MessageMarkAsNotedService>();
        services.AddScoped<IMessageAttachmentService, MessageAttachmentService>();
        services.AddScoped<IMessageAttachmentEntityService, MessageAttachmentEntityService>();
        services.AddScoped<ITelemetryMessageService, TelemetryMessageService>();
        services.AddScoped<IRelatedMessageService, RelatedMessageService>();
        services.AddScoped<IMessageQueryingService, MessageQueryingService>();
        services.AddScoped<IIncomingMessageQueryingService, IncomingMessageQueryingService>();
        services.AddScoped<IOutgoingMessageQueryingService, OutgoingMessageQueryingService>();
        services.AddScoped<INoteMessageQueryingService, NoteMessageQueryingService>();
        services.AddScoped<IPlannedMessageQueryingService, PlannedMessageQueryingService>();
        services.AddScoped<IExternalMessageQueryingService, ExternalMessageQueryingService>();
        services.AddScoped<IMessageDtoLoadingService, MessageDtoLoadingService>();
        // The subservices share the scoped lifetime of the services above. When two services in
        // the same scope both depend on one subservice, they receive the same instance, so any
        // state that instance holds is visible to both for the life of the scope.
        services.AddScoped<IMessageMarkerSubservice, MessageMarkerSubservice>();
        services.AddScoped<IMessageAutomaticCopySubservice, MessageAutomaticCopySubservice>();
        services.AddScoped<IMessageInformationNoteValidationSubservice, MessageInformationNoteValidationSubservice>();
        services.AddScoped<IMessageAttachmentSubservice, MessageAttachmentSubservice>();
        services.AddScoped<IMessageReceiverSubservice, MessageReceiverSubservice>();
        services.AddScoped<IMessageDepartmentReceiverSubservice, MessageDepartmentReceiverSubservice>();
        services.AddScoped<IMessageRoleReceiverSubservice, MessageRoleReceiverSubservice>();
        services.AddScoped<IMessageSenderSubservice, MessageSenderSubservice>();
        services.AddScoped<IMessageReceiverAndSenderSubservice, MessageReceiverAndSenderSubservice>();
        services.AddScoped<IMessageTransportWaySubservice, MessageTransportWaySubservice>();
        services.AddScoped<IMessageViewStatusCalculationSubservice, MessageViewStatusCalculationSubservice>();
        services.AddScoped<IMessageCreationSubservice, MessageCreationSubservice>();
        services.AddScoped<IMessageReceiverTypeMatchingSubservice, MessageReceiverTypeMatchingSubservice>();
        services.AddScoped<IMessageProcessingValidationSubservice, MessageProcessingValidationSubservice>();
        services.AddScoped<IMessageProcessingValidatorSubservice, MessageProcessingValidatorSubservice>();
        services.AddScoped<IMessageForwardingReceiverValidationSubservice, MessageForwardingReceiverValidationSubservice>();
        services.AddScoped<IMessageForwardingValidationSubservice, MessageForwardingValidationSubservice>();
        services.AddScoped<IMessageDeletionValidationSubservice, MessageDeletionValidationSubservice>();
        services.AddScoped<IMessageAddingSubservice, MessageAddingSubservice>();
        services.AddScoped<IPlannedMessageAddingSubservice, PlannedMessageAddingSubservice>();
        services.AddScoped<IPlannedMessageDeletingSubservice, PlannedMessageDeletingSubservice>();
        services.AddScoped<IPlannedMessageAccessingSubservice, PlannedMessageAccessingSubservice>();
        services.AddScoped<IExternalMessageSubservice, ExternalMessageSubservice>();
        services.AddScoped<IMessageReassignSubservice, MessageReassignSubservice>();
        // The mission-assignment service and its synchronization contract processor are registered
        // as two separate interfaces, each with its own single implementation.
        services.AddScoped<IAssignMessageToMissionService, AssignMessageToMissionService>();
        services.AddScoped<IAssignMessageToMissionSynchronizationContractProcessor, AssignMessageToMissionSynchronizationContractProcessor>();
        services.AddScoped<IMessageToSendViaEmailQueryingService, MessageToSendViaEmailQueryingService>();
        services.AddScoped<IMessageMarkAsNotedValidatorSubservice, MessageMarkAsNotedValidatorSubservice>();
        services.AddScoped<IMessageMarkAsNotedValidationSubservice, MessageMarkAsNotedValidationSubservice>();
        services.AddScoped<IMessageHistoryAddingSubservice, MessageHistoryAddingSubservice>();
        services.AddScoped<IOverviewMessageGroupService, OverviewMessageGroupService>();
        services.AddScoped<IOverviewMessageContractCreatorService, OverviewMessageContractCreatorService>();
        services.AddScoped<IMessageUpdateFavouriteMessageFlagSubservice, MessageUpdateFavouriteMessageFlagSubservice>();
        services.AddScoped<IMessageUpdateLocationSubservice, MessageUpdateLocationSubservice>();
        services.AddScoped<IMessageUpdateNewsMessageFlagSubservice, MessageUpdateNewsMessageFlagSubservice>();
        services.AddScoped<IMessageUpdatePressReleaseFlagSubservice, MessageUpdatePressReleaseFlagSubservice>();
        services.AddScoped<IMessageUpdateSituationReportFlagSubservice, MessageUpdateSituationReportFlagSubservice>();
        services.AddScoped<IMessageUpdateStatusAsHiddenFlagSubservice, MessageUpdateStatusAsHiddenFlagSubservice>();
        // The date-time and operating-user providers are scoped, so every service resolved within
        // a scope receives the same provider instance.
        services.AddScoped<IMessageDateTimeProvider, MessageDateTimeProvider>();
        services.AddScoped<ISimulationTimerStatusMessageSubservice, SimulationTimerStatusMessageSubservice>();
        services.AddScoped<IMessageOperatingUserProvider, MessageOperatingUserProvider>();
        services.AddScoped<IMessageViewStatusChangingService, MessageViewStatusChangingService>();
        // Two implementations of one interface. Injecting
        // IEnumerable<IMessageViewStatusChangingStrategy> yields the Note strategy first and the
        // Default strategy second. Injecting the bare interface yields only the Default strategy,
        // because it is the last registration. Swapping these two lines changes both results.
        services.AddScoped<IMessageViewStatusChangingStrategy, NoteMessageViewStatusChangingStrategy>();
        services.AddScoped<IMessageViewStatusChangingStrategy, DefaultMessageViewStatusChangingStrategy>();
        // Twenty-one implementations share IMessageCreator. An IEnumerable<IMessageCreator> lists
        // them in this order, from CompletionNoteCreator through
        // LogisticRequirementMessageCreator. Injecting a single IMessageCreator yields only
        // LogisticRequirementMessageCreator, the last one. Adding a creator here makes it part of
        // the enumeration with no other wiring; removing a line drops it without any compile
        // error.
        services.AddScoped<IMessageCreator, CompletionNoteCreator>();
        services.AddScoped<IMessageCreator, CrmMessageCreator>();
        services.AddScoped<IMessageCreator, DispatchNoteCreator>();
        services.AddScoped<IMessageCreator, InformationNoteCreator>();
        services.AddScoped<IMessageCreator, ProcessingNoteCreator>();
        services.AddScoped<IMessageCreator, RegularMessageCreator>();
        services.AddScoped<IMessageCreator, VictimsReportCreator>();
        services.AddScoped<IMessageCreator, VictimsTransportReportCreator>();
        services.AddScoped<IMessageCreator, NoteMessageCreator>();
        services.AddScoped<IMessageCreator, StructureChangeCreator>();
        services.AddScoped<IMessageCreator, ExternalMessageCreator>();
        services.AddScoped<IMessageCreator, CompletionInformationCreator>();
        services.AddScoped<IMessageCreator, ElsMessageCreator>();
        services.AddScoped<IMessageCreator, MapNoteCreator>();
        services.AddScoped<IMessageCreator, SystemNoteCreator>();
        services.AddScoped<IMessageCreator, MissionNoteCreator>();
        services.AddScoped<IMessageCreator, SimulationTimerStatusMessageCreator>();
        services.AddScoped<IMessageCreator, TelemetryMessageCreator>();
        services.AddScoped<IMessageCreator, VideoDokumentationNoteCreator>();
        services.AddScoped<IMessageCreator, LogisticMessageCreator>();
        services.AddScoped<IMessageCreator, LogisticRequirementMessageCreator>();
        // Administration services for abbreviations, subtypes, types and predefined messages, each
        // with a single implementation.
        services.AddScoped<IMessageAbbreviationService, MessageAbbreviationService>();
        services.AddScoped<IMessageSubTypeService, MessageSubTypeService>();
        services.AddScoped<IMessageTypeService, MessageTypeService>();
        services.AddScoped<IPredefinedMessageService, PredefinedMessageService>();
        // Three implementations registered under IMessageAddingStrategy, enumerated in the order
        // Note, Planned, RegularMessageSendingStrategy. A lone injection of the interface gets the
        // last of these.
        services.AddScoped<IMessageAddingStrategy, NoteMessageAddingStrategy>();
        services.AddScoped<IMessageAddingStrategy, PlannedMessageAddingStrategy>();
        services.AddScoped<IMessageAddingStrategy, RegularMessageSendingStrategy>();
        // Twenty building-part definitions, enumerated from MessageAccuracyDefinition to
        // MessageExternalDateModifiedDefinition in exactly this order. Consumers of
        // IEnumerable<IMessageBuildingPartDefinition> see a new part as soon as its line is added
        // here. Deleting a line removes that part without any compile-time error.
        services.AddScoped<IMessageBuildingPartDefinition, MessageAccuracyDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageAttachmentDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageCategoryDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageDateSentDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageDateCreatedDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageDirectionDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageGroupKeyDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageMapPositionDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageMissionIdDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessagePriorityDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageReceiverDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageReminderDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageSenderDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageStatusDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageTextDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageTransportWayDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageTypeAndSubtypeDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageViewStatusDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageExternalIdDefinition>();
        services.AddScoped<IMessageBuildingPartDefinition, MessageExternalDateModifiedDefinition>();
        // Eight receiver creation strategies. The matcher block that follows also registers eight
        // entries, with name prefixes in the same sequence: organogram area, receiver group, role,
        // text, mission resource, department, all departments, mission.
        services.AddScoped<IMessageReceiverCreationStrategy, OrganogramAreaReceiversCreationStrategy>();
        services.AddScoped<IMessageReceiverCreationStrategy, ReceiverGroupReceiversCreationStrategy>();
        services.AddScoped<IMessageReceiverCreationStrategy, RoleReceiversCreationStrategy>();
        services.AddScoped<IMessageReceiverCreationStrategy, TextReceiversCreationStrategy>();
        services.AddScoped<IMessageReceiverCreationStrategy, MissionResourceReceiversCreationStrategy>();
        services.AddScoped<IMessageReceiverCreationStrategy, DepartmentReceiversCreationStrategy>();
        services.AddScoped<IMessageReceiverCreationStrategy, AllDepartmentsReceiversCreationStrategy>();
        services.AddScoped<IMessageReceiverCreationStrategy, MissionReceiversCreationStrategy>();
        // Eight receiver type matchers, enumerated in this order. Injecting a single
        // IMessageReceiverTypeMatcher yields MissionReceiversMatcher, the last registration.
        services.AddScoped<IMessageReceiverTypeMatcher, OrganogramAreaReceiverMatcher>();
        services.AddScoped<IMessageReceiverTypeMatcher, ReceiverGroupReceiverMatcher>();
        services.AddScoped<IMessageReceiverTypeMatcher, RoleReceiverMatcher>();
        services.AddScoped<IMessageReceiverTypeMatcher, TextReceiverMatcher>();
        services.AddScoped<IMessageReceiverTypeMatcher, MissionResourceReceiverMatcher>();
        services.AddScoped<IMessageReceiverTypeMatcher, DepartmentReceiverMatcher>();
        services.AddScoped<IMessageReceiverTypeMatcher, AllDepartmentReceiverMatcher>();
        services.AddScoped<IMessageReceiverTypeMatcher, MissionReceiversMatcher>();
        // Only four sender creation strategies are registered: organogram area, role, mission
        // resource and text. Receiver group, department, all-departments and mission kinds have
        // receiver strategies above but no sender strategy here.
        services.AddScoped<IMessageSenderCreationStrategy, OrganogramAreaSenderCreationStrategy>();
        services.AddScoped<IMessageSenderCreationStrategy, RoleSenderCreationStrategy>();
        services.AddScoped<IMessageSenderCreationStrategy, MissionResourceSenderCreationStrategy>();
        services.AddScoped<IMessageSenderCreationStrategy, TextSenderCreationStrategy>();
        // Six transport-way logic implementations. Unlike the receiver lists above, there is no
        // receiver group or all-departments entry among them.
        services.AddScoped<IReceiverTransportWayLogic, MissionResourceTransportWayLogic>();
        services.AddScoped<IReceiverTransportWayLogic, OrganogramAreaTransportWayLogic>();
        services.AddScoped<IReceiverTransportWayLogic, RoleTransportWayLogic>();
        services.AddScoped<IReceiverTransportWayLogic, TextReceiverTransportWayLogic>();
        services.AddScoped<IReceiverTransportWayLogic, DepartmentTransportWayLogic>();
        services.AddScoped<IReceiverTransportWayLogic, MissionTransportWayLogic>();
        // The operation context is scoped like everything else, so all services in one scope that
        // inject IMessageOperationContext share a single instance. For a single-implementation
        // interface, its position in this list has no effect on resolution. Order matters only
        // among registrations of the same interface.
        services.AddScoped<IMessageOperationContext, MessageOperationContext>();
    }
}
