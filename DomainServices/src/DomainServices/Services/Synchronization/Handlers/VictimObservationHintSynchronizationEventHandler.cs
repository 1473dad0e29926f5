/*
 * Connects victim observation hints to the generic administrative synchronization event handler.
 * The observation-hint form contract serves both create and edit events, and a list of ids drives
 * delete-many.
 */
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Administration.VictimHints;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization.Handlers;
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Administration.VictimObservationHints;
using Common.Logging;
using DomainModel.Entitites;

namespace DomainServices.Services.Synchronization.Handlers;

public class VictimObservationHintSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<VictimObservationHintFormInputContract, VictimObservationHintFormInputContract, ListIdsContract, VictimObservationHint>, ISynchronizationEventHandler
{
	/// <summary>
	/// Passes the VictimObservationHint category and its create, edit and delete-many event types
	/// to the base, together with the service, repository, logger and scope provider, in the base's
	/// own order.
	/// </summary>
	public VictimObservationHintSynchronizationEventHandler(IVictimObservationHintService synchronizationEntityService, IRepository<VictimObservationHint> repository, ILogger logger
		, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
		: base(logger, synchronizationEntityService,
			repository,
			SynchronizationEventCategory.VictimObservationHint,
			SynchronizationEventType.VictimObservationHint_Create,
			SynchronizationEventType.VictimObservationHint_Edit,
			SynchronizationEventType.VictimObservationHint_DeleteMany,
			synchronizationHandlerScopeProvider)
	{
	}
}
