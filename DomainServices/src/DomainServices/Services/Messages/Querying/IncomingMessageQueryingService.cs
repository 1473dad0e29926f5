using System.Collections.Immutable;
using System.Linq.Expressions;
using MiviZo.Infrastructure.UserSession.Contracts;
using DomainModel;
using DomainModel.Entitites.Messages;
using DomainModel.Helpers;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.MessageExistence;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageUpdate;
using DomainServices.Interfaces.Messages.Querying;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Querying;

/// <summary>
/// Lists the incoming messages of a role: messages received by the role (or, for radio roles, by
/// offline roles and the department) in every category that is neither a note nor a staff message.
/// </summary>
internal class IncomingMessageQueryingService : BaseMessageQueryingService, IIncomingMessageQueryingService
{
	/// <summary>
	/// Categories that count as incoming messages.
	/// </summary>
	public static readonly ImmutableHashSet<MessageCategoryEnum> IncomingMessageCategories = new[]
	{
		MessageCategoryEnum.ElsMessage,
		MessageCategoryEnum.Message,
		MessageCategoryEnum.ExternalMessage,
		MessageCategoryEnum.TelemetryMessage,
		MessageCategoryEnum.VictimsReport,
		MessageCategoryEnum.VictimsTransportReport,
		MessageCategoryEnum.Logistic,
		MessageCategoryEnum.LogisticRequirement,
		MessageCategoryEnum.CrmTask
	}.ToImmutableHashSet();

	private readonly IRelatedMessageService relatedMessageService;

	public IncomingMessageQueryingService(
		IRelatedMessageService relatedMessageService,
		IDataContextProvider<DataEntitiesContext> dataContextProvider,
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
		this.relatedMessageService = relatedMessageService;
	}

	public async Task<GetMessagesContract> Get(MissionMessagesFilterContract filter)
	{
		if (filter == null)
		{
			throw new ArgumentNullException(nameof(filter));
		}

		await CheckAccess(filter.RoleId, filter.MissionId);

		var currentUserSession = await userSessionManager.GetCurrentUserSession();
		var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
		var anyDepartmentActiveRolesInMission = await userSessionManager.GetAnyDepartmentActiveRolesInMission(filter.MissionId);
		var queryPredicate = await GetQueryPredicate(filter, currentUserSession.DepartmentStationId, roleConfigurations, anyDepartmentActiveRolesInMission, IncomingMessageStatusFilterEnum.Any);

		using (dataContextProvider.CreateSharedDataContextScope())
		{
			var messageQuery = CreateMessageQuery(queryPredicate)
				.Skip(filter.Skip)
				.Take(filter.Take);

			var messages = await relatedMessageService.GetRelatedMessagesForMessageListAsync(
				await messageDtoLoadingService.Load(messageQuery, filter.RoleId));

			var totalCount = await messageRepository.GetAll().AsNoTracking().Where(queryPredicate).CountAsync();

			return await CreateGetMessagesContract(messages, totalCount, filter.RoleId, currentUserSession.DepartmentStationId, filter.MissionId, roleConfigurations);
		}
	}

	public async Task<List<MessageExistenceForRoleContract>> CheckExistence(MessageExistenceFilterContract filter, IncomingMessageStatusFilterEnum messageStatusFilter)
	{
		using (dataContextProvider.CreateSharedDataContextScope())
		{
			var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
			var anyDepartmentActiveRolesInMission = await userSessionManager.GetAnyDepartmentActiveRolesInMission(filter.MissionId);
			var activeRolesToCheck = GetActiveRolesToCheck(anyDepartmentActiveRolesInMission, filter);

			var checkResult = new List<MessageExistenceForRoleContract>();

			foreach (var activeRole in activeRolesToCheck)
			{
				var queryPredicate = await GetQueryPredicate(new MissionMessagesFilterContract
				{
					MissionId = filter.MissionId,
					RoleId = activeRole.RoleId,
					FilterMissions = [],
					FilterTypes = []
				}, activeRole.DepartmentId, roleConfigurations, anyDepartmentActiveRolesInMission, messageStatusFilter);

				var hasMessage = await messageRepository.GetAll().AsNoTracking().Where(queryPredicate).AnyAsync();

				checkResult.Add(new()
				{
					MissionId = filter.MissionId,
					RoleId = activeRole.RoleId,
					DepartmentStationId = activeRole.DepartmentId,
					HasMessage = hasMessage
				});
			}

			return checkResult;
		}
	}

	private async Task<Expression<Func<Message, bool>>> GetQueryPredicate(
		MissionMessagesFilterContract filter,
		Guid? departmentId,
		IDictionary<Guid, RoleConfigurationContract> roleConfigurations,
		IEnumerable<UserActiveRoleContract> anyDepartmentActiveRolesInMission,
		IncomingMessageStatusFilterEnum messageStatusFilter)
	{
		var roleConfiguration = roleConfigurations[filter.RoleId];
		var idsOfActiveRoles = anyDepartmentActiveRolesInMission
			.Where(x => x.DepartmentId == departmentId)
			.Select(x => x.RoleId)
			.ToList();

		var basePredicate = await CreateBaseMessageFilterPredicate(filter.MissionId, filter.SearchText, filter.MessageIds, filter.IsMultiMission);
		basePredicate = basePredicate.And(message => message.Status != MessageStatusEnum.Forwarded);
		basePredicate = basePredicate.And(message => message.Status != MessageStatusEnum.ForwardedByQualityManager);
		basePredicate = basePredicate.And(message => IncomingMessageCategories.Contains(message.Category));

		switch (messageStatusFilter)
		{
			case IncomingMessageStatusFilterEnum.NotViewed:
				basePredicate = basePredicate.And(messageViewStatusCalculationSubservice.CreatePredicateForNotViewedIncomingMessage(roleConfiguration.IsQualityManager, roleConfiguration.IsAssistant, roleConfiguration.IsRadio));
				break;
			case IncomingMessageStatusFilterEnum.Opened:
				basePredicate = basePredicate.And(CreatePredicateForOpenedMessage());
				break;
			case IncomingMessageStatusFilterEnum.Processed:
				basePredicate = basePredicate.And(CreatePredicateForProcessedMessage());
				break;
			case IncomingMessageStatusFilterEnum.NotArchived:
				basePredicate = basePredicate.And(message => message.Status != MessageStatusEnum.Completed);
				break;
			case IncomingMessageStatusFilterEnum.Deleted:
				basePredicate = basePredicate.And(message => !message.ViewStatus.HasFlag(MessageViewStatusEnum.ViewedByReceiver));
				break;
		}

		var additionalPredicate = GetAdditionalPredicate(filter.RoleId, departmentId, roleConfiguration.IsRadio, idsOfActiveRoles);

		if (filter.FilterDateStartDate is not null)
		{
			additionalPredicate = additionalPredicate.And(message => message.DateInsertedInDatabase > filter.FilterDateStartDate);
		}
		if (filter.FilterDateEndDate is not null)
		{
			additionalPredicate = additionalPredicate.And(message => message.DateInsertedInDatabase < filter.FilterDateEndDate);
		}
		if (filter.FilterTypes.Any())
		{
			additionalPredicate = additionalPredicate.And(message => message.MessageTypeId.HasValue && filter.FilterTypes.Contains(message.MessageTypeId.Value));
		}
		if (filter.FilterMissions.Any())
		{
			additionalPredicate = additionalPredicate.And(message => message.MissionId.HasValue && filter.FilterMissions.Contains(message.MissionId));
		}

		return basePredicate.And(additionalPredicate);
	}

	/// <summary>
	/// A message is incoming for the role when the role receives it; radio roles also receive the
	/// messages of roles not active in their department and the messages addressed to the department.
	/// </summary>
	private Expression<Func<Message, bool>> GetAdditionalPredicate(Guid roleId, Guid? departmentId, bool isRadio, List<Guid> idsOfActiveRoles)
	{
		Expression<Func<Message, bool>> predicate = message => message.Receiver.RoleId == roleId &&
			(message.Receiver.DepartmentStationId == null || message.Receiver.DepartmentStationId == departmentId);

		if (!isRadio)
		{
			return predicate;
		}

		Expression<Func<Message, bool>> offlineReceiverRole = message => message.Receiver.RoleId.HasValue
			&& !idsOfActiveRoles.Contains(message.Receiver.RoleId.Value)
			&& (message.Receiver.DepartmentStationId == null || message.Receiver.DepartmentStationId == departmentId);

		Expression<Func<Message, bool>> departmentReceiver = message => message.Receiver.DepartmentStationId == departmentId
			&& message.Receiver.RoleId == null;

		return predicate.Or(offlineReceiverRole).Or(departmentReceiver);
	}
}
