/*
 * Attaches victim triage locations to the generic administrative synchronization event handler.
 * One form contract serves create and edit events, and a list of ids serves delete-many events, so
 * all processing lives in the base.
 */
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Administration.VictimTriageLocations;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization.Handlers;
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Administration.VictimTriageLocations;
using Common.Logging;
using DomainModel.Entitites;

namespace DomainServices.Services.Synchronization.Handlers;

public class VictimTriageLocationSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<VictimTriageLocationFormInputContract, VictimTriageLocationFormInputContract, ListIdsContract, VictimTriageLocation>, ISynchronizationEventHandler
{
	/// <summary>
	/// Hands the base the VictimTriageLocation category with its create, edit and delete-many event
	/// types. The logger goes first in the base call, and the scope provider goes last.
	/// </summary>
	public VictimTriageLocationSynchronizationEventHandler(IVictimTriageLocationService synchronizationEntityService, IRepository<VictimTriageLocation> repository, ILogger logger
		, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
		: base(logger, synchronizationEntityService,
			repository,
			SynchronizationEventCategory.VictimTriageLocation,
			SynchronizationEventType.VictimTriageLocation_Create,
			SynchronizationEventType.VictimTriageLocation_Edit,
			SynchronizationEventType.VictimTriageLocation_DeleteMany,
			synchronizationHandlerScopeProvider)
	{
	}
}
