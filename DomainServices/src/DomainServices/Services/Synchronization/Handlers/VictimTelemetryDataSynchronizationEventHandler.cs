/*
 * Routes victim telemetry data through the generic administrative synchronization event handler.
 * The telemetry data contract is used for both create and edit events, and a list of ids for
 * delete-many.
 */
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Victims;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization.Handlers;
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Victims;
using Common.Logging;
using DomainModel.Entitites;

namespace DomainServices.Services.Synchronization.Handlers;

public class VictimTelemetryDataSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<VictimTelemetryDataContract, VictimTelemetryDataContract, ListIdsContract, VictimTelemetryData>, ISynchronizationEventHandler
{
	/// <summary>
	/// Supplies the VictimTelemetryData category and its create, edit and delete-many event types
	/// to the base. The logger is moved to the front of the base argument list.
	/// </summary>
	public VictimTelemetryDataSynchronizationEventHandler(IVictimTelemetryDataService synchronizationEntityService, IRepository<VictimTelemetryData> repository, ILogger logger, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
		: base(logger, synchronizationEntityService,
			repository,
			SynchronizationEventCategory.VictimTelemetryData,
			SynchronizationEventType.VictimTelemetryData_Create,
			SynchronizationEventType.VictimTelemetryData_Edit,
			SynchronizationEventType.VictimTelemetryData_DeleteMany,
			synchronizationHandlerScopeProvider)
	{
	}
}
