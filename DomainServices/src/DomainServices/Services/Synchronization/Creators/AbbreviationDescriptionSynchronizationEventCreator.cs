/*
 * Makes abbreviation descriptions part of the shared administrative synchronization. The generic
 * base builds the events from the repository. This type only supplies the entity and form-contract
 * types, plus a fixed ordering slot, event category and edit event type.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.MessageAbbreviations;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators;
internal class AbbreviationDescriptionSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<AbbreviationDescription, MessageAbbreviationFormInputContract>, IAbbreviationDescriptionSynchronizationEventCreator
{
    public AbbreviationDescriptionSynchronizationEventCreator(IRepository<AbbreviationDescription> repository) : base(repository, SynchronizationCreatorOrderEnum.Administration_AbbreviationDescription, SynchronizationEventCategory.AbbreviationDescription, SynchronizationEventType.AbbreviationDescription_Edit, default)
    {
    }
}
