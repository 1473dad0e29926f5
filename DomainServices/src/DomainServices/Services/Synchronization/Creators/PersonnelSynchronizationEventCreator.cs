/*
 * Configures the generic administrative creator for personnel, with the personnel order, category
 * and edit event type, and with the personnel form contract as payload. No include paths are
 * passed, so that base parameter keeps its default.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.Personnel;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationCreatorOrderEnum = DomainModel.Enums.SynchronizationCreatorOrderEnum;


namespace DomainServices.Services.Synchronization.Creators;

class PersonnelSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<Personnel, PersonnelFormInputContract>, IPersonnelSynchronizationEventCreator
{
    public PersonnelSynchronizationEventCreator(IRepository<Personnel> repository)
        : base(repository, SynchronizationCreatorOrderEnum.Administration_Personnel, SynchronizationEventCategory.Personnel, SynchronizationEventType.Personnel_Edit)
    { }
}
