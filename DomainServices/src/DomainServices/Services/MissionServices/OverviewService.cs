/*
 * Builds the message overview for a mission. A filter contract becomes one LINQ predicate over
 * messages. Matches are grouped by group key, parent message and category, counted and paged by
 * their newest creation date. The full rows for the page's groups then come from one raw SQL
 * query, optionally enriched with attachments and related messages. GetMessages runs this chain
 * inside one shared data-context scope. GetForm and GetOverviewFilterOptions supply the filter
 * form's message types and the categories the current license allows.
 */
#nullable enable
using Common;
using Common.Attributes;
using Common.Database;
using Common.Enums.EntityEnums;
using Common.Extensions;
using Common.Logging;
using Common.Roles;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainModel.Helpers;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Overview;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Administration.Roles;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageUpdate;
using DomainServices.Interfaces.Messages.Querying;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Licensing;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using static Common.Enums.EntityEnums.MessageCategoryEnumHelper;

namespace DomainServices.Services.MissionServices;

internal partial class OverviewService(
    ILogger logger,
    IDatabaseOperationsSqlProvider dbOperationProvider,
    IMessageService messageService,
    IRelatedMessageService relatedMessageService,
    IRepository<MessageRelation> messageRelationRepository,
    IRepository<Message> messageRepository,
    IDataContextProvider<DataEntitiesContext> dataContextProvider,
    IRepository<MessageType> messageTypeRepository,
    IOverviewMessageGroupService overviewMessageGroupService,
    IOverviewMessageContractCreatorService overviewMessageContractCreatorService,
    IMessageUpdateSituationReportFlagSubservice messageUpdateSituationReportFlagService,
    IMessageUpdatePressReleaseFlagSubservice messageUpdatePressReleaseFlagService,
    IMessageUpdateNewsMessageFlagSubservice messageUpdateNewsMessageFlagService,
    ILicenseManager licenseManager,
    IMessageDtoLoadingService messageDtoLoadingService,
    IRoleConfigurationManager roleConfigurationManager,
    IMessageDateTimeProvider messageDateTimeProvider,
    IUserSessionManager userSessionManager,
    IRepository<Mission> missionRepository,
    ICachedRoleFunctionsProviderSubservice cachedRoleFunctionsProviderSubservice) : IOverviewService
{
    private static MessageCategoryEnum[] filterByMessageTypeCategories;

    /// <summary>
    /// Runs the whole overview pipeline for one filter and returns the current page of messages
    /// together with the number of groups before paging.
    /// </summary>
    public async Task<GetOverviewMessagesContract> GetMessages(OverviewFilterContract filter)
    {
        // Opens a shared scope for the whole method, so the grouping query, the raw SQL query and
        // the attachment query below all take their contexts from dataContextProvider while it is
        // open.
        using var dataContextScope = dataContextProvider.CreateSharedDataContextScope();

        // Requested message ids are widened to every message in the same groups, so a selected
        // message brings its whole group into the overview; an empty or null list skips this and
        // the id filter later.
        if (filter.MessageIds != null && filter.MessageIds.Any())
        {
            filter.MessageIds = (await overviewMessageGroupService.GetIdsOfAllMessagesBelongingToGroups(filter.MessageIds)).ToList();
        }

        var messagesGroupWithTotalCount = await GetOverviewMessageGroupKeys(filter, true);
        var messages = await GetOverviewMessageContracts(messagesGroupWithTotalCount.GroupKeys, filter.RoleId, filter.MissionId, true, filter.isMultiMission, filter.IncludeAttachments, filter.ActiveRoleIds);

        return new GetOverviewMessagesContract
        {
            Messages = messages,
            TotalMessagesCount = messagesGroupWithTotalCount.TotalCount,
        };
    }

    /// <summary>
    /// Collects the distinct sender and receiver texts of a mission's messages for filter
    /// drop-downs. With isMultiMission, the messages of the mission's child missions are added.
    /// </summary>
    public async Task<MessageSenderReceiverDto> GetSenderAndReceiver(Guid missionId, bool isMultiMission)
    {
        Expression<Func<Message, bool>> filterPredicate = message => message.MissionId == missionId;

        if (isMultiMission)
        {
            var mission = await missionRepository.GetSingleByIdAsync(missionId);

            // A mission that cannot be found, or has no children, leaves the predicate matching
            // only missionId; each foreach iteration captures its own child, so every child id is
            // kept.
            foreach (var child in mission?.ChildMissions ?? new())
            {
                filterPredicate = filterPredicate.Or(message => message.MissionId == child.Id);
            }
        }

        // Only the two text columns are projected and read without tracking, and duplicates are
        // removed in memory afterwards.
        var messages = await messageRepository.GetMany(filterPredicate).AsNoTracking().Select(q => new { Sender = q.Sender.Text, Receiver = q.Receiver.Text }).ToListAsync();

        var senders = messages.Select(q => q.Sender).Distinct().ToList();
        var receivers = messages.Select(q => q.Receiver).Distinct().ToList();

        // Null or empty names are replaced by fixed placeholder strings, so the lists never hold
        // null or "".
        var result = new MessageSenderReceiverDto
        {
            SenderNames = senders.Select(q => string.IsNullOrEmpty(q) ? "empty_sender" : q).ToList(),
            ReceiverNames = receivers.Select(q => string.IsNullOrEmpty(q) ? "empty_receiver" : q).ToList()
        };

        return result;
    }

    /// <summary>
    /// Writes one info log line with the current user's id and every public property of the filter,
    /// formatted as "Name: value" pairs joined by ", ".
    /// </summary>
    private async Task LogCurrentFilterProperties(OverviewFilterContract filter)
    {
        var currentUserSession = await userSessionManager.GetCurrentUserSession();
        Func<Func<object, string>, PropertyInfo, string> getValue = (converter, prop) =>
        {
            var val = prop.GetValue(filter);
            // List values are rendered as "[a, b]" from their elements; other values use ToString,
            // and a null value gives an empty text after the colon.
            var valAsString = val is System.Collections.IList list
                ? "[" + string.Join(", ", list.Cast<object>()) + "]"
                : val?.ToString();

            return $"{prop.Name}: {valAsString}";
        };
        var filterProperties = filter.GetType().GetProperties().Select(prop => getValue(val => val.ToString(), prop)).Aggregate((prop1, prop2) => $"{prop1}, {prop2}");
        logger.Info($"User {currentUserSession.UserId} requested overview messages with filter {filterProperties}");
    }

    /// <summary>
    /// Builds the grouped query, counts all groups before paging, then returns one page of group
    /// keys ordered newest first; for example, Skip 20 and Take 10 return groups 21 to 30.
    /// </summary>
    private async Task<OverviewMessageGroupKeys> GetOverviewMessageGroupKeys(OverviewFilterContract filter, bool isSimulationTrainer)
    {
        // The calculated current time for the mission is passed down as the reference point for
        // the completed-time range filter.
        var query = await GetOverviewMessageGroupKeysQuery(filter, await messageDateTimeProvider.GetCalculatedUtcNow(filter.MissionId), isSimulationTrainer);
        var count = await query.CountAsync();
        var groupKeys = await query.OrderByDescending(x => x.DateCreated).Skip(filter.Skip).Take(filter.Take).ToListAsync();

        return new OverviewMessageGroupKeys(count, groupKeys);
    }

    /// <summary>
    /// Returns an unexecuted query of one row per group key, parent message id and category, dated
    /// by the latest DateCreated among the group's matching messages.
    /// </summary>
    private async Task<IQueryable<OverviewMessageGroupKeyWithDateCreatedContract>> GetOverviewMessageGroupKeysQuery(OverviewFilterContract filter, DateTime currentDate, bool isSimulationTrainer)
    {
        var filterPredicate = await CreateFilterPredicate(filter, currentDate, isSimulationTrainer);
        // A null predicate falls back to matching every message.
        var query = messageRepository.GetMany(filterPredicate ?? (m => true))
                                     .GroupBy(m => new { m.MessageGroupKey, m.ParentMessageId, m.Category })
                                     .Select(mg => new OverviewMessageGroupKeyWithDateCreatedContract
                                     {
                                         MessageGroupKey = mg.Key.MessageGroupKey,
                                         ParentMessageId = mg.Key.ParentMessageId,
                                         Category = mg.Key.Category,
                                         DateCreated = mg.Max(y => y.DateCreated),
                                     });
        return query;
    }

    /// <summary>
    /// Loads the full overview contracts for one page of group keys with a provider-specific raw
    /// SQL query, then adds attachments and related messages.
    /// </summary>
    private async Task<IEnumerable<OverviewMessageContract>> GetOverviewMessageContracts(
    IEnumerable<OverviewMessageGroupKeyContract> groupKeys,
    Guid? roleId,
    Guid missionId,
    bool isSimulationTrainer,
    bool isMultiMission,
    bool includeAttachments,
    List<Guid>? activeRoleIds = null)
    {
        var mgks = groupKeys.ToList();
        // An empty page returns at once, before any role lookups or SQL are built.
        if (mgks.Count == 0)
            return Array.Empty<OverviewMessageContract>();

        // Without an explicit list of active roles, the single roleId becomes the list; with
        // neither, the list is empty, and all three flag permissions below become false.
        activeRoleIds ??= roleId.HasValue ? new List<Guid> { roleId.Value } : new();

        // Each permission is true when at least one active role has the matching role function;
        // the results go to the SQL as parameters.
        bool canUpdatePressRelease = await CanUpdateFlagForAnyActiveRole(activeRoleIds, RoleFunctionEnum.SetFilterStatusPressRelease);
        bool canUpdateSituationReport = await CanUpdateFlagForAnyActiveRole(activeRoleIds, RoleFunctionEnum.SetFilterStatusSituationReport);
        bool canUpdateNewsMessageFlag = await CanUpdateFlagForAnyActiveRole(activeRoleIds, RoleFunctionEnum.NewsFeaturesEditingNews);

        var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
        // The role-type flags stay false when no roleId is given; otherwise they are read from
        // that role's configuration entry.
        var isRadio = roleId.HasValue && roleConfigurations[roleId.Value].IsRadio;
        var isQualityManager = roleId.HasValue && roleConfigurations[roleId.Value].IsQualityManager;
        var isAssistant = roleId.HasValue && roleConfigurations[roleId.Value].IsAssistant;
        var isIncomingMailMonitoring = roleId.HasValue && roleConfigurations[roleId.Value].IsIncomingMailMonitoring;

        var context = dataContextProvider.Get();
        // PostgreSQL needs quoted column names, so with alias m a column becomes
        // m."MessageGroupKey" there and m.MessageGroupKey on other providers.
        string tablePrefix = context.DatabaseProvider == DatabaseProvider.PostgreSQL ? "m.\"" : "m.";
        string tableSuffix = context.DatabaseProvider == DatabaseProvider.PostgreSQL ? "\"" : "";

        var groupKeyParams = new List<object>();
        // One parenthesised condition per group key, joined with "or". For two keys, where only
        // the first has a parent, the result is (m.MessageGroupKey = @groupKey0 and
        // m.ParentMessageId=@parentMessageId0 and m.Category=N) or (m.MessageGroupKey = @groupKey1
        // and m.ParentMessageId is null and m.Category=M). The parameter names carry the key's
        // index, so they stay unique across keys.
        string groupKeyWhere = string.Join(" or ",
            mgks.Select((n, i) =>
            {
                groupKeyParams.Add(context.GetParameter($"groupKey{i}", n.MessageGroupKey));
                // A missing parent id becomes an "is null" test and adds no parameter, because "=
                // NULL" would match no row in SQL.
                string parentCondition = " is null";
                if (n.ParentMessageId.HasValue)
                {
                    groupKeyParams.Add(context.GetParameter($"parentMessageId{i}", n.ParentMessageId.Value));
                    parentCondition = $"=@parentMessageId{i}";
                }

                return $"({tablePrefix}MessageGroupKey{tableSuffix} = @groupKey{i} and " +
                       $"{tablePrefix}ParentMessageId{tableSuffix}{parentCondition} and " +
                       $"{tablePrefix}Category{tableSuffix}={(int)n.Category})";
            }));

        // ViewedByReceiver is always part of the mask, and role-type bits are added; a
        // quality-manager role gives ViewedByReceiver | ViewedByQualityManager, sent to the query
        // as its integer value.
        MessageViewStatusEnum viewStatus = MessageViewStatusEnum.None;
        viewStatus |= MessageViewStatusEnum.ViewedByReceiver;
        if (isQualityManager) viewStatus |= MessageViewStatusEnum.ViewedByQualityManager;
        if (isRadio) viewStatus |= MessageViewStatusEnum.ViewedByRadio;
        if (isAssistant) viewStatus |= MessageViewStatusEnum.ViewedByAssistant;

        // These parameter names must match the placeholders in the SQL text from
        // GetOverviewMessageContractsQuery; a missing role is sent as Guid.Empty.
        object[] sqlparams =
        {
            context.GetParameter("canUpdatePressRelease", canUpdatePressRelease),
            context.GetParameter("canUpdateSituationReport", canUpdateSituationReport),
            context.GetParameter("canUpdateNewsMessageFlag", canUpdateNewsMessageFlag),
            context.GetParameter("viewStatusMask", (int)viewStatus),
            context.GetParameter("roleId", roleId ?? Guid.Empty),
            context.GetParameter("missionId", missionId),
            context.GetParameter("isMultiMission", isMultiMission)
        };

        if (groupKeyWhere == "")
        {
            return Array.Empty<OverviewMessageContract>();
        }

        var sql = dbOperationProvider.GetOverviewMessageContractsQuery(groupKeyWhere);
        // The fixed parameters come first and the per-group-key parameters follow, all bound by
        // name to the SQL built above.
        var messageQuery = dataContextProvider.Get().Database.SqlQueryRaw<OverviewMessageContract>(sql, sqlparams.Concat(groupKeyParams).ToArray());

        var result = await messageQuery.ToListAsync();
        // Attachments for all returned messages are loaded in one query and then handed out to
        // each message by MessageId, so each message gets only its own attachments.
        if (includeAttachments)
        {
            var messageIds = result.Select(m => m.Id).ToList();
            var attachments = await dataContextProvider.Get().Set<MessageAttachment>()
                                                           .Where(ma => messageIds.Contains(ma.MessageId))
                                                           .ToListAsync();
            foreach (var message in result)
            {
                message.Attachments = attachments.Where(a => a.MessageId == message.Id).ToList();
            }
        }

        // The list is passed through the related-message service, and its returned list is the
        // result.
        result = await relatedMessageService.GetRelatedMessagesForMessageContractListAsync(result);
        return result;
    }

    /// <summary>
    /// Builds the filter form data: every message type ordered by name and marked enabled, plus the
    /// message categories the overview may show.
    /// </summary>
    public async Task<OverviewGetFormContract> GetForm()
    {
        var messageTypes = await messageTypeRepository.GetAll()
                                              .AsNoTracking()
                                              .OrderBy(x => x.Name)
                                              .Select(x => new MessageTypeOverviewContract
                                              {
                                                  Id = x.Id,
                                                  Name = x.Name,
                                                  IsEnabled = true,
                                              })
                                              .ToListAsync();

        var categories = new List<OverviewEnumContract<MessageCategoryEnum>>();
        var enumValues = Enum.GetValues(typeof(MessageCategoryEnum)).Cast<MessageCategoryEnum>();

        var license = await licenseManager.GetLicense();

        // A category is offered when its attribute marks it visible and it either needs no license
        // feature or the current license has that feature enabled.
        foreach (var enumVal in enumValues)
        {
            var overviewFilterOptions = GetOverviewFilterOptions(enumVal);
            if (overviewFilterOptions.IsVisible && (string.IsNullOrEmpty(overviewFilterOptions.LicenseFeatureName) || license.Features.GetValue(overviewFilterOptions.LicenseFeatureName)))
            {
                categories.Add(new OverviewEnumContract<MessageCategoryEnum>(
                    enumVal,
                    overviewFilterOptions.IsEnabledByDefault));
            }
        }

        return new OverviewGetFormContract
        {
            MessageTypes = messageTypes,
            MessageCategories = categories.OrderBy(x => x.Name)
        };
    }

    /// <summary>
    /// Reads the OverviewFilterOptionsAttribute of one MessageCategoryEnum member and pairs it with
    /// the license feature name that category needs, if any. enumObj must be a defined
    /// MessageCategoryEnum member, because the field is looked up by its name and the value is cast
    /// to that enum.
    /// </summary>
    public MessageCategoryFilterOptions GetOverviewFilterOptions(object enumObj)
    {
        // Only the categories listed here depend on a license feature; two victims categories
        // share one feature name.
        var localizationDictionary = new Dictionary<MessageCategoryEnum, string>()
        {
              { MessageCategoryEnum.StructureChange, "Organogram" },
              { MessageCategoryEnum.CrmTask, "Crm" },
              { MessageCategoryEnum.ExternalMessage, "Email" },
              { MessageCategoryEnum.VictimsReport, "Victims" },
              { MessageCategoryEnum.VictimsTransportReport, "Victims" },
              { MessageCategoryEnum.ElsMessage, "Els" },
              { MessageCategoryEnum.MapNote, "TacticalMap" }
        };

        var attrs = enumObj.GetType().GetField(enumObj.ToString())
            .GetCustomAttributes();
        var filterOptionsAttr = attrs.FirstOrDefault(atr => atr is OverviewFilterOptionsAttribute) as OverviewFilterOptionsAttribute;

        // For a category not in the dictionary, the out value stays null, which GetForm's
        // IsNullOrEmpty check treats as needing no license.
        localizationDictionary.TryGetValue((MessageCategoryEnum)enumObj, out var licenceFeautureName);

        // A member without the attribute is reported as hidden, not enabled by default, and
        // needing no license feature.
        return filterOptionsAttr != null ? new MessageCategoryFilterOptions(filterOptionsAttr.IsVisible, filterOptionsAttr.IsEnabledByDefault, licenceFeautureName!) : new MessageCategoryFilterOptions(false, false, "");
    }

    /// <summary>
    /// Starts every overview predicate by limiting it to the mission. A message belongs when its
    /// own or its related mission is missionId; in multi-mission mode, messages whose own mission
    /// is a child of it match too.
    /// </summary>
    private async Task<Expression<Func<Message, bool>>> CreateBaseFilterPredicate(bool isSimulationTrainer, Guid missionId, bool isMultiMission)
    {
        Expression<Func<Message, bool>> missionPredicate = message => message.MissionId == missionId || message.RelatedMissionId == missionId;

        if (isMultiMission)
        {
            var mission = await missionRepository.GetSingleByIdAsync(missionId);

            // Child missions are matched only through MissionId, not through RelatedMissionId.
            foreach (var child in mission?.ChildMissions ?? new())
            {
                missionPredicate = missionPredicate.Or(message => message.MissionId == child.Id);
            }
        }

        Expression<Func<Message, bool>> predicate = message => true;
        predicate = predicate.And(missionPredicate);

        // Unused (draft) and hidden (deleted) messages never appear. Messages with null or empty
        // text are always excluded. MessageStatusEnum has no processing or educational status, so
        // there is no trainer-only status to filter here.
        return predicate.And(message => message.Status != MessageStatusEnum.NotUsed &&
                                        message.Status != MessageStatusEnum.Hidden &&
                                        !string.IsNullOrEmpty(message.Text));
    }

    /// <summary>
    /// Matches messages whose sender or receiver has the given role; a null roleId matches no
    /// message.
    /// </summary>
    private static Expression<Func<Message, bool>> CreateFilterByRolePredicate(Guid? roleId)
    {
        return message => roleId.HasValue && (message.Sender.RoleId == roleId || message.Receiver.RoleId == roleId);
    }

    /// <summary>
    /// Precondition: messageTypes must not be null, as it is enumerated directly; a null category
    /// list counts as empty, so matches are then by type only.
    /// </summary>
    private static Expression<Func<Message, bool>> CreateTypesAndCategoriesPredicate(IEnumerable<Guid> messageTypes, IEnumerable<MessageCategoryEnum> messageCategories)
    {
        // A message matches by its type or by its category.
        var typeIds = messageTypes.ToList();
        var categories = messageCategories?.ToList() ?? new List<MessageCategoryEnum>();
        return message => (message.MessageTypeId.HasValue && typeIds.Contains(message.MessageTypeId.Value)) || categories.Contains(message.Category);
    }

    /// <summary>
    /// Matches messages where the department appears on either side, assigned directly or through
    /// the party's organogram area.
    /// </summary>
    private static Expression<Func<Message, bool>> CreateFilterByDepartmentPredicate(Guid departmentId)
    {
        return message => message.Sender.DepartmentStationId == departmentId ||
                          message.Sender.OrganogramArea.DepartmentStationId == departmentId ||
                          message.Receiver.DepartmentStationId == departmentId ||
                          message.Receiver.OrganogramArea.DepartmentStationId == departmentId;
    }

    /// <summary>
    /// Combines the base mission predicate with every filter option. A status, direction or note
    /// flag that is false excludes those messages. The press, situation, news, attachment,
    /// favourite and link flags instead require the property when true.
    /// </summary>
    private async Task<Expression<Func<Message, bool>>> CreateFilterPredicate(OverviewFilterContract filter, DateTime currentDate, bool isSimulationTrainer)
    {
        var predicate = await CreateBaseFilterPredicate(isSimulationTrainer, filter.MissionId, filter.isMultiMission);

        if (!filter.Incoming)
            predicate = predicate.And(message => message.Direction != MessageDirectionEnum.Incoming);

        if (!filter.Outgoing)
            predicate = predicate.And(message => message.Direction != MessageDirectionEnum.Outgoing);

        if (!filter.Note)
            predicate = predicate.And(message => message.Category != MessageCategoryEnum.Note);

        if (!filter.Open)
            predicate = predicate.And(message => message.Status != MessageStatusEnum.Open);

        if (!filter.Completed)
            predicate = predicate.And(message => message.Status != MessageStatusEnum.Completed);

        if (!filter.Sent)
            predicate = predicate.And(message => message.Status != MessageStatusEnum.Sent);

        if (!filter.Planned)
            predicate = predicate.And(message => message.Status != MessageStatusEnum.ToSend);

        if (!filter.InProgress)
            predicate = predicate.And(message => message.Status != MessageStatusEnum.InProcess);

        if (filter.PressRelease)
            predicate = predicate.And(message => message.IsPressRelease);

        if (filter.SituationReport)
            predicate = predicate.And(message => message.IsSituationReport);

        if (filter.NewsMessages)
            predicate = predicate.And(message => message.IsNewsMessage);

        if (filter.WithAttachments)
            predicate = predicate.And(message => message.Attachments.Any());

        // The favourite filter applies only when a role is given, because favourites are stored
        // per role.
        if (filter.Favourite && filter.RoleId != null)
            predicate = predicate.And(message => message.FavouriteForRoles.Any(x => x.RoleId == filter.RoleId));

        // The numeric value of the range is taken as hours back from currentDate; a value of 8
        // keeps completed messages finished in the last 8 hours, and messages not completed pass
        // regardless of their date.
        if (filter.CompletedTimeRange != TimeFilterStatesEnum.All)
        {
            var latestDate = currentDate.AddHours(((int)filter.CompletedTimeRange) * -1);
            predicate = predicate.And(message => message.DateCompleted >= latestDate || message.Status != MessageStatusEnum.Completed);
        }

        // Type and category filtering is applied only when a type list is present; a non-null
        // empty type list then matches by category alone.
        if (filter.MessageTypes != null)
        {
            predicate = predicate.And(CreateTypesAndCategoriesPredicate(filter.MessageTypes, filter.MessageCategories));
        }

        // The phrase is searched as a substring in the text, sender, receiver and both numbers;
        // the numbers are checked only when not null.
        if (!string.IsNullOrEmpty(filter.SearchPhrase))
            predicate = predicate.And(message =>
                message.Text.Contains(filter.SearchPhrase) ||
                message.Sender.Text.Contains(filter.SearchPhrase) ||
                message.Receiver.Text.Contains(filter.SearchPhrase) ||
                (message.GlobalNumber != null && message.GlobalNumber.Contains(filter.SearchPhrase)) ||
                (message.LocalNumber != null && message.LocalNumber.Contains(filter.SearchPhrase)));

        // Role, department, organogram and resource conditions are always added, even when they
        // leave the predicate unchanged.
        predicate = predicate.And(CreateSendersAndReceiversPredicate(filter));

        if (filter.MessageIds != null && filter.MessageIds.Any())
            predicate = predicate.And(message => filter.MessageIds.Contains(message.Id));

        // Loads the mission's message relations into memory here, then keeps messages that appear
        // on either side of any relation.
        if (filter.WithLink)
        {
            var messagesWithLink = messageRelationRepository.GetAll().Where(q => q.Message.MissionId == filter.MissionId && q.OtherMessage.MissionId == filter.MissionId).ToList();
            var messagesWithLinkSeparated = messagesWithLink.SelectMany(q => new List<Guid> { q.MessageId, q.OtherMessageId }).ToList();

            predicate = predicate.And(message => messagesWithLinkSeparated.Contains(message.Id));
        }

        // Both date bounds are inclusive and can be used separately.
        if (filter.FilterStartDate.HasValue)
            predicate = predicate.And(message => message.DateCreated >= filter.FilterStartDate.Value);

        if (filter.FilterEndDate.HasValue)
            predicate = predicate.And(message => message.DateCreated <= filter.FilterEndDate.Value);

        // Sender and receiver role/department filters are built by the message service, which
        // receives the predicate so far and a flag that selects the sender (true) or receiver
        // (false) side.
        if (filter.FilterRoleDepartmentSender != null)
        {
            predicate = messageService.CreateRoleDepartmentFilter(predicate, filter.FilterRoleDepartmentSender, true);
        }

        if (filter.FilterRoleDepartmentReceiver != null)
        {
            predicate = messageService.CreateRoleDepartmentFilter(predicate, filter.FilterRoleDepartmentReceiver, false);
        }

        return predicate.And(predicate);
    }

    /// <summary>
    /// Builds the role, department, organogram and resource part of the filter, starting from a
    /// predicate that matches all messages. The current user session is read synchronously here
    /// because this method is not async.
    /// </summary>
    private Expression<Func<Message, bool>> CreateSendersAndReceiversPredicate(OverviewFilterContract filter)
    {
        Expression<Func<Message, bool>> resPredicate = message => true;

        var currentUserSession = userSessionManager.GetCurrentUserSession().GetAwaiter().GetResult();
        var userDepartmentId = currentUserSession.DepartmentStationId;

        // With role filtering, a user whose session has no department gets the plain role
        // predicate, while a user with one gets the behaviour chosen by FilterRoleType.
        if (filter.FilterByRole)
        {
            resPredicate = userDepartmentId == null
                ? resPredicate.And(CreateFilterByRolePredicate(filter.RoleId))
                : FilterByRoleAndDepartment(filter, resPredicate, userDepartmentId.Value);
        }

        // Turning Organogram off removes every message where the sender or the receiver is an
        // organogram area; turning Resource off does the same for mission resources.
        if (!filter.Organogram)
        {
            resPredicate = resPredicate.And(message => !message.Sender.OrganogramAreaId.HasValue &&
                                                       !message.Receiver.OrganogramAreaId.HasValue);
        }
        if (!filter.Resource)
        {
            resPredicate = resPredicate.And(message => !message.Sender.MissionResourceId.HasValue &&
                                                       !message.Receiver.MissionResourceId.HasValue);
        }

        return resPredicate;
    }

    /// <summary>
    /// Chooses the role filter for a user with a department. All keeps messages of the mission, and
    /// in multi-mission mode those of its child missions. Own requires both the role and the
    /// department match. Department needs only the department.
    /// </summary>
    private Expression<Func<Message, bool>> FilterByRoleAndDepartment(OverviewFilterContract filter, Expression<Func<Message, bool>> sendRecPredicate, Guid departmentId)
    {
        var filterRoleTypePredicate = filter.FilterRoleType switch
        {
            FilterRoleTypeEnum.All => sendRecPredicate.And(message => message.MissionId == filter.MissionId || (filter.isMultiMission && message.Mission.ParentMissionId == filter.MissionId)),
            FilterRoleTypeEnum.Own => sendRecPredicate.And(CreateFilterByRolePredicate(filter.RoleId)).And(CreateFilterByDepartmentPredicate(departmentId)),
            FilterRoleTypeEnum.Department => sendRecPredicate.And(CreateFilterByDepartmentPredicate(departmentId)),
            _ => throw new ArgumentOutOfRangeException(nameof(filter))
        };

        return filterRoleTypePredicate;
    }

    /// <summary>
    /// Returns true as soon as one of the roles has the given function bit in its cached role
    /// functions; a null or empty role list returns false without any lookup.
    /// </summary>
    public async Task<bool> CanUpdateFlagForAnyActiveRole(IEnumerable<Guid>? activeRoleIds, RoleFunctionEnum function)
    {
        if (activeRoleIds == null || !activeRoleIds.Any())
        {
            return false;
        }
        foreach (var roleId in activeRoleIds)
        {
            var roleFunctions = await cachedRoleFunctionsProviderSubservice.GetFunctions(roleId);
            // The role functions are flags, so any overlap with the requested function counts as
            // permission.
            if ((roleFunctions & function) != 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Pairs the number of matching groups before paging with the group keys of the requested page.
    /// </summary>
    private class OverviewMessageGroupKeys
    {
        public int TotalCount { get; set; }
        public IEnumerable<OverviewMessageGroupKeyContract> GroupKeys { get; set; }

        public OverviewMessageGroupKeys(int totalCount, IEnumerable<OverviewMessageGroupKeyContract> groupKeys)
        {
            TotalCount = totalCount;
            GroupKeys = groupKeys;
        }
    }
}
