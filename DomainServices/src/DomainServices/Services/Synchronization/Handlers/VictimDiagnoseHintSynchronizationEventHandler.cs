/*
 * Plugs victim diagnose hints into the generic administrative synchronization event handler. The
 * same form contract serves create and edit events, and a list of ids serves delete-many events.
 */
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Administration.VictimHints;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization.Handlers;
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Administration.VictimDiagnoseHints;
using Common.Logging;
using DomainModel.Entitites;

namespace DomainServices.Services.Synchronization.Handlers;

public class VictimDiagnoseHintSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<VictimDiagnoseHintFormInputContract, VictimDiagnoseHintFormInputContract, ListIdsContract, VictimDiagnoseHint>, ISynchronizationEventHandler
{
	/// <summary>
	/// Ties this handler to the VictimDiagnoseHint category and its create, edit and delete-many
	/// event types. The base takes the logger first, so argument order differs from this
	/// constructor's.
	/// </summary>
	public VictimDiagnoseHintSynchronizationEventHandler(IVictimDiagnoseHintService synchronizationEntityService,
		IRepository<VictimDiagnoseHint> repository, ILogger logger, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
		: base(logger, synchronizationEntityService,
			repository,
			SynchronizationEventCategory.VictimDiagnoseHint,
			SynchronizationEventType.VictimDiagnoseHint_Create,
			SynchronizationEventType.VictimDiagnoseHint_Edit,
			SynchronizationEventType.VictimDiagnoseHint_DeleteMany,
			synchronizationHandlerScopeProvider)
	{
	}
}
