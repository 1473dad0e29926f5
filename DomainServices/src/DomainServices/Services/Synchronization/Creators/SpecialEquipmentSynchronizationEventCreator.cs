/*
 * Configures the generic administrative creator for special equipment, with the special equipment
 * order, category and edit event type, and with the special equipment form contract as payload. No
 * include paths are passed, so that base parameter keeps its default.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.SpecialEquipments;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationCreatorOrderEnum = DomainModel.Enums.SynchronizationCreatorOrderEnum;


namespace DomainServices.Services.Synchronization.Creators;

class SpecialEquipmentSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<SpecialEquipment, SpecialEquipmentFormInputContract>, ISpecialEquipmentSynchronizationEventCreator
{
    public SpecialEquipmentSynchronizationEventCreator(IRepository<SpecialEquipment> repository)
        : base(repository, SynchronizationCreatorOrderEnum.Administration_SpecialEquipment, SynchronizationEventCategory.SpecialEquipment, SynchronizationEventType.SpecialEquipment_Edit)
    { }
}
