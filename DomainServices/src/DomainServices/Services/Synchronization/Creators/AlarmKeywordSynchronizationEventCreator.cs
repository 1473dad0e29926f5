/*
 * Creates an AlarmKeyword_Edit event for each AlarmKeyword entity, with each contract filled from
 * its entity by the base class's default steps, with no include paths and no reordering.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.AlarmKeywords;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators;

internal class AlarmKeywordSynchronizationEventCreator(IRepository<AlarmKeyword> repository)
	: AdministrativeEntityGenericSynchronizationEventCreator<AlarmKeyword, FormAlarmKeywordInputContract>(repository,
		SynchronizationCreatorOrderEnum.Administration_AlarmKeyword, SynchronizationEventCategory.AlarmKeyword,
		SynchronizationEventType.AlarmKeyword_Edit), IAlarmKeywordSynchronizationEventCreator;
