/*
 * Keeps the checklists attached to missions and reports every change made to them. Add, edit and
 * delete each open a shared data-context scope and go through the checklist repository. They then
 * hand the change on in a fixed order: a synchronization publisher (add and edit only), a client
 * notifier, and a system-note message written into the mission's message log. Role links are
 * turned from id lists into loaded Role entities through the role repository. Notes name the
 * acting user from the current session and are built from German resource strings, with English
 * fallbacks. Checklist templates become mission checklists by going through the same add path one
 * at a time.
 */
using Common.Enums.EntityEnums;
using Common.Resources;
using Resource = Common.Resources.Resource;
using MiviZo.RestApi.Contracts.MissionCheckList;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.CheckLists;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.CheckLists;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Text;

namespace DomainServices.Services.MissionServices
{
    public class MissionCheckListService : IMissionCheckListService
    {
        /// <summary>
        /// Holds the id and name of a role taken before an edit. The change note can then name
        /// removed roles after the entity's role collection has already been rewritten.
        /// </summary>
        private sealed record RoleReference(Guid Id, string Name);
        /// <summary>
        /// Every public method except CreateFromTemplate opens a shared scope from this provider.
        /// CreateFromTemplate gets a scope per template through AddMissionCheckList.
        /// </summary>
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

        private readonly IRepository<MissionCheckListState> missionCheckListStateRepository;
        private readonly IRepository<Role> roleRepository;
        private readonly IRepository<User> userRepository;
        private readonly IMissionCheckListSynchronizationSubservice missionCheckListSynchronizationSubservice;
        /// <summary>
        /// Receives a MissionCheckListStateChangedEvent for each add, update and delete.
        /// </summary>
        private readonly IMissionCheckListClientNotifier missionCheckListClientNotifier;
        /// <summary>
        /// Writes the system-note messages that record who changed a checklist and what changed.
        /// </summary>
        private readonly IMessageCreationSubservice messageCreationSubservice;
        /// <summary>
        /// Read only for the current session, which supplies the actor text and the sender's role
        /// and department.
        /// </summary>
        private readonly IUserSessionManager userSessionManager;

        public MissionCheckListService(
            IRepository<MissionCheckListState> missionCheckListStateRepository,
            IRepository<Role> roleRepository,
            IRepository<User> userRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IMissionCheckListSynchronizationSubservice missionCheckListSynchronizationSubservice,
            IMissionCheckListClientNotifier missionCheckListClientNotifier,
            IMessageCreationSubservice messageCreationSubservice,
            IUserSessionManager userSessionManager)
        {
            this.missionCheckListStateRepository = missionCheckListStateRepository;
            this.roleRepository = roleRepository;
            this.userRepository = userRepository;
            this.dataContextProvider = dataContextProvider;
            this.missionCheckListSynchronizationSubservice = missionCheckListSynchronizationSubservice;
            this.missionCheckListClientNotifier = missionCheckListClientNotifier;
            this.messageCreationSubservice = messageCreationSubservice;
            this.userSessionManager = userSessionManager;
        }

        /// <summary>
        /// Stores a new checklist under the Id produced by contract.GetEntity(). It does not assign
        /// a fresh Guid and does not write the Id back to the contract, so the client event built
        /// from the contract carries whatever Id the caller put there. No exception is caught: a
        /// failure in the publisher, notifier or note propagates to the caller.
        /// </summary>
        public async Task<AddOperationResultContract> Add(MissionCheckListAddEditContract contract, DateTime? dateCreated)
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                // The check runs inside the using block, so the scope is disposed as the
                // ArgumentNullException leaves it.
                if (contract == null)
                {
                    throw new ArgumentNullException(nameof(contract));
                }

                MissionCheckListState missionCheckListEntity = contract.GetEntity();
                // When dateCreated is null, DateModified and DateCreated each take the current UTC
                // time from their own ?? expression.
                missionCheckListEntity.DateModified = dateCreated ?? DateTime.UtcNow;
                missionCheckListEntity.DateCreated = dateCreated ?? DateTime.UtcNow;
                // Role ids with no matching role are dropped. A null or empty list gives an entity
                // with no roles.
                missionCheckListEntity.Roles = await ResolveRoles(contract.RoleIds);

                await missionCheckListStateRepository.AddAsync(missionCheckListEntity);

                // The create event takes Id, MissionId, DateCreated and SiteId from the stored
                // entity rather than from the contract.
                await missionCheckListSynchronizationSubservice.PublishCreateEvent(
                    contract,
                    missionCheckListEntity.Id,
                    missionCheckListEntity.MissionId,
                    missionCheckListEntity.DateCreated,
                    missionCheckListEntity.SiteId);

                await missionCheckListClientNotifier.CheckListChanged(BuildChangedEvent(contract, ActionTypeEnum.Add));

                await SendCheckListAddedNote(contract);

                // Success is reported only when every step above finished without throwing.
                return new AddOperationResultContract(missionCheckListEntity.Id, success: true, message: "");
            }
        }

        /// <summary>
        /// Same flow as Add, except that it overwrites the entity Id with a new Guid.
        /// CreateFromTemplate uses this path, so template copies never reuse an id.
        /// </summary>
        public async Task<AddOperationResultContract> AddMissionCheckList(MissionCheckListAddEditContract contract, DateTime? dateCreated)
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                if (contract == null)
                {
                    throw new ArgumentNullException(nameof(contract));
                }

                MissionCheckListState missionCheckListEntity = contract.GetEntity();
                missionCheckListEntity.DateModified = dateCreated ?? DateTime.UtcNow;
                missionCheckListEntity.DateCreated = dateCreated ?? DateTime.UtcNow;
                missionCheckListEntity.Id = Guid.NewGuid();
                missionCheckListEntity.Roles = await ResolveRoles(contract.RoleIds);

                await missionCheckListStateRepository.AddAsync(missionCheckListEntity);

                // This must happen before PublishCreateEvent and BuildChangedEvent, because both
                // read the contract. Without it, the event and the client projection would not
                // carry the stored Id.
                contract.Id = missionCheckListEntity.Id;
                await missionCheckListSynchronizationSubservice.PublishCreateEvent(
                    contract,
                    missionCheckListEntity.Id,
                    missionCheckListEntity.MissionId,
                    missionCheckListEntity.DateCreated,
                    missionCheckListEntity.SiteId);

                await missionCheckListClientNotifier.CheckListChanged(BuildChangedEvent(contract, ActionTypeEnum.Add));

                await SendCheckListAddedNote(contract);

                return new AddOperationResultContract(missionCheckListEntity.Id, success: true, message: "");
            }
        }

        /// <summary>
        /// Every exception is caught and returned as a failed result with its message. This
        /// includes exceptions thrown after SaveChangesAsync has run, such as from the publisher,
        /// notifier or note; in that case the edit is already saved even though the result says
        /// failure.
        /// </summary>
        public async Task<OperationResultContract> Edit(Guid id, MissionCheckListAddEditContract contract, DateTime? dateModified = null)
        {
            try
            {
                using (dataContextProvider.CreateSharedDataContextScope())
                {
                    // Items and Roles are loaded with the entity. The snapshot below needs them,
                    // and ApplyRoles diffs the loaded role collection.
                    var existingEntity = await missionCheckListStateRepository.GetAll()
                        .Include(x => x.Items)
                        .Include(x => x.Roles)
                        .FirstOrDefaultAsync(x => x.Id == id);
                    if (existingEntity == null)
                    {
                        // An unknown id gives a failed result with an empty message. No events or
                        // notes are sent.
                        return new OperationResultContract(false, "");
                    }

                        // The pre-edit items are copied into new objects before UpdateEntity runs.
                        // SendCheckListChangedNote then compares against the original Id, Name and
                        // IsChecked values. If Items is null, oldItems stays null and the note
                        // treats it as empty.
                        var oldItems = existingEntity.Items?
                            .Select(i => new MissionChecklistItem
                            {
                                Id = i.Id,
                                Name = i.Name,
                                IsChecked = i.IsChecked
                            })
                            .ToList();
                        var oldName = existingEntity.Name;
                        var oldDescription = existingEntity.Description;
                        // Role names are kept alongside ids, so removed roles can be named without
                        // another query.
                        var oldRoles = (existingEntity.Roles ?? new List<Role>())
                            .Select(r => new RoleReference(r.Id, r.Name))
                            .ToList();

                        existingEntity = contract.UpdateEntity(existingEntity);
                        existingEntity.DateModified = dateModified ?? DateTime.UtcNow;

                        // Runs after UpdateEntity and before SaveChangesAsync, so the role link
                        // changes are saved in the same call as the field changes.
                        await ApplyRoles(existingEntity, contract.RoleIds);

                        // The save comes before publishing, so the edit event describes stored
                        // values, including the new DateModified.
                        await missionCheckListStateRepository.SaveChangesAsync();

                        await missionCheckListSynchronizationSubservice.PublishEditEvent(
                            contract,
                            existingEntity.Id,
                            existingEntity.MissionId,
                            existingEntity.DateModified,
                            existingEntity.SiteId);

                        await missionCheckListClientNotifier.CheckListChanged(BuildChangedEvent(contract, ActionTypeEnum.Update));

                        // The note compares the snapshot with the contract, not with the saved
                        // entity.
                        await SendCheckListChangedNote(contract, oldItems, oldName, oldDescription, oldRoles);
                }

                return new OperationResultContract(true, "");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);

                return new OperationResultContract(false, ex.Message);
            }
        }

        /// <summary>
        /// The try block sits inside the scope, so the scope is disposed whether the delete
        /// succeeds or fails. Success is returned only after disposal.
        /// </summary>
        public async Task<OperationResultContract> Delete(Guid id)
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                try
                {
                    var entity = await missionCheckListStateRepository.GetAll()
                        .Include(x => x.Items)
                        .FirstOrDefaultAsync(x => x.Id == id);
                    if (entity == null)
                    {
                        return new OperationResultContract(false, "");
                    }

                    // The loaded entity's fields are still read after this call. The event and the
                    // note use them instead of querying again.
                    missionCheckListStateRepository.Delete(entity);

                    // The delete event carries only the checklist Id and DepartmentStationId, plus
                    // the mission id. No synchronization event is published for deletes.
                    var deleteEvent = new MissionCheckListStateChangedEvent
                    {
                        MissionId = entity.MissionId,
                        ActionType = ActionTypeEnum.Delete,
                        CheckList = new MissionCheckListRestApiContract
                        {
                            Id = entity.Id,
                            DepartmentStationId = entity.DepartmentStationId
                        }
                    };
                    await missionCheckListClientNotifier.CheckListChanged(deleteEvent);

                    await SendCheckListDeletedNote(entity);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);

                    return new OperationResultContract(false, ex.Message);
                }
            }

            return new OperationResultContract(true, "");
        }

        /// <summary>
        /// Each template is turned into a contract and stored through AddMissionCheckList. Each one
        /// therefore gets its own scope, create event, client notification and "added" note. The
        /// loop is not atomic: if one template throws, the templates before it stay added. With
        /// includeRoles false, every copy has no roles.
        /// </summary>
        public async Task CreateFromTemplate(List<CheckList> templates, Guid missionId, Guid? depId, bool includeRoles = true)
        {
            foreach (var checkList in templates)
            {
                MissionCheckListAddEditContract contract = new MissionCheckListAddEditContract
                {
                    CheckListId = checkList.Id,
                    Name = checkList.Name,
                    Description = checkList.Description,
                    MissionId = missionId,
                    MissionKeywords = checkList.MissionKeyword,
                    DepartmentStationId = depId,
                    RoleIds = includeRoles ? checkList.Roles?.Select(x => x.Id).ToList() ?? new List<Guid>() : new List<Guid>()
                };

                // Template items are stored as a JSON string. If it deserializes to null, or has
                // no Items, contract.Items stays null.
                var itemsJson = JsonConvert.DeserializeObject<CheckListItemsJsonContract>(checkList.Items);
                // Each copied item gets a fresh Guid and starts unchecked, whatever the template
                // held.
                contract.Items = itemsJson?.Items?
                    .Select(x => new MissionChecklistItemContract
                    {
                        Id = Guid.NewGuid(),
                        Name = x.Name,
                        IsChecked = false
                    })
                    .ToList();

                await AddMissionCheckList(contract, null);
            }
        }

        /// <summary>
        /// Rebuilds a client event from the stored checklist. For Delete, an id-only event is sent
        /// first, as the existing comment explains. There is no return after that branch, so the
        /// lookup below also runs for Delete, and a second event with full data is sent if the row
        /// is still found.
        /// </summary>
        public async Task SendUpdateToClients(Guid id, Guid missionId, ActionTypeEnum actionType)
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                if (actionType == ActionTypeEnum.Delete)
                {
                    // При delete entity к моменту отправки уже нет в БД, поэтому не получится получить данные
                    MissionCheckListStateChangedEvent msg = new MissionCheckListStateChangedEvent
                    {
                        MissionId = missionId,
                        ActionType = actionType,
                        CheckList = new MissionCheckListRestApiContract
                        {
                            Id = id,
                        }
                    };
                    await missionCheckListClientNotifier.CheckListChanged(msg);
                }
                var checklist = await missionCheckListStateRepository.GetAll()
                    .Include(x => x.Items)
                    .Include(x => x.Roles)
                    .FirstOrDefaultAsync(x => x.Id == id);

                // If the checklist is not found for a non-delete action, nothing is sent.
                if (checklist != null)
                {
                    // Wrapping the entity in a contract reuses the same ToRestApiContract
                    // projection that Add and Edit send.
                    MissionCheckListStateChangedEvent msg = BuildChangedEvent(new MissionCheckListAddEditContract(checklist), actionType);
                    await missionCheckListClientNotifier.CheckListChanged(msg);
                }
            }
        }

        /// <summary>
        /// Loads only the roles whose ids appear in the list. Ids with no matching role are
        /// skipped, and a duplicated id still yields that role once.
        /// </summary>
        private async Task<List<Role>> ResolveRoles(List<Guid>? roleIds)
        {
            if (roleIds == null || !roleIds.Any())
            {
                return new List<Role>();
            }

            return await roleRepository.GetMany(x => roleIds.Contains(x.Id)).ToListAsync();
        }

        /// <summary>
        /// Diffs the tracked collection in place instead of replacing it, so only link rows that
        /// actually change are added or removed. Example: current roles {A, B} and desired ids {B,
        /// C}. A is removed, missingRoleIds is {C}, C is loaded and added, giving {B, C}.
        /// </summary>
        private async Task ApplyRoles(MissionCheckListState entity, List<Guid>? roleIds)
        {
            entity.Roles ??= new List<Role>();
            var desiredRoleIds = roleIds ?? new List<Guid>();

            // The list is materialized before removal so the collection is not changed while it is
            // being enumerated.
            var removed = entity.Roles.Where(x => !desiredRoleIds.Contains(x.Id)).ToList();
            foreach (var role in removed)
            {
                entity.Roles.Remove(role);
            }

            // Computed after the removals. Only ids not already linked are looked up.
            var missingRoleIds = desiredRoleIds.Where(id => entity.Roles.All(x => x.Id != id)).ToList();
            var newRoles = await ResolveRoles(missingRoleIds);
            foreach (var role in newRoles)
            {
                entity.Roles.Add(role);
            }
        }

        /// <summary>
        /// Формирует строку "{роль} / {ФИО}" из сессионных данных.
        /// Fallback: "{роль}", "{ФИО}" или "?" если данных нет.
        /// </summary>
        private async Task<string> BuildActorAsync(UserSessionContract? session)
        {
            // The role name comes from the session's own AllowedRoles list, matched against
            // CurrentRoleId. It is null when there is no current role or no match; no database
            // query is made.
            string? roleName = session?.CurrentRoleId.HasValue == true
                ? session.AllowedRoles?.FirstOrDefault(r => r.Id == session.CurrentRoleId!.Value)?.Name
                : null;

            // Only the Name column is queried. This is skipped for a null session or an empty
            // UserId.
            string? userName = null;
            if (session != null && session.UserId != Guid.Empty)
            {
                userName = await userRepository.GetAll()
                    .Where(u => u.Id == session.UserId)
                    .Select(u => u.Name)
                    .FirstOrDefaultAsync();
            }

            // The fallback uses ?? and so checks only for null. For example, a role name of ""
            // with user name "X" fails the check above and returns "", not "X".
            if (!string.IsNullOrWhiteSpace(roleName) && !string.IsNullOrWhiteSpace(userName))
            {
                return $"{roleName} / {userName}";
            }
            return roleName ?? userName ?? "?";
        }

        /// <summary>
        /// Builds one note listing every difference between the pre-edit snapshot and the contract.
        /// It returns without sending anything when no tracked field differs, so an edit that
        /// changes nothing tracked produces no note.
        /// </summary>
        private async Task SendCheckListChangedNote(
            MissionCheckListAddEditContract contract,
            List<MissionChecklistItem>? oldItems,
            string? oldName,
            string? oldDescription,
            List<RoleReference> oldRoles)
        {
            oldItems ??= new List<MissionChecklistItem>();
            // Items are matched by Id. An item with no old counterpart is left out here and
            // counted in addedItems instead.
            var changedItems = contract.Items
                .Select(newItem =>
                {
                    var oldItem = oldItems.FirstOrDefault(o => o.Id == newItem.Id);
                    return new { newItem, oldItem };
                })
                .Where(x => x.oldItem != null && x.oldItem.IsChecked != x.newItem.IsChecked)
                .ToList();

            // string.Equals compares ordinally, so a change of letter case alone counts as a
            // rename.
            var renamedItems = contract.Items
                .Select(newItem =>
                {
                    var oldItem = oldItems.FirstOrDefault(o => o.Id == newItem.Id);
                    return new { newItem, oldItem };
                })
                .Where(x => x.oldItem != null && !string.Equals(x.oldItem.Name, x.newItem.Name))
                .ToList();

            // Example: old {1 "Pump" unchecked}, new {1 "Pump" checked, 2 "Hose"}. changedItems
            // holds item 1, addedItems holds item 2, and removedItems is empty.
            var addedItems = contract.Items.Where(n => oldItems.All(o => o.Id != n.Id)).ToList();
            var removedItems = oldItems.Where(o => contract.Items.All(n => n.Id != o.Id)).ToList();
            var nameChanged = !string.Equals(oldName, contract.Name);
            // A null description and an empty one are treated as equal. Name compares null and
            // empty as different.
            var descriptionChanged = !string.Equals(oldDescription ?? string.Empty, contract.Description ?? string.Empty);

            // Roles are diffed against contract.RoleIds, not against the entity after ApplyRoles.
            // An added id with no existing role counts here but yields no name below.
            var oldRoleIds = (oldRoles ?? new List<RoleReference>()).Select(r => r.Id).ToList();
            var newRoleIds = contract.RoleIds ?? new List<Guid>();
            var addedRoleIds = newRoleIds.Where(id => !oldRoleIds.Contains(id)).ToList();
            var removedRoleNames = (oldRoles ?? new List<RoleReference>()).Where(r => !newRoleIds.Contains(r.Id)).Select(r => r.Name).ToList();

            // The role query runs only when there are added ids. Removed names come from the
            // snapshot, with no query.
            var addedRoleNames = addedRoleIds.Any()
                ? await roleRepository.GetMany(r => addedRoleIds.Contains(r.Id)).Select(r => r.Name).ToListAsync()
                : new List<string>();

            // Added role ids that matched no role do not count as a change here.
            if (!changedItems.Any() && !renamedItems.Any() && !addedItems.Any() && !removedItems.Any()
                && !nameChanged && !descriptionChanged && !addedRoleNames.Any() && !removedRoleNames.Any())
            {
                return;
            }

            // A missing session is allowed: the actor becomes "?", and the sender's role and
            // department are null.
            var session = await userSessionManager.TryGetCurrentSession();
            var actor = await BuildActorAsync(session);

            var rm = Resource.ResourceManager;
            // The note culture is fixed to "de", whatever the current user's culture. Each ??
            // fallback is used only when the resource key is missing.
            var culture = new System.Globalization.CultureInfo("de");

            var headerTemplate = rm.GetString("CheckList_Note_Header", culture) ?? "{0} - {1}:";
            var checkedLabel = rm.GetString("CheckList_Note_Checked", culture) ?? "done";
            var uncheckedLabel = rm.GetString("CheckList_Note_Unchecked", culture) ?? "undone";
            var itemTemplate = rm.GetString("CheckList_Note_ItemChanged", culture) ?? "- {0} => {1}";
            var addedLabel = rm.GetString("CheckList_Note_ItemAdded", culture) ?? "added";
            var removedLabel = rm.GetString("CheckList_Note_ItemRemoved", culture) ?? "removed";
            var renamedTemplate = rm.GetString("CheckList_Note_ItemRenamed", culture) ?? "- {0} => {1}";
            var nameChangedTemplate = rm.GetString("CheckList_Note_NameChanged", culture) ?? "Name: {0} => {1}";
            var descriptionChangedLabel = rm.GetString("CheckList_Note_DescriptionChanged", culture) ?? "Description changed";
            var roleAddedTemplate = rm.GetString("CheckList_Note_RoleAdded", culture) ?? "Role added: {0}";
            var roleRemovedTemplate = rm.GetString("CheckList_Note_RoleRemoved", culture) ?? "Role removed: {0}";

            // The header is formatted with the new checklist name and the actor. Sections follow
            // in a fixed order, each on its own line: name, description, check toggles, renames,
            // added items, removed items, added roles, removed roles.
            var text = new StringBuilder(string.Format(headerTemplate, contract.Name, actor));
            if (nameChanged)
            {
                text.Append(Environment.NewLine).Append(string.Format(nameChangedTemplate, oldName, contract.Name));
            }
            if (descriptionChanged)
            {
                text.Append(Environment.NewLine).Append(descriptionChangedLabel);
            }
            foreach (var change in changedItems)
            {
                // With the fallback templates, item "Pump" switched to checked adds the line "-
                // Pump => done".
                var toLabel = change.newItem.IsChecked ? checkedLabel : uncheckedLabel;
                text.Append(Environment.NewLine)
                    .Append(string.Format(itemTemplate, change.newItem.Name, toLabel));
            }
            foreach (var change in renamedItems)
            {
                // The rename filter keeps only entries with a matched old item, so oldItem is set
                // here.
                text.Append(Environment.NewLine)
                    .Append(string.Format(renamedTemplate, change.oldItem!.Name, change.newItem.Name));
            }
            foreach (var item in addedItems)
            {
                // Added and removed items reuse the toggle template, with a label in place of the
                // new state.
                text.Append(Environment.NewLine).Append(string.Format(itemTemplate, item.Name, addedLabel));
            }
            foreach (var item in removedItems)
            {
                text.Append(Environment.NewLine).Append(string.Format(itemTemplate, item.Name, removedLabel));
            }
            foreach (var roleName in addedRoleNames)
            {
                text.Append(Environment.NewLine).Append(string.Format(roleAddedTemplate, roleName));
            }
            foreach (var roleName in removedRoleNames)
            {
                text.Append(Environment.NewLine).Append(string.Format(roleRemovedTemplate, roleName));
            }

            // The sender text is the actor string. The receiver is the mission, labelled with the
            // checklist name.
            var sender = new MessageSenderDto
            {
                RoleId = session?.CurrentRoleId,
                DepartmentId = session?.DepartmentStationId,
                Text = actor,
                MissionId = contract.MissionId
            };

            var receiver = new MissionMessageReceiverDto
            {
                MissionId = contract.MissionId,
                Text = contract.Name
            };

            // Each note is a new outgoing system message already marked as sent, with a fresh id.
            var msg = new MessageDto
            {
                Id = Guid.NewGuid(),
                Text = text.ToString(),
                MissionId = contract.MissionId,
                ViewStatus = MessageViewStatusEnum.None,
                Direction = MessageDirectionEnum.Outgoing,
                TransportWay = MessageTransportWayEnum.System,
                Priority = MessagePriorityEnum.Normal,
                Accuracy = MessageAccuracyEnum.Exact,
                Status = MessageStatusEnum.Sent,
                IsStorybookMessagePrint = false,
                Sender = sender,
                Receiver = receiver
            };

            await messageCreationSubservice.CreateMessage(MessageCategoryEnum.SystemNote, msg);
        }

        /// <summary>
        /// Sent on every add, with no diff. With the fallback templates and a session holding both
        /// values, the text reads "Checklist {name} was added to the mission. (by {role} /
        /// {user})".
        /// </summary>
        private async Task SendCheckListAddedNote(MissionCheckListAddEditContract contract)
        {
            var session = await userSessionManager.TryGetCurrentSession();
            var actor = await BuildActorAsync(session);

            var rm = Resource.ResourceManager;
            var culture = new System.Globalization.CultureInfo("de");

            var headerTemplate = rm.GetString("CheckList_Note_AddedHeader", culture) ?? "Checklist {0} was added to the mission.";
            var by = rm.GetString("CheckList_Note_By", culture) ?? "(by {0})";

            var text = new StringBuilder(string.Format(headerTemplate, contract.Name))
                .Append(" ")
                .Append(string.Format(by, actor));

            var sender = new MessageSenderDto
            {
                RoleId = session?.CurrentRoleId,
                DepartmentId = session?.DepartmentStationId,
                Text = actor,
                MissionId = contract.MissionId
            };

            var receiver = new MissionMessageReceiverDto
            {
                MissionId = contract.MissionId,
                Text = contract.Name
            };

            var msg = new MessageDto
            {
                Id = Guid.NewGuid(),
                Text = text.ToString(),
                MissionId = contract.MissionId,
                ViewStatus = MessageViewStatusEnum.None,
                Direction = MessageDirectionEnum.Outgoing,
                TransportWay = MessageTransportWayEnum.System,
                Priority = MessagePriorityEnum.Normal,
                Accuracy = MessageAccuracyEnum.Exact,
                Status = MessageStatusEnum.Sent,
                IsStorybookMessagePrint = false,
                Sender = sender,
                Receiver = receiver
            };

            await messageCreationSubservice.CreateMessage(MessageCategoryEnum.SystemNote, msg);
        }

        /// <summary>
        /// Takes the deleted entity rather than a contract, because Delete has no contract. The
        /// name and mission id come from the row loaded before deletion.
        /// </summary>
        private async Task SendCheckListDeletedNote(MissionCheckListState entity)
        {
            var session = await userSessionManager.TryGetCurrentSession();
            var actor = await BuildActorAsync(session);

            var rm = Resource.ResourceManager;
            var culture = new System.Globalization.CultureInfo("de");

            var headerTemplate = rm.GetString("CheckList_Note_DeletedHeader", culture) ?? "Checklist deleted: {0} (by {1})";
            var text = string.Format(headerTemplate, entity.Name, actor);

            var sender = new MessageSenderDto
            {
                RoleId = session?.CurrentRoleId,
                DepartmentId = session?.DepartmentStationId,
                Text = actor,
                MissionId = entity.MissionId
            };

            var receiver = new MissionMessageReceiverDto
            {
                MissionId = entity.MissionId,
                Text = entity.Name
            };

            var msg = new MessageDto
            {
                Id = Guid.NewGuid(),
                Text = text,
                MissionId = entity.MissionId,
                ViewStatus = MessageViewStatusEnum.None,
                Direction = MessageDirectionEnum.Outgoing,
                TransportWay = MessageTransportWayEnum.System,
                Priority = MessagePriorityEnum.Normal,
                Accuracy = MessageAccuracyEnum.Exact,
                Status = MessageStatusEnum.Sent,
                IsStorybookMessagePrint = false,
                Sender = sender,
                Receiver = receiver
            };

            await messageCreationSubservice.CreateMessage(MessageCategoryEnum.SystemNote, msg);
        }

        /// <summary>
        /// Shared by Add, AddMissionCheckList, Edit and SendUpdateToClients. The payload is always
        /// the contract's REST projection tagged with the given action.
        /// </summary>
        private static MissionCheckListStateChangedEvent BuildChangedEvent(MissionCheckListAddEditContract contract, ActionTypeEnum actionType)
        {
            return new MissionCheckListStateChangedEvent
            {
                MissionId = contract.MissionId,
                ActionType = actionType,
                CheckList = contract.ToRestApiContract()
            };
        }
    }
}
