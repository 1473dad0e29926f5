/*
 * Configures the generic administrative creator for organogram abbreviations, with the
 * abbreviation order, category and edit event type, and with the predefined organogram add
 * contract as payload. No include paths are passed, leaving that base parameter at its default.
 * The class has no access modifier, so it is internal.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.PredefinedOrganogram;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationCreatorOrderEnum = DomainModel.Enums.SynchronizationCreatorOrderEnum;


namespace DomainServices.Services.Synchronization.Creators;

class OrganogramAbbreviationSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<OrganogramAbbreviation, PredefinedOrganogramAddContract>, IOrganogramAbbreviationSynchronizationEventCreator
{
    public OrganogramAbbreviationSynchronizationEventCreator(IRepository<OrganogramAbbreviation> repository)
        : base(repository, SynchronizationCreatorOrderEnum.Administration_OrganogramAbbreviation, SynchronizationEventCategory.OrganogramAbbreviation, SynchronizationEventType.OrganogramAbbreviation_Edit)
    { }
}
