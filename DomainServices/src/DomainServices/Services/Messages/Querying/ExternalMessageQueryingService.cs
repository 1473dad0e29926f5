/*
 * Builds expression predicates over Message entities for incoming messages and, for each mission
 * and active role with incoming-mail monitoring, reports whether any matching message exists.
 * CheckExistence evaluates one predicate from CreatePredicate inside a shared data context scope,
 * then copies that single result to every qualifying mission and role pair. CreatePredicate layers
 * several conditions: the base filter, excluded statuses, incoming categories, the chosen status
 * filter, and an OR of the optional mission fragments from GetAdditionalPredicate.
 */
using System.Linq.Expressions;
using MiviZo.Infrastructure.UserSession.Contracts;
using DomainModel;
using DomainModel.Entitites.Messages;
using DomainModel.Helpers;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Messages.MessageExistence;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageUpdate;
using DomainServices.Interfaces.Messages.Querying;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;

namespace DomainServices.Services.Messages.Querying;

internal class ExternalMessageQueryingService : BaseMessageQueryingService, IExternalMessageQueryingService
{
	public ExternalMessageQueryingService(IDataContextProvider<DataEntitiesContext> dataContextProvider,
		IRepository<Message> messageRepository,
		IUserSessionManager userSessionManager,
		IRoleConfigurationManager roleConfigurationManager,
		IMessageMarkAsNotedValidatorSubservice messageMarkAsNotedValidatorSubservice,
		IMessageProcessingValidatorSubservice messageProcessingValidatorSubservice,
		IMessageForwardingValidationSubservice messageForwardingValidationSubservice,
		IMessageDeletionValidationSubservice messageDeletionValidationSubservice,
		IMessageUpdateSituationReportFlagSubservice messageUpdateSituationReportFlagService,
		IMessageUpdatePressReleaseFlagSubservice messageUpdatePressReleaseFlagService,
		IMessageUpdateNewsMessageFlagSubservice messageUpdateNewsMessageFlagService,
		IMessageDtoLoadingService messageDtoLoadingService,
		IMessageViewStatusCalculationSubservice messageViewStatusCalculationSubservice,
		IRepository<DomainModel.Entitites.Mission> missionRepository)
		: base(messageRepository,
			userSessionManager,
			messageMarkAsNotedValidatorSubservice,
			messageProcessingValidatorSubservice,
			messageForwardingValidationSubservice,
			messageDeletionValidationSubservice,
			messageUpdateSituationReportFlagService,
			messageUpdatePressReleaseFlagService,
			messageUpdateNewsMessageFlagService,
			messageDtoLoadingService,
			roleConfigurationManager,
			dataContextProvider,
			messageViewStatusCalculationSubservice,
			missionRepository)
	{
	}

	public async Task<List<MessageExistenceForRoleContract>> CheckExistence(Guid siteId, IncomingMessageStatusFilterEnum messageStatusFilter, Guid? activeMissionId = null)
	{
		// The using declaration keeps the shared scope open until the method returns, so the
		// message query and the session and role lookups below all run inside it.
		using var _ = dataContextProvider.CreateSharedDataContextScope();

		var messageQuery = messageRepository.GetAll();
		// With a null mission, the first flag false and the second true, only the not-in-mission
		// fragment applies, and its station argument is null. The count is therefore limited to
		// external messages with no mission whose receiver has no department station.
		var messagePredicate = await CreatePredicate(null, string.Empty, null, messageStatusFilter, false, true);
		// Evaluated once, before the loops, so every entry added below carries the same HasMessage
		// value whatever its mission.
		var hasMessage = messageQuery.Where(messagePredicate).Any();

		var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
		// A given activeMissionId narrows the loop to that one mission; otherwise every active
		// mission of the site is visited.
		var idsOfMissions = activeMissionId == null ? await userSessionManager.GetIdsOfActiveMissions(siteId) : new[] { activeMissionId.Value };
		var checkResult = new List<MessageExistenceForRoleContract>();
		foreach(var missionId in idsOfMissions)
		{
			var activeRoles = await userSessionManager.GetAnyDepartmentActiveRolesInMission(missionId);
			foreach (var activeRole in activeRoles)
			{
				// Only roles configured for incoming-mail monitoring yield an entry, so a mission
				// without such roles adds nothing and the list can be empty.
				if(roleConfigurations[activeRole.RoleId].IsIncomingMailMonitoring)
				{
					checkResult.Add(new MessageExistenceForRoleContract
					{
						MissionId = missionId,
						RoleId = activeRole.RoleId,
						DepartmentStationId = activeRole.DepartmentId,
						HasMessage = hasMessage
					});
				}
			}
		}
		return checkResult;
	}

	public async Task<List<MessageExistenceForRoleContract>> CheckExistence(MessageExistenceFilterContract filter, IncomingMessageStatusFilterEnum messageStatusFilter)
	{
		// Passing filter.MissionId as the active mission limits the lookup to that mission; the
		// Where then keeps entries for it, and each is copied into a new contract stamped with
		// filter.MissionId.
		var filteringResult = await CheckExistence(await userSessionManager.GetCurrentSiteIdAuthorized(), messageStatusFilter, filter.MissionId);
		return filteringResult
			.Where(x => x.MissionId == filter.MissionId)
			.Select(x => new MessageExistenceForRoleContract
			{
				MissionId = filter.MissionId,
				RoleId = x.RoleId,
				DepartmentStationId = x.DepartmentStationId,
				HasMessage = x.HasMessage
			}).ToList();
	}

	public async Task<Expression<Func<Message, bool>>> CreatePredicate(Guid? missionId, string searchText, List<Guid>? messageIds, IncomingMessageStatusFilterEnum messageStatusFilter, bool includeWithoutParentIdAndInMission, bool includeMessagesNotInMission, Guid? departmentStationId = null)
	{
		// The mission id is not passed to the base filter; mission limits come only from the
		// additional predicate added at the end.
		var resultPredicate = await CreateBaseMessageFilterPredicate(null, searchText, messageIds, false);

		resultPredicate = resultPredicate.And(message => message.Status != MessageStatusEnum.Forwarded);
		resultPredicate = resultPredicate.And(message => message.Status != MessageStatusEnum.ForwardedByQualityManager);
		resultPredicate = resultPredicate.And(message => message.Status != MessageStatusEnum.Hidden);
		// Restricts results to the categories that IncomingMessageQueryingService treats as
		// incoming.
		resultPredicate = resultPredicate.And(message => IncomingMessageQueryingService.IncomingMessageCategories.Contains(message.Category));

		// Other filter values add no status condition. For NotViewed and Deleted, the condition
		// keeps only messages that the receiver has not viewed.
		switch(messageStatusFilter)
		{
			case IncomingMessageStatusFilterEnum.NotViewed:
			case IncomingMessageStatusFilterEnum.Deleted:
				resultPredicate = resultPredicate.And(message => !message.ViewStatus.HasFlag(MessageViewStatusEnum.ViewedByReceiver));
				break;
			case IncomingMessageStatusFilterEnum.Opened:
				resultPredicate = resultPredicate.And(CreatePredicateForOpenedMessage());
				break;
			case IncomingMessageStatusFilterEnum.Processed:
				resultPredicate = resultPredicate.And(CreatePredicateForProcessedMessage());
				break;
		}

		// Each enabled fragment is ORed with the others, and the combined fragment is then ANDed
		// onto everything above. For example, with both flags on and a mission M, a message passes
		// if it is a top-level external message of M or an external message with no mission.
		var additionalPredicate = GetAdditionalPredicate(includeWithoutParentIdAndInMission, includeMessagesNotInMission, missionId, departmentStationId);

		return resultPredicate
			.And(additionalPredicate);
	}

	private Expression<Func<Message, bool>> GetAdditionalPredicate(bool includeWithoutParentIdAndInMission, bool includeNotInMission, Guid? missionId, Guid? departmentStationId)
	{
		// The in-mission fragment needs both its flag and a missionId; entries left null are
		// dropped before the OR.
		var messagesPredicateFragments = new Expression<Func<Message, bool>>[]
		{
			includeWithoutParentIdAndInMission && missionId is not null ? CreatePredicateForExternalMessageWithoutParentAndInMission(missionId.Value) : null,
			includeNotInMission ? CreatePredicateForExternalMessageNotInMission(departmentStationId) : null,
		}.Where(x => x is not null).ToArray();
		return PredicateBuilder.Or(messagesPredicateFragments);
	}

	protected Expression<Func<Message, bool>> CreatePredicateForExternalMessageNotInMission(Guid? departmentStationId)
	{
		// Starting from a constant true lets And build on the condition below.
		Expression<Func<Message, bool>> resultPredicate = message => true;
		// For a null departmentStationId this keeps only receivers without a station; for a
		// station D it keeps receivers whose station is null or D.
		return resultPredicate.And(message => message.Category == MessageCategoryEnum.ExternalMessage
		                                      && ((message.Receiver.DepartmentStationId == null) || (message.Receiver.DepartmentStationId == departmentStationId))
		                                      && message.MissionId == null);
	}

	protected Expression<Func<Message, bool>> CreatePredicateForExternalMessageWithoutParentAndInMission(Guid missionId)
	{
		Expression<Func<Message, bool>> resultPredicate = message => true;
		// Keeps only external messages that have no parent message and belong to the given
		// mission.
		return resultPredicate.And(message => message.Category == MessageCategoryEnum.ExternalMessage
		                                      && message.ParentMessageId == null
		                                      && message.MissionId == missionId);
	}
}
