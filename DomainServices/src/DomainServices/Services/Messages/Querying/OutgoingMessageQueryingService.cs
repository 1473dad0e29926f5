/*
 * Builds and runs the queries behind a mission's outgoing message list for one role, and checks
 * for each active role whether any such message exists. Both public methods load role
 * configurations and the active roles of every department in the mission, then call
 * GetQueryPredicate. That method ANDs a base predicate (the inherited base filter, narrowed to
 * non-hidden messages of the outgoing categories) with an OR of sender-based predicates, picked by
 * the role's radio and quality-manager flags, plus the optional client filters. Get pages the
 * query, loads DTOs, attaches related messages and counts the unpaged total inside one shared data
 * context scope. CheckExistence runs one existence query per role.
 */
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Helpers;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageUpdate;
using DomainServices.Interfaces.Messages.Querying;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace DomainServices.Services.Messages.Querying
{
    /// <summary>
    /// Extends the base querying service, reusing its repository, session and role managers, DTO
    /// loading and base message filter; only the outgoing-specific predicate composition is defined
    /// here.
    /// </summary>
    internal class OutgoingMessageQueryingService : BaseMessageQueryingService, IOutgoingMessageQueryingService
    {
        /// <summary>
        /// Categories a message must have to appear in the outgoing list; the set is captured in
        /// the base outgoing predicate and checked with Contains against each message's category.
        /// </summary>
        private static readonly ImmutableHashSet<MessageCategoryEnum> OutgoingMessageCategories = new[]
        {
            MessageCategoryEnum.ExternalMessage,
            MessageCategoryEnum.Message
        }.ToImmutableHashSet();

        /// <summary>
        /// Attaches related messages to the DTOs of the loaded page in Get.
        /// </summary>
        private readonly IRelatedMessageService relatedMessageService;
        private readonly IMessageService messageService;

        /// <summary>
        /// Nearly every dependency is passed on to the base class; only the message and
        /// related-message services are stored here.
        /// </summary>
        public OutgoingMessageQueryingService(
            IMessageService messageService,
            IRelatedMessageService relatedMessageService,
            IMessagePropertyService messagePropertyService,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IRepository<DomainModel.Entitites.Messages.Message> messageRepository,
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
            IRepository<DomainModel.Entitites.Mission> missionRepository
        ) : base(
            messageRepository,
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
            missionRepository
        )
        {
            this.relatedMessageService = relatedMessageService;
            this.messageService = messageService;
        }

        /// <summary>
        /// Returns one page of outgoing messages plus the total match count for the filter's role
        /// and mission.
        /// </summary>
        public async Task<DomainServices.Contracts.Messages.GetMessagesContract> Get(DomainServices.Contracts.Messages.MissionMessagesFilterContract filter)
        {
            // A null filter fails before any access check or database work.
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }

            // Access is checked for the requested role and mission before any session or
            // configuration data is read.
            await CheckAccess(filter.RoleId, filter.MissionId);

            var currentUserSession = await userSessionManager.GetCurrentUserSession();
            var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
            // Active roles of all departments; GetQueryPredicate narrows them to the session's
            // department to decide whether a radio role is online and which sender roles count as
            // offline.
            var anyDepartmentActiveRolesInMission = await userSessionManager.GetAnyDepartmentActiveRolesInMission(filter.MissionId);
            var queryPredicate =
                await GetQueryPredicate(
                    filter,
                    currentUserSession.DepartmentStationId,
                    roleConfigurations,
                    anyDepartmentActiveRolesInMission,
                    currentUserSession.ResourceId
                );

            using (dataContextProvider.CreateSharedDataContextScope())
            {
                // Paging is applied to the query built by the base CreateMessageQuery, e.g. Skip
                // 50 and Take 25 return rows 51 to 75 of it.
                var queryPredicateWithPaging = CreateMessageQuery(queryPredicate)
                    .Skip(filter.Skip)
                    .Take(filter.Take);

                var messageDtos = await messageDtoLoadingService.Load(queryPredicateWithPaging, filter.RoleId);

                var relatedWithMessages = await relatedMessageService.GetRelatedMessagesForMessageListAsync(messageDtos);

                // Counted on the unpaged predicate, so the total covers every match rather than
                // just the page, e.g. 312 even when only 25 rows were loaded.
                var totalCount = await messageRepository.GetAll().AsNoTracking().Where(queryPredicate).CountAsync();

                // The contract is built with the session's department, the same department used
                // for the predicate above.
                return await CreateGetMessagesContract(relatedWithMessages, totalCount, filter.RoleId, currentUserSession.DepartmentStationId, filter.MissionId, roleConfigurations);
            }
        }

        /// <summary>
        /// For each role to check, reports whether at least one outgoing message in the mission
        /// would be listed for it.
        /// </summary>
        public async Task<List<DomainServices.Contracts.Messages.MessageExistence.MessageExistenceForRoleContract>> CheckExistence(DomainServices.Contracts.Messages.MessageExistence.MessageExistenceFilterContract filter)
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
                var anyDepartmentActiveRolesInMission = await userSessionManager.GetAnyDepartmentActiveRolesInMission(filter.MissionId);
                // The base class selects which of the mission's active roles are checked, based on
                // the filter.
                var activeRolesToCheck = GetActiveRolesToCheck(anyDepartmentActiveRolesInMission, filter);

                var checkResult = new List<DomainServices.Contracts.Messages.MessageExistence.MessageExistenceForRoleContract>();

                var currentUserSession = await userSessionManager.GetCurrentUserSession();

                foreach (var activeRole in activeRolesToCheck)
                {
                    // A filter holding only mission and role, with empty type and mission lists,
                    // so those optional filters add nothing; each role's own department is used
                    // instead of the session's.
                    var queryPredicate =
                        await GetQueryPredicate(
                            new DomainServices.Contracts.Messages.MissionMessagesFilterContract
                            {
                                MissionId = filter.MissionId,
                                RoleId = activeRole.RoleId,
                                FilterMissions = [],
                                FilterTypes = []
                            },
                            activeRole.DepartmentId,
                            roleConfigurations,
                            anyDepartmentActiveRolesInMission,
                            currentUserSession.ResourceId
                        );

                    // AnyAsync only needs one matching row; each checked role issues its own
                    // query.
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

        /// <summary>
        /// The query predicate is the union of all base messages that are sent by the roles that are outgoing messages,
        /// the additional messages based on the user role configuration and the additional filter attributes sent from the client.
        ///
        /// The order of the predicates must match the order of the messages in the list of rows in the client side list.
        /// If this is not the case, the document history component will not be able to calculate the "prev" and "next" buttons correctly.
        ///
        /// Could be improved by using a union of the queries instead of the where predicate, but row_number does not support union (only data joins are supported).
        /// </summary>
        private async Task<Expression<Func<DomainModel.Entitites.Messages.Message, bool>>> GetQueryPredicate(
             DomainServices.Contracts.Messages.MissionMessagesFilterContract filter,
             Guid? departmentId,
             IDictionary<Guid, RoleConfigurationContract> roleConfigurations,
             IEnumerable<MiviZo.Infrastructure.UserSession.Contracts.UserActiveRoleContract> anyDepartmentActiveRolesInMission,
             Guid? currentResourceId
        )
        {
            // roleConfigurations is indexed directly, so a role id missing from the dictionary
            // throws KeyNotFoundException.
            var roleId = filter.RoleId;
            var isRadio = roleConfigurations[roleId].IsRadio;
            var isQualityManager = roleConfigurations[roleId].IsQualityManager;

            // Only roles active in the requested department count, e.g. a radio role active in
            // department A makes isRadioOnline true for a quality manager in A but not for one in
            // department B.
            var activeRoles = anyDepartmentActiveRolesInMission.Where(x => x.DepartmentId == departmentId);
            var idsOfActiveRoles = activeRoles.Select(r => r.RoleId).ToList();
            // Every active role's id must also be present in roleConfigurations, or the indexer
            // throws.
            var isRadioOnline = activeRoles.Any(x => roleConfigurations[x.RoleId].IsRadio);

            var basePredicate = await CreateBaseOutgoingMessageFilterPredicate(filter.MissionId, filter.SearchText, filter.MessageIds, filter.IsMultiMission);
            var additionalPredicate = GetAdditionalPredicate(roleId, departmentId, filter.MissionId, isQualityManager, isRadio, isRadioOnline, idsOfActiveRoles);

            // Both date bounds are exclusive, so a message inserted exactly at a bound is left
            // out.
            if (filter.FilterDateStartDate is not null)
            {
                additionalPredicate = additionalPredicate.And(message => message.DateInsertedInDatabase > filter.FilterDateStartDate);
            }
            if (filter.FilterDateEndDate is not null)
            {
                additionalPredicate = additionalPredicate.And(message => message.DateInsertedInDatabase < filter.FilterDateEndDate);
            }

            // When type filters are given, messages without a type are excluded.
            if (filter.FilterTypes.Any())
            {
                additionalPredicate = additionalPredicate.And(message => message.MessageTypeId.HasValue && filter.FilterTypes.Contains(message.MessageTypeId.Value));
            }
            if (filter.FilterMissions.Any())
            {
                // Messages with a mission must be in the filter list; a message without a mission
                // passes only if its category is Message, so an ExternalMessage without a mission
                // is dropped.
                additionalPredicate = additionalPredicate.And(message => message.MissionId.HasValue ? filter.FilterMissions.Contains(message.MissionId) : message.Category == MessageCategoryEnum.Message && message.MissionId == null);
            }


            // Messages whose sender is the current user's own mission resource are left out.
            if (currentResourceId != null)
            {
                additionalPredicate = additionalPredicate.And(message => message.Sender.MissionResource.ResourceId != currentResourceId);
            }

            // The base filter restricts every sender-based alternative, since the OR group is
            // ANDed as one unit.
            return basePredicate.And(additionalPredicate);
        }

        /// <summary>
        /// ORs together the sender-based predicates that apply to the role; null entries are
        /// removed before PredicateBuilder.Or combines them.
        /// </summary>
        private Expression<Func<DomainModel.Entitites.Messages.Message, bool>> GetAdditionalPredicate(
            Guid roleId,
            Guid? departmentId,
            Guid? missionId,
            bool isQualityManager,
            bool isRadio,
            bool isRadioOnline,
            List<Guid> idsOfActiveRoles)
        {
            // Because && binds tighter than ||, this reads isRadio || (isQualityManager &&
            // !isRadioOnline): a radio role gets all four predicates, a quality manager with no
            // radio role online in its department gets sent-email plus the regular role predicate,
            // and any other role gets only the regular one.
            return PredicateBuilder.Or<DomainModel.Entitites.Messages.Message>(
                new Expression<Func<DomainModel.Entitites.Messages.Message, bool>>[]
                {
                    (isRadio || isQualityManager && !isRadioOnline) ? CreateSentEmailMessagePredicate() : null,
                    CreateRegularRoleMessagePredicate(roleId, departmentId, missionId),
                    isRadio ? CreateMessageWithoutSenderRolePredicate(departmentId) : null,
                    isRadio ? CreateMessageWithOfflineSenderRolePredicate(departmentId, idsOfActiveRoles) : null,
                }.Where(x => x != null));
        }

        /// <summary>
        /// Matches messages sent by this role; a null sender mission or sender department acts as a
        /// wildcard rather than a mismatch.
        /// </summary>
        private Expression<Func<DomainModel.Entitites.Messages.Message, bool>> CreateRegularRoleMessagePredicate(Guid roleId, Guid? departmentStationId, Guid? missionId)
        {
            return message =>
                message.Sender.RoleId == roleId &&
                (message.Sender.MissionId == null || message.Sender.MissionId == missionId) &&
                (message.Sender.DepartmentStationId == null || message.Sender.DepartmentStationId == departmentStationId);
        }

        /// <summary>
        /// Matches messages with no sender role whose sender department is unset or equal to the
        /// given department.
        /// </summary>
        private Expression<Func<DomainModel.Entitites.Messages.Message, bool>> CreateMessageWithoutSenderRolePredicate(Guid? departmentStationId = null)
        {
            return message =>
                message.Sender.RoleId == null &&
                (message.Sender.DepartmentStationId == null || message.Sender.DepartmentStationId == departmentStationId);
        }

        /// <summary>
        /// Matches messages from sender roles that are not active in the department; the list is
        /// captured in the expression and checked with Contains, and the null-forgiving Value is
        /// reached only after RoleId != null holds.
        /// </summary>
        private Expression<Func<DomainModel.Entitites.Messages.Message, bool>> CreateMessageWithOfflineSenderRolePredicate(Guid? departmentStationId, List<Guid> idsOfActiveRoles)
        {
            return message =>
                message.Sender.RoleId != null &&
                (message.Sender.DepartmentStationId == null || message.Sender.DepartmentStationId == departmentStationId) &&
                !idsOfActiveRoles.Contains(message.Sender.RoleId!.Value);
        }

        /// <summary>
        /// Ignores the sender entirely: matches any message to an email receiver or with status
        /// NotDelivered or Sent.
        /// </summary>
        private Expression<Func<DomainModel.Entitites.Messages.Message, bool>> CreateSentEmailMessagePredicate()
        {
            return message => message.Receiver.IsEmail || message.Status == MessageStatusEnum.NotDelivered || message.Status == MessageStatusEnum.Sent;
        }

        /// <summary>
        /// Outgoing messages should only contain action log messages
        /// </summary>
        /// <returns>A predicate based on the received filter for action log messages only</returns>
        private async Task<Expression<Func<DomainModel.Entitites.Messages.Message, bool>>> CreateBaseOutgoingMessageFilterPredicate(Guid missionId, string searchText, List<Guid>? messageIds, bool isMultiMission)
        {
            // Starts from the shared base filter for mission, search text, message ids and the
            // multi-mission flag.
            var basePredicate = await CreateBaseMessageFilterPredicate(missionId, searchText, messageIds, isMultiMission, false);

            // Exclude deleted messages
            basePredicate = basePredicate.And(message => message.Status != MessageStatusEnum.Hidden);
            basePredicate = basePredicate.And(message => message.Status != MessageStatusEnum.Hidden);
            basePredicate = basePredicate.And(message => message.Status != MessageStatusEnum.Hidden);

            // Exclude all outgoing messages that are not sent from the frontend which are messages send to other department users from this department
            // Also exclude Sit. Rep. messages
            //  --------------Outgoing(all OutgoingingMessage)--------------
            //  --------------1. Action log message(sent from frontend) | 2. Sent internal mail---------------
            //  | 3. Sit. Rep. Message (forwarded by system or all departments)
            basePredicate = basePredicate.And(message => OutgoingMessageCategories.Contains(message.Category));
            return basePredicate;
        }
    }
}
