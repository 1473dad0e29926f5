/*
 * Creates an AlarmDetail_Edit event for each AlarmDetail entity, with each contract filled from
 * its entity through the base class's default steps and no include paths or reordering.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.AlarmDetails;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators;

internal class AlarmDetailSynchronizationEventCreator(IRepository<AlarmDetail> repository)
    : AdministrativeEntityGenericSynchronizationEventCreator<AlarmDetail, AlarmDetailFormInputContract>(repository,
        SynchronizationCreatorOrderEnum.Administration_AlarmDetail, SynchronizationEventCategory.AlarmDetail,
        SynchronizationEventType.AlarmDetail_Edit), IAlarmDetailSynchronizationEventCreator;
