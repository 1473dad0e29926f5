/*
 * Reads, filters, groups and saves manager tasks that belong to landmark objects. On the read
 * side, GetTasks turns a filter into one expression via CreateFilterPredicate, projects matching
 * rows to a DTO inside the database query, orders them with OrderObjects and maps them to
 * contracts in memory. GetGroups reuses GetTasks and buckets the results per object. On the write
 * side, Add and Edit fill the entity, apply synchronization parameters and save the task and its
 * attachments in one transaction scope, then publish a synchronization event only after the
 * commit. GetEditForm builds on GetForm by adding the stored task data.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.ObjectManagement.Tasks;
using DomainServices.Contracts.ObjectManagement.Tasks.Grid;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Dto.ObjectManagement.Tasks;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.ObjectManagement.Tasks;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.ObjectManagement.Tasks
{
    internal class LandmarkObjectManagerTaskService : ILandmarkObjectManagerTaskService
    {
        private readonly IUserSessionManager userSessionManager;
        private readonly IRepository<LandmarkObjectManagerTask> taskRepository;
        private readonly IRepository<LandmarkObjectManagerTaskNoteHint> taskNoteHintRepository;
        private readonly IRepository<LandmarkObject> objectRepository;
        private readonly IRepository<User> userRepository;
        private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;
        private readonly IEntityPropertiesSetterService entityPropertiesSetterService;
        private readonly ILandmarkObjectManagerTaskAttachmentSubservice attachmentService;
        private readonly IUserService userService;
        /// <summary>
        /// Supplies two kinds of scope: the shared scope opened in GetGroups and the transaction
        /// scopes opened by Add and Edit.
        /// </summary>
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly ILocalizationProvider localizationProvider;
        private readonly ISiteSettingsProvider siteSettingsProvider;
        private readonly ILandmarkObjectManagerTaskTemplateFileProviderService landmarkObjectManagerTaskTemplateFileProviderService;
        /// <summary>
        /// Receives the create and update events, which are published only after the transaction
        /// has committed.
        /// </summary>
        private readonly ILandmarkObjectSynchronizationSubservice landmarkObjectSynchronizationSubservice;

        public LandmarkObjectManagerTaskService(
            IUserSessionManager userSessionManager,
            IRepository<LandmarkObjectManagerTask> taskRepository,
            IRepository<LandmarkObjectManagerTaskNoteHint> taskNoteHintRepository,
            IRepository<LandmarkObject> objectRepository,
            IRepository<User> userRepository,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ILandmarkObjectManagerTaskAttachmentSubservice attachmentService,
            IUserService userService,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ILandmarkObjectManagerTaskTemplateFileProviderService landmarkObjectManagerTaskTemplateFileProviderService,
            ILocalizationProvider localizationProvider,
            ISiteSettingsProvider siteSettingsProvider,
            ILandmarkObjectSynchronizationSubservice landmarkObjectSynchronizationSubservice)
        {
            this.userSessionManager = userSessionManager;
            this.taskRepository = taskRepository;
            this.taskNoteHintRepository = taskNoteHintRepository;
            this.objectRepository = objectRepository;
            this.userRepository = userRepository;
            this.synchronizationEventEmitterService = synchronizationEventEmitterService;
            this.entityPropertiesSetterService = entityPropertiesSetterService;
            this.attachmentService = attachmentService;
            this.userService = userService;
            this.dataContextProvider = dataContextProvider;
            this.landmarkObjectManagerTaskTemplateFileProviderService = landmarkObjectManagerTaskTemplateFileProviderService;
            this.localizationProvider = localizationProvider;
            this.landmarkObjectSynchronizationSubservice = landmarkObjectSynchronizationSubservice;
            this.siteSettingsProvider = siteSettingsProvider;
        }

        /// <summary>
        /// With no object id, every task in the repository feeds the filter options. One entry is
        /// passed per task, repeats included, for each of the three value lists.
        /// </summary>
        public async Task<LandmarkObjectManagerTaskFilterContract> GetAvailableValuesForFilter(Guid? landmarkObjectId)
        {
            var query = landmarkObjectId.HasValue ? taskRepository.GetMany(x => x.LandmarkObjectId == landmarkObjectId.Value) : taskRepository.GetAll();
            // Fetches only the columns the filter needs. The sender and recipient names are read
            // through their navigations inside the same query.
            var tasks = await query
                .Select(t => new { t.Section, t.SubSection, t.SubSectionCustomName, t.SubSectionItemNumber, RecipientName = t.Recipient.Name, SenderName = t.Sender.Name })
                .ToListAsync();
            // Runs in memory on the fetched list, turning nullable enums into contracts or null.
            // The sequence is deferred, so each of the three Select calls below enumerates it
            // again and builds fresh EnumContract instances.
            var taskContracts = tasks
                .Select(t => new
                {
                    Section = t.Section.HasValue ? new EnumContract<LandmarkObjectManagerTaskSectionEnum>(t.Section.Value) : null,
                    SubSection = t.SubSection.HasValue ? new EnumContract<LandmarkObjectManagerTaskSubSectionEnum>(t.SubSection.Value) : null,
                    t.SubSectionCustomName,
                    t.SubSectionItemNumber,
                    t.RecipientName,
                    t.SenderName,
                });

            return new LandmarkObjectManagerTaskFilterContract(
                taskContracts.Select(t => new LandmarkObjectManagerTaskSectionSubSectionContract(t.Section, t.SubSection, t.SubSectionCustomName, t.SubSectionItemNumber)),
                taskContracts.Select(x => x.SenderName),
                taskContracts.Select(x => x.RecipientName));
        }

        public async Task<List<LandmarkObjectManagerTaskGroupContract>> GetGroups(LandmarkObjectManagerTaskBaseFilterContract filter)
        {
            var landmarkObjectSettings = await siteSettingsProvider.GetValueAsync(x => x.LandmarkObjectSettings);
            // The scope lives until the method returns, so the object query and the task query
            // inside GetTasks both run under it.
            using var sharedScope = dataContextProvider.CreateSharedDataContextScope();
            // Loads every object, whatever the filter says. Objects with no matching task are
            // dropped later by the Any check.
            var objects = await objectRepository
                .GetAll()
                .Select(o => new { o.Id, o.Name, ObjectId = o.GetObjectId(landmarkObjectSettings.AreObjectIdsAutoGenerated) })
                .ToListAsync();

            var tasks = await GetTasks(filter);

            // Grouping happens in memory, and the whole task list is scanned once per object. A
            // group's date is its latest task date: tasks modified at times 10 and 30 give the
            // group 30, and groups are returned newest first. DefaultIfEmpty keeps Max from
            // throwing on an empty match, and such groups are removed by the Where that follows.
            var groups = objects
                .Select(o => new LandmarkObjectManagerTaskGroupContract
                {
                    LandmarkObjectId = o.Id,
                    Name = o.Name,
                    ObjectId = o.ObjectId,
                    DateModified = tasks.Where(t => t.LandmarkObjectId == o.Id)?.Select(t => t.DateModified).DefaultIfEmpty()?.Max(),
                    Tasks = tasks.Where(t => t.LandmarkObjectId == o.Id).ToList()
                })
                .Where(o => o.Tasks.Any())
                .OrderByDescending(o => o.DateModified)
                .ToList();

            return groups;
        }

        public async Task<List<LandmarkObjectManagerTaskListItemContract>> GetTasks(LandmarkObjectManagerTaskBaseFilterContract filter)
        {
            // Both the predicate and the ordering are applied to the IQueryable before
            // ToListAsync, so filtering and sorting run in the database.
            var filterPredicate = CreateFilterPredicate(filter);
            var taskEntitiesQuery = taskRepository
               .GetMany(filterPredicate)
               .Select(x => new LandmarkObjectManagerTaskListItemDto
               {
                   Id = x.Id,
                   LandmarkObjectId = x.LandmarkObjectId,
                   Number = x.Number,
                   Tab = x.Tab,
                   Section = x.Section,
                   SubSection = x.SubSection,
                   SubSectionCustomName = x.SubSectionCustomName,
                   SubSectionItemNumber = x.SubSectionItemNumber,
                   Status = x.Status,
                   Note = x.Note,
                   RecipientName = x.Recipient.Name,
                   SenderName = x.Sender.Name,
                   DateModified = x.DateModified,
               });
            var tasks = await OrderObjects(filter, taskEntitiesQuery).ToListAsync();
            // Nullable Tab, Section and SubSection become null contracts when unset. Status is not
            // nullable here, so every item gets an image contract for it.
            var contracts = tasks.Select(x =>
            {
                var contract = new LandmarkObjectManagerTaskListItemContract
                {
                    Id = x.Id,
                    LandmarkObjectId = x.LandmarkObjectId,
                    Number = x.Number,
                    Tab = x.Tab.HasValue ? new EnumContract<LandmarkObjectManagerTaskTabEnum>(x.Tab.Value) : null,
                    Section = x.Section.HasValue ? new EnumContract<LandmarkObjectManagerTaskSectionEnum>(x.Section.Value) : null,
                    SubSection = x.SubSection.HasValue ? new EnumContract<LandmarkObjectManagerTaskSubSectionEnum>(x.SubSection.Value) : null,
                    SubSectionCustomName = x.SubSectionCustomName,
                    SubSectionItemNumber = x.SubSectionItemNumber,
                    Status = new EnumImageContract<LandmarkObjectManagerTaskStatusEnum>(x.Status),
                    Note = x.Note,
                    RecipientName = x.RecipientName,
                    SenderName = x.SenderName,
                    DateModified = x.DateModified,
                };

                return contract;
            }).ToList();

            return contracts;
        }

        public async Task<LandmarkObjectManagerTaskFormContract> GetForm()
        {
            // Only users whose type is ObjectManager are offered as recipients. Every stored note
            // hint is offered as a suggestion.
            var recipients = await userRepository
                .GetMany(x => x.TypeOfUser == TypeOfUserEnum.ObjectManager)
                .Select(x => new LandmarkObjectManagerTaskRecipientContract()
                {
                    Id = x.Id,
                    Name = x.Name
                })
                .ToListAsync();

            var noteHints = await taskNoteHintRepository
                .GetAll()
                .Select(x => new LandmarkObjectManagerTaskNoteHintContract()
                {
                    Text = x.Text
                })
                .ToListAsync();

            // The attachment limit comes from the site setting for the total task limit, in
            // megabytes.
            var maximumAttachmentSizeFromLocalDriveInMegabytes = (await siteSettingsProvider.GetValueAsync(v => v.MaximumAttachmentSizeFromLocalDriveDatabaseSetting)).LandmarkObjectTaskTotalLimitInMegabytes;
            return new LandmarkObjectManagerTaskFormContract()
            {
                Recipients = recipients,
                Statuses = EnumHelper.GetEnumImageContractList<LandmarkObjectManagerTaskStatusEnum>(),
                Tabs = EnumHelper.GetEnumContractList<LandmarkObjectManagerTaskTabEnum>(),
                Sections = EnumHelper.GetEnumContractList<LandmarkObjectManagerTaskSectionEnum>(),
                SubSections = EnumHelper.GetEnumContractList<LandmarkObjectManagerTaskSubSectionEnum>(),
                NoteHints = noteHints,
                MaximumAttachmentSizeFromLocalDrive = new(maximumAttachmentSizeFromLocalDriveInMegabytes),
            };
        }

        /// <summary>
        /// Reuses the lookup lists from GetForm and adds the stored task together with its current
        /// attachments as the form Data.
        /// </summary>
        public async Task<LandmarkObjectManagerTaskFormContract> GetEditForm(Guid taskId)
        {
            var form = await GetForm();
            var task = await taskRepository.GetSingleByIdAsync(taskId);
            var attachments = await attachmentService.Get(taskId);

            var maximumAttachmentSizeFromLocalDriveInMegabytes = (await siteSettingsProvider.GetValueAsync(v => v.MaximumAttachmentSizeFromLocalDriveDatabaseSetting)).LandmarkObjectTaskTotalLimitInMegabytes;
            return new LandmarkObjectManagerTaskFormContract()
            {
                Recipients = form.Recipients,
                Statuses = form.Statuses,
                Tabs = form.Tabs,
                Sections = form.Sections,
                SubSections = form.SubSections,
                NoteHints = form.NoteHints,
                Data = new LandmarkObjectManagerTaskFormDataContract(task, attachments),
                MaximumAttachmentSizeFromLocalDrive = new(maximumAttachmentSizeFromLocalDriveInMegabytes),
            };
        }

        public async Task<DownloadResultContract> DownloadAttachment(FileLocationContract contract)
        {
            return await attachmentService.Download(contract);
        }

        public LandmarkObjectManagerTaskTemplateFileContract GetAuthorizationTemplateFile()
        {
            return landmarkObjectManagerTaskTemplateFileProviderService.GetAuthorizationTemplateFile();
        }

        /// <summary>
        /// Fills the correction template with today's date, taken from server local time as
        /// zero-padded day.month.four-digit-year. It also passes the object's auto id as text and
        /// its name and address fields.
        /// </summary>
        public async Task<LandmarkObjectManagerTaskTemplateFileContract> GetCorrectionTemplateFile(Guid landmarkObjectId)
        {
            var @object = await objectRepository.GetSingleByIdAsync(landmarkObjectId);

            return landmarkObjectManagerTaskTemplateFileProviderService.GetCorrectionTemplateFile(
                DateTime.Now.ToString("dd.MM.yyyy"),
                @object.ObjectAutoId.ToString(),
                @object.Name,
                @object.StreetAndNumberOrPoi,
                @object.PostCode,
                @object.City);
        }

        /// <summary>
        /// Starts from a predicate that is always true and ANDs one clause for each active
        /// criterion. An empty filter therefore matches every task.
        /// </summary>
        private Expression<Func<LandmarkObjectManagerTask, bool>> CreateFilterPredicate(LandmarkObjectManagerTaskBaseFilterContract filter)
        {
            Expression<Func<LandmarkObjectManagerTask, bool>> predicate = (task) => true;

            if (!string.IsNullOrEmpty(filter.SearchText))
            {
                // Enum criteria are resolved before the query runs. Each enum's localized labels
                // are matched against the search text, and the matching values become lists that
                // the query checks with Contains.
                var statuses = GetFilteredEnumValues<LandmarkObjectManagerTaskStatusEnum>(filter.SearchText, EnumHelper.GetEnumContractList<LandmarkObjectManagerTaskStatusEnum>());
                var tabs = GetFilteredEnumValues<LandmarkObjectManagerTaskTabEnum>(filter.SearchText, EnumHelper.GetEnumContractList<LandmarkObjectManagerTaskTabEnum>());
                var sections = GetFilteredEnumValues<LandmarkObjectManagerTaskSectionEnum>(filter.SearchText, EnumHelper.GetEnumContractList<LandmarkObjectManagerTaskSectionEnum>());
                var subSections = GetFilteredEnumValues<LandmarkObjectManagerTaskSubSectionEnum>(filter.SearchText, EnumHelper.GetEnumContractList<LandmarkObjectManagerTaskSubSectionEnum>());

                // Seeded with false so that every text or enum clause below widens the match
                // through OR.
                Expression<Func<LandmarkObjectManagerTask, bool>> orPredicate = (task) => false;

                // The object's name and auto id are searched only when the list is not already
                // limited to one object.
                if (!filter.LandmarkObjectId.HasValue)
                {
                    orPredicate = orPredicate.Or(task => task.LandmarkObject.Name.Contains(filter.SearchText));
                    orPredicate = orPredicate.Or(task => task.LandmarkObject.ObjectAutoId.ToString().Contains(filter.SearchText));
                }
                orPredicate = orPredicate.Or(task => task.Note.Contains(filter.SearchText));
                // Matches the number as text, so a search for 12 finds tasks numbered 112 or 1203.
                orPredicate = orPredicate.Or(task => task.Number.ToString().Contains(filter.SearchText));
                orPredicate = orPredicate.Or(task => task.Sender.Name.Contains(filter.SearchText));
                orPredicate = orPredicate.Or(task => task.Recipient.Name.Contains(filter.SearchText));
                orPredicate = orPredicate.Or(task => task.SubSectionCustomName.Contains(filter.SearchText));
                orPredicate = orPredicate.Or(task => statuses.Contains(task.Status));
                // The HasValue guards mean a task with no Tab, Section or SubSection never matches
                // these enum clauses.
                orPredicate = orPredicate.Or(task => task.Tab.HasValue && tabs.Contains(task.Tab.Value));
                orPredicate = orPredicate.Or(task => task.Section.HasValue && sections.Contains(task.Section.Value));
                orPredicate = orPredicate.Or(task => task.SubSection.HasValue && subSections.Contains(task.SubSection.Value));
                // The whole search group is joined as one AND term, so any single field match is
                // enough.
                predicate = predicate.And(orPredicate);
            }

            if (filter.LandmarkObjectId.HasValue)
            {
                predicate = predicate.And(task => task.LandmarkObjectId == filter.LandmarkObjectId.Value);
            }
            // Null entries in the selected statuses are skipped. An empty or null list puts no
            // limit on status.
            if (filter.Statuses != null && filter.Statuses.Any())
            {
                var values = filter.Statuses.Where(x => x != null).Select(x => x.Value);
                predicate = predicate.And(task => values.Contains(task.Status));
            }
            if (filter.Tabs != null && filter.Tabs.Any())
            {
                var values = filter.Tabs.Where(x => x != null).Select(x => x.Value);
                predicate = predicate.And(task => task.Tab.HasValue && values.Contains(task.Tab.Value));
            }
            // Senders and recipients are matched by exact name, not by substring.
            if (filter.Senders != null && filter.Senders.Any())
            {
                predicate = predicate.And(task => filter.Senders.Contains(task.Sender.Name));
            }
            if (filter.Recipients != null && filter.Recipients.Any())
            {
                predicate = predicate.And(task => filter.Recipients.Contains(task.Recipient.Name));
            }
            // Each selected entry must match all four fields together, and the entries are
            // combined with OR. A selection with no section matches only tasks whose section is
            // null, following C# null comparison.
            if (filter.SectionsSubSections != null && filter.SectionsSubSections.Any())
            {
                Expression<Func<LandmarkObjectManagerTask, bool>> orPredicate = (task) => false;
                foreach (var ss in filter.SectionsSubSections)
                {
                    // The values are copied into locals so that each OR clause holds its own
                    // entry's section and subsection.
                    LandmarkObjectManagerTaskSectionEnum? sectionValue = ss.Section?.Value;
                    LandmarkObjectManagerTaskSubSectionEnum? subSectionValue = ss.SubSection?.Value;

                    orPredicate = orPredicate.Or(task =>
                        task.Section == sectionValue &&
                        task.SubSection == subSectionValue &&
                        task.SubSectionCustomName == ss.SubSectionCustomName &&
                        task.SubSectionItemNumber == ss.SubSectionItemNumber
                    );
                }
                predicate = predicate.And(orPredicate);
            }
            return predicate;
        }

        public async Task<AddOperationResultContract> Add(LandmarkObjectManagerTaskFormInputContract contract, SynchronizedEntityCreationParams? syncedEntityParams = null)
        {
            // An explicit UserId on the contract takes priority. Otherwise the current session's
            // user becomes the task's author.
            var userId = contract.UserId ?? (await userSessionManager.GetCurrentUserSession()).UserId;
            var user = await userService.GetByIdAsync(userId);

            // The task insert and the attachment writes are committed together at CommitAsync.
            using var scope = dataContextProvider.CreateTransactionScope();
            var task = new LandmarkObjectManagerTask();
            task = contract.FillTask(task, user.Id);
            task = entityPropertiesSetterService.ApplySynchronizationParams(task, syncedEntityParams);
            // The task is saved first, and its attachments are then added under task.Id.
            await taskRepository.AddAsync(task);
            var addAttachmentResultContract = await attachmentService.Add(task.Id, contract.DocumentArchiveFilesId, contract.Files, contract.FilesForSynchronization, user.Id, user.Name);
            await scope.CommitAsync();

            // Published after the commit, using the attachment result, so the event describes data
            // that has already been saved.
            await landmarkObjectSynchronizationSubservice.PublishCreateTaskEvent(contract, addAttachmentResultContract, task.Id, task.DateCreated, task.SiteId);

            // Returns the new task id with a success flag and an empty message.
            return new AddOperationResultContract(task.Id, true, "");
        }

        public async Task<OperationResultContract> Edit(LandmarkObjectManagerTaskFormInputContract contract, SynchronizedEntityModificationParams? syncedEntityParams = null)
        {
            var userId = contract.UserId ?? (await userSessionManager.GetCurrentUserSession()).UserId;
            var user = await userService.GetByIdAsync(userId);

            using var scope = dataContextProvider.CreateTransactionScope();

            // TaskId must be set on the contract, because its Value is read directly.
            var task = await taskRepository.GetSingleByIdAsync(contract.TaskId.Value);
            task = contract.FillTask(task, user.Id);
            task = entityPropertiesSetterService.ApplySynchronizationParams(task, syncedEntityParams);
            // The current attachments are read before any change so they can be compared with the
            // requested file ids.
            var attachments = await attachmentService.Get(contract.TaskId.Value);
            await taskRepository.UpdateAsync(task);

            // Together with the next step, this syncs archive attachments to the requested ids.
            // For existing {A,B} and requested {B,C}, A is deleted, C is added and B is left as it
            // is. New uploaded files are always added.
            await attachmentService.Delete(attachments.Where(x => !contract.DocumentArchiveFilesId.Contains(x.FileId)).ToList());
            var addAttachmentResultContract = await attachmentService.Add(task.Id, contract.DocumentArchiveFilesId.Except(attachments.Select(x => x.FileId)), contract.Files, contract.FilesForSynchronization, user.Id, user.Name);
            await scope.CommitAsync();

            // Sends the task's modification date with the update event, after the commit.
            await landmarkObjectSynchronizationSubservice.PublishUpdateTaskEvent(contract, addAttachmentResultContract, task.Id, task.DateModified, task.SiteId);

            return new OperationResultContract(true, "");
        }

        /// <summary>
        /// Matches case-insensitively by lowering both the search text and each label, then
        /// checking for a substring. A label such as Closed matches the search LOS, and values with
        /// no localized text are skipped.
        /// </summary>
        private List<T> GetFilteredEnumValues<T>(string searchText, List<EnumContract<T>> contracts)
            where T : struct, Enum
        {
            var loweredSearchText = searchText.ToLower();

            return contracts.Select(x => new
            {
                x.Value,
                Text = localizationProvider.GetLocalizedValue(x.TranslationKey)
            })
            .Where(x => x.Text != null && x.Text.ToLower().Contains(loweredSearchText))
            .Select(x => x.Value)
            .ToList();
        }

        private IQueryable<LandmarkObjectManagerTaskListItemDto> OrderObjects(LandmarkObjectManagerTaskBaseFilterContract filter, IQueryable<LandmarkObjectManagerTaskListItemDto> objects)
        {
            if (filter.SortColumn.HasValue)
            {
                // An unset direction means ascending.
                var sortDirection = filter.SortDirection ?? ListSortDirection.Ascending;
                switch (filter.SortColumn.Value)
                {
                    case LandmarkObjectManagerTaskFilterSortColumnEnum.Status:
                        return objects.OrderBy(x => x.Status, sortDirection);
                    case LandmarkObjectManagerTaskFilterSortColumnEnum.Number:
                        return objects.OrderBy(x => x.Number, sortDirection);
                    case LandmarkObjectManagerTaskFilterSortColumnEnum.Tab:
                        return objects.OrderBy(x => x.Tab, sortDirection);
                    case LandmarkObjectManagerTaskFilterSortColumnEnum.SectionSubsection:
                        // Section, subsection and item number are all sorted in the same
                        // direction. The custom subsection name is not used as a key.
                        return sortDirection == ListSortDirection.Ascending ?
                            objects.OrderBy(x => x.Section).ThenBy(x => x.SubSection).ThenBy(x => x.SubSectionItemNumber) :
                            objects.OrderByDescending(x => x.Section).ThenByDescending(x => x.SubSection).ThenByDescending(x => x.SubSectionItemNumber);
                    case LandmarkObjectManagerTaskFilterSortColumnEnum.Sender:
                        return objects.OrderBy(x => x.SenderName, sortDirection);
                    case LandmarkObjectManagerTaskFilterSortColumnEnum.Recipient:
                        return objects.OrderBy(x => x.RecipientName, sortDirection);
                    case LandmarkObjectManagerTaskFilterSortColumnEnum.DateModified:
                        return objects.OrderBy(x => x.DateModified, sortDirection);
                    // An unrecognized sort column falls back to the default order: status first,
                    // then newest modified.
                    default:
                        return objects.OrderBy(x => x.Status).ThenByDescending(x => x.DateModified);
                }
            }
            // Used when no sort column is given, and the same order as the switch fallback above.
            objects = objects.OrderBy(x => x.Status).ThenByDescending(x => x.DateModified);
            return objects;
        }
    }
}
