/*
 * Configures a synchronization handler for abbreviation descriptions. It gives the generic
 * administrative base the message abbreviation service, the AbbreviationDescription repository,
 * the AbbreviationDescription category and that entity's create, edit and delete-many event types,
 * and it adds no logic of its own.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MessageAbbreviations;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.MessageAbbreviations;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers;

public class AbbreviationDescriptionSynchronizationEventHandler: AdministrativeEntityBaseSynchronizationEventHandler<MessageAbbreviationFormInputContract, MessageAbbreviationFormInputContract, ListIdsContract, AbbreviationDescription>,
    ISynchronizationEventHandler
{
    /// <summary>
    /// The event types follow the category in create, edit, delete-many order. The form contract
    /// serves as both the create and the edit contract, and ListIdsContract carries the ids to
    /// delete.
    /// </summary>
    public AbbreviationDescriptionSynchronizationEventHandler(IMessageAbbreviationService synchronizationEntityService, IRepository<AbbreviationDescription> repository, global::Common.Logging.ILogger logger, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) : base(logger, synchronizationEntityService, repository, SynchronizationEventCategory.AbbreviationDescription, SynchronizationEventType.AbbreviationDescription_Create, SynchronizationEventType.AbbreviationDescription_Edit, SynchronizationEventType.AbbreviationDescription_DeleteMany, synchronizationHandlerScopeProvider)
    {
        
    }
}
