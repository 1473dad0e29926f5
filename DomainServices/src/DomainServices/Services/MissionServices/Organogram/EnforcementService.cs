/*
 * Manages the enforcement branch of a mission organogram: the enforcement areas themselves, their
 * tasks and contacts, mission-wide enforcement information, search and map markers, and the forms
 * used to edit them. Write methods run inside a data-context scope from dataContextProvider: a
 * shared scope for simple edits, and a transaction scope for Add and Edit. Inside the scope they
 * change entities through repositories and record history or markers. They then publish a matching
 * event through organogramSynchronizationSubservice and, in most cases, call the base class's
 * CreateRefreshNotification for the affected mission. Read methods project entities straight into
 * contracts. Validation runs in two steps: ValidateAdd throws for area types or states that may
 * not be added, and Validate returns a failed result contract for duplicate names or external ids.
 */
using System.Linq.Expressions;
using static Common.Consts;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Extensions;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Enforcement;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Contracts.Roles;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Dto.OrganogramAreas;
using DomainServices.Interfaces.Administration.RadioChannels;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.OrganogramAreas;
using DomainServices.Interfaces.Security;
using DomainServices.Notifications.Grpc;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using DomainModel;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Resources;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using MediatR;
using Services.CommonServices;

namespace DomainServices.Services.MissionServices.Organogram;

internal partial class EnforcementService : BaseOrganogramService<OrganogramArea>, IEnforcementService
{
    /// <summary>
    /// Supplies the sorting index for new areas and does the work behind SortAsync.
    /// </summary>
    private readonly IOrganogramStandardService enforcementSubservice;
    /// <summary>
    /// Contacts belong to a mission and may also belong to one organogram area; a null
    /// OrganogramAreaId marks a mission-level contact.
    /// </summary>
    private readonly IRepository<EnforcementContact> enforcementContactsRepository;
    private readonly IRepository<EnforcementTask> enforcementTasksRepository;
    private readonly IRepository<Role> rolesRepository;
    /// <summary>
    /// Holds at most one record per mission as this service uses it: both UpdateInformation methods
    /// look up the first record by MissionId and then update it or create it.
    /// </summary>
    private readonly IRepository<MissionEnforcementInformation> missionEnforcementInformationRepository;
    /// <summary>
    /// Assigned from the same missionRepository argument that is also passed to the base class.
    /// Used to read a mission's main department station and its external id.
    /// </summary>
    private readonly IRepository<Mission> missionsRepository;
    private readonly IRepository<DepartmentStation> departmentsRepository;
    /// <summary>
    /// Used only by Merge, to move messages from the source area to the destination area.
    /// </summary>
    private readonly IMessageReassignSubservice messageReassignSubservice;
    private readonly IRadioChannelService _radioChannelService;

    /// <summary>
    /// Passes the dependencies shared by all organogram services to the base class and keeps the
    /// enforcement-specific ones in this class's fields.
    /// </summary>
    public EnforcementService(
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IRepository<OrganogramArea> organogramAreasRepository,
        IRepository<Symbol> symbolsRepository,
        IRepository<User> usersRepository,
        IRepository<AlarmKeyword> alarmKeywordsRepository,
        IRepository<MissionResource> missionResourcesRepository,
        IRepository<OrganogramAbbreviation> organogramAbbreviationsRepository,
        IStructureChangeSubservice structureChangeSubservice,
        IResourceStaffSubservice resourceStaffSubservice,
        IResourceQueryingService resourceQueryingService,
        IAvailableMessageReceiversAndSendersRequestContainer availableMessageReceiversAndSendersRequestContainer,
        IUserSessionManager userSessionManager,
        IOrganogramSynchronizationSubservice organogramSynchronizationSubservice,
        IOrganogramDepartmentService organogramDepartmentService,
        IOrganogramAreaMarkerSubservice organogramAreaMarkerSubservice,
        IOrganogramHistorySubservice organogramHistoryService,
        IMissionOrganogramClientNotifier missionOrganogramClientNotifier,
        IOperationContext operationContext,
        IMediator mediator,
        IRepository<Mission> missionRepository,
        IMissionShareService missionShareService,
        IRepository<MissionShareConfiguration> missionShareConfigurationRepository,
        IOrganogramStandardService enforcementSubservice,
        IRepository<EnforcementContact> enforcementContactsRepository,
        IRepository<EnforcementTask> enforcementTasksRepository,
        IRepository<Role> rolesRepository,
        IRepository<MissionEnforcementInformation> missionEnforcementInformationRepository,
        IRepository<DepartmentStation> departmentsRepository,
        IMessageReassignSubservice messageReassignSubservice,
        IRadioChannelService radioChannelService)
        : base(dataContextProvider, organogramAreasRepository, symbolsRepository, usersRepository, alarmKeywordsRepository, missionResourcesRepository,
            organogramAbbreviationsRepository, structureChangeSubservice, resourceStaffSubservice, resourceQueryingService,
            availableMessageReceiversAndSendersRequestContainer, userSessionManager, organogramSynchronizationSubservice, organogramDepartmentService,
            organogramAreaMarkerSubservice, organogramHistoryService, missionOrganogramClientNotifier, operationContext, mediator, missionRepository,
            missionShareService, missionShareConfigurationRepository)
    {
        this.enforcementSubservice = enforcementSubservice;
        this.enforcementContactsRepository = enforcementContactsRepository;
        this.enforcementTasksRepository = enforcementTasksRepository;
        this.rolesRepository = rolesRepository;
        this.missionEnforcementInformationRepository = missionEnforcementInformationRepository;
        this.missionsRepository = missionRepository;
        this.departmentsRepository = departmentsRepository;
        this.messageReassignSubservice = messageReassignSubservice;
        _radioChannelService = radioChannelService;
    }

    /// <summary>
    /// Creates one contact per entry in input order and returns their ids in the same order. An
    /// empty list creates nothing and returns an empty id list.
    /// </summary>
    public async Task<AddManyOperationResultContract> AddEnforcementContacts(AddEnforcementContactsContract addEnforcementContactsContract, DateTime? dateCreated = null)
    {
        // The shared scope makes every repository call in the loop, and the refresh at the end,
        // use one data context.
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            if (addEnforcementContactsContract is null)
            {
                throw new ArgumentNullException(nameof(addEnforcementContactsContract));
            }

            // One timestamp covers every contact in the batch, so the stored rows and the
            // published events carry the same creation time. A caller-supplied date replaces the
            // current UTC time.
            var created = dateCreated ?? DateTime.UtcNow;
            var ids = new List<Guid>();
            Guid? missionId = null;
            foreach (var item in addEnforcementContactsContract.EnforcementContactContracts)
            {
                var enforcementContact = new EnforcementContact
                {
                    Id = item.Id ?? Guid.NewGuid(),
                    MissionId = item.MissionId,
                    OrganogramAreaId = item.OrganogramAreaId,
                    Name = item.Name,
                    Order = item.Order,
                    Phone = item.Phone,
                    RoleName = item.RoleName,
                    ServiceType = IsOtherContactType(item.Type) ? ResourceServicesEnum.Other : item.ServiceType,
                    Type = item.Type,
                    ExternalContact = item.ExternalContact,
                    DateCreated = created
                };
                // Overwritten on every iteration, so only the mission of the last entry gets the
                // refresh notification. An empty list leaves it null.
                missionId = item.MissionId;

                await enforcementContactsRepository.AddAsync(enforcementContact);
                ids.Add(enforcementContact.Id);
                // Published per contact right after it is added. The SiteId is read from the
                // entity after AddAsync, not from the contract.
                await organogramSynchronizationSubservice.PublishAddEnforcementContact(item, enforcementContact.Id, enforcementContact.MissionId, created, enforcementContact.SiteId);
            }

            await CreateRefreshNotification(missionId);
            return new AddManyOperationResultContract(ids, true, string.Empty);
        }
    }

    /// <summary>
    /// Adds one task to the given area and returns the id produced by AddAsync. The area is then
    /// loaded to find the mission for the event and the refresh.
    /// </summary>
    public async Task<AddOperationResultContract> AddEnforcementTask(Guid organogramAreaId, AddEnforcementTaskContract addEnforcementTaskContract, DateTime? dateCreated = null)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            // The same timestamp is stored on the task and sent with the event.
            var created = dateCreated ?? DateTime.UtcNow;
            var enforcementTask = new EnforcementTask
            {
                Id = addEnforcementTaskContract.Id ?? Guid.NewGuid(),
                Text = addEnforcementTaskContract.Task,
                OrganogramAreaId = organogramAreaId,
                DateCreated = created
            };

            var id = await enforcementTasksRepository.AddAsync(enforcementTask);

            // The area must exist and have a MissionId, because MissionId.Value is read for the
            // published event.
            var enforcementArea = await organogramAreasRepository.GetSingleByIdAsync(organogramAreaId);
            await organogramSynchronizationSubservice.PublishAddEnfrocementTask(organogramAreaId, addEnforcementTaskContract, enforcementTask.Id, enforcementArea.MissionId.Value, created, enforcementArea.SiteId);

            await CreateRefreshNotification(enforcementArea?.MissionId);
            return new AddOperationResultContract(id, true, string.Empty);
        }
    }

    /// <summary>
    /// Hard-deletes one task, publishes the deletion stamped with the current UTC time, and
    /// refreshes the owning mission.
    /// </summary>
    public async Task<OperationResultContract> DeleteEnforcementTask(Guid organogramAreaId, Guid id)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            // Matching on both the task id and the area id means a task id under a different area
            // is not found. OrganogramArea is included so its MissionId can be read after the
            // delete.
            var entity = await enforcementTasksRepository.GetSingleAsync(a => a.Id == id && a.OrganogramAreaId == organogramAreaId, new[] { "OrganogramArea" });
            await enforcementTasksRepository.DeleteAsync(entity);
            await organogramSynchronizationSubservice.PublishDeleteEnforcementTask(organogramAreaId, id, entity.OrganogramArea.MissionId.Value, DateTime.UtcNow, entity.SiteId);
            await CreateRefreshNotification(entity?.OrganogramArea?.MissionId);

            return new OperationResultContract();
        }
    }

    /// <summary>
    /// Only the task text and DateModified change. The modified time is shared by the entity and
    /// the published event.
    /// </summary>
    public async Task<OperationResultContract> UpdateEnforcementTask(Guid organogramAreaId, Guid id, AddEnforcementTaskContract addEnforcementTaskContract, DateTime? dateModified = null)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            if (addEnforcementTaskContract is null)
            {
                throw new ArgumentNullException(nameof(addEnforcementTaskContract));
            }

            var modified = dateModified ?? DateTime.UtcNow;
            // Like DeleteEnforcementTask, the lookup requires the task to belong to the given
            // area, and it loads the area to get the mission id.
            var entity = await enforcementTasksRepository.GetSingleAsync(a => a.Id == id && a.OrganogramAreaId == organogramAreaId, new List<string> { "OrganogramArea" });
            entity.Text = addEnforcementTaskContract.Task;
            entity.DateModified = modified;

            await enforcementTasksRepository.UpdateAsync(entity);
            await organogramSynchronizationSubservice.PublishUpdateEnforcementTask(organogramAreaId, addEnforcementTaskContract, entity.Id, entity.OrganogramArea.MissionId.Value, modified, entity.SiteId);
            await CreateRefreshNotification(entity?.OrganogramArea?.MissionId);

            return new OperationResultContract();
        }
    }

    /// <summary>
    /// Returns contacts of one mission that are filtered by area. When no area is given and the
    /// mission is only partly shared with the current user, the shared area is used instead.
    /// </summary>
    public async Task<List<GetEnforcementContactContract>> GetEnforcementContacts(Guid missionId, Guid? areaId)
    {
        if (!areaId.HasValue)
        {
            var shareConfiguration = await missionShareService.GetIsPartlySharedForCurrentUser(missionId);
            if (shareConfiguration.IsPartlyShared)
            {
                areaId = shareConfiguration.OrganogramAreaId;
            }
        }

        // With areaId still null, EF Core translates the comparison to an IS NULL test. For
        // example, missionId M with no area and no partial share returns only M's mission-level
        // contacts, those with no area.
        return await enforcementContactsRepository.GetMany(a => a.MissionId == missionId && a.OrganogramAreaId == areaId)
            .Select(a => new GetEnforcementContactContract(a))
            .ToListAsync();
    }

    /// <summary>
    /// Builds the lookup data for the contact form: every role as id and name, a contract for every
    /// ResourceServicesEnum value, and the subset of contact types handled as "other".
    /// </summary>
    public async Task<FormEnforcementContactContract> GetFormEnforcementContact()
    {
        var roles = await rolesRepository.GetAll()
            .Select(a => new RoleContract
            {
                Id = a.Id,
                Name = a.Name
            })
            .ToListAsync();

        var serviceTypes = Enum.GetValues(typeof(ResourceServicesEnum))
            .Cast<ResourceServicesEnum>()
            .Select(a => new ServiceTypeResourceContract(a))
            .ToList();

        var otherContactTypes = GetOtherContactsTypes();

        return new FormEnforcementContactContract
        {
            Roles = roles,
            ServiceTypes = serviceTypes,
            OtherContactTypes = otherContactTypes
        };
    }

    /// <summary>
    /// Deletes each listed contact, publishing one deletion event per contact, then refreshes the
    /// mission of the last id processed.
    /// </summary>
    public async Task<OperationResultContract> RemoveEnforcementContacts(DeleteEnforcementContactsContract deleteEnforcementContactsContract)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            if (deleteEnforcementContactsContract is null)
            {
                throw new ArgumentNullException(nameof(deleteEnforcementContactsContract));
            }

            Guid? missionId = null;
            foreach (var contact in deleteEnforcementContactsContract.Ids)
            {
                // OrganogramArea is included with the contact. The contact's own MissionId and
                // SiteId are then used for the event.
                var entity = await enforcementContactsRepository.GetSingleByIdAsync(contact, "OrganogramArea");
                missionId = entity?.MissionId;
                await enforcementContactsRepository.DeleteAsync(entity);
                await organogramSynchronizationSubservice.PublishDeleteEnforcementContact(contact, entity.MissionId, DateTime.UtcNow, entity.SiteId);
            }

            await CreateRefreshNotification(missionId);
            return new OperationResultContract();
        }
    }

    /// <summary>
    /// Updates each listed contact that exists and skips ids that are not found. Each change is
    /// published before it is saved.
    /// </summary>
    public async Task<OperationResultContract> UpdateEnforcementContacts(UpdateEnforcementContactsContract updateEnforcementContactsContract, DateTime? dateModified = null)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            if (updateEnforcementContactsContract is null)
            {
                throw new ArgumentNullException(nameof(updateEnforcementContactsContract));
            }

            var modified = dateModified ?? DateTime.UtcNow;
            Guid? missionId = null;
            foreach (var item in updateEnforcementContactsContract.EnforcementContactContracts)
            {
                // Looked up by id alone, so an entry may update any contact regardless of mission
                // or area.
                var contact = await enforcementContactsRepository.GetFirstOrDefaultAsync(x => x.Id == item.Id);
                // The values are taken from the first entry with this id. If the list repeats an
                // id, every pass applies that first entry's values.
                var contactContract = updateEnforcementContactsContract.EnforcementContactContracts
                    .FirstOrDefault(x => x.Id == contact?.Id);
                // Set even when the contact is missing, so an unknown id as the last entry leaves
                // missionId null for the refresh.
                missionId = contact?.MissionId;
                if (contact is not null)
                {
                    contact.Name = contactContract.Name;
                    contact.Order = contactContract.Order;
                    contact.Phone = contactContract.Phone;
                    contact.RoleName = contactContract.RoleName;
                    contact.ServiceType = IsOtherContactType(contactContract.Type) ? ResourceServicesEnum.Other : contactContract.ServiceType;
                    contact.Type = contactContract.Type;
                    contact.ExternalContact = contactContract.ExternalContact;
                    // The event is published before UpdateAsync, with the incoming entry and the
                    // shared modified time.
                    await organogramSynchronizationSubservice.PublishEditEnforcementContact(item, contact.Id, contact.MissionId, modified, contact.SiteId);
                    await enforcementContactsRepository.UpdateAsync(contact);
                }
            }

            await CreateRefreshNotification(missionId);
            return new OperationResultContract();
        }
    }

    /// <summary>
    /// Returns an area's tasks with the oldest first, ordered by DateCreated.
    /// </summary>
    public async Task<List<GetEnforcementTaskContract>> GetEnforcementTasks(Guid organogramAreaId)
    {
        return await enforcementTasksRepository.GetMany(a => a.OrganogramAreaId == organogramAreaId)
            .OrderBy(a => a.DateCreated)
            .Select(a => new GetEnforcementTaskContract(a))
            .ToListAsync();
    }

    /// <summary>
    /// Assembles the data view of one area: its stored fields, its tasks, its resources from the
    /// base class, and the actual staffing counts. The area must exist and have a MissionId.
    /// </summary>
    public async Task<GetOrganogramDataContract> GetData(Guid id)
    {
        var item = await organogramAreasRepository.GetSingleByIdAsync(id);
        var tasks = await GetEnforcementTasks(id);
        var resources = await GetOrganogramDataResources(id);

        var enforcementDataContract = new GetEnforcementDataContract(item)
        {
            Tasks = tasks,
            Contact1 = item.Contact1,
            Contact2 = item.Contact2,
            TimeAndPlace = item.TimeAndPlace,
            EnforcementResources = item.Resources,
            MainTask = item.MainTask,
            Resources = resources
        };

        // The contact types are nullable on the entity and are wrapped into contracts only when
        // present; otherwise the contract keeps its default.
        if (item.ContactType1.HasValue)
        {
            enforcementDataContract.ContactType1 = new(item.ContactType1.Value);
        }

        if (item.ContactType2.HasValue)
        {
            enforcementDataContract.ContactType2 = new(item.ContactType2.Value);
        }

        // The call asks for one area and reads the staffing totals back under that area's id.
        var staff = await resourceStaffSubservice.GetResourceStaffContractForOrganogram(new List<Guid> { item.Id }, item.MissionId.Value, true);

        enforcementDataContract.ActualGroupLeader = staff[item.Id].GroupLeaderCount;
        enforcementDataContract.ActualResourceLeader = staff[item.Id].LeaderCount;
        enforcementDataContract.ActualStaff = staff[item.Id].StaffCount;
        enforcementDataContract.ActualTotalStaff = staff[item.Id].Sum;
        return enforcementDataContract;
    }

    /// <summary>
    /// Builds the form for editing an existing area when id is given, or for a new area when it is
    /// not. Both variants share the abbreviations, leaders, departments and radio-channel lists.
    /// </summary>
    public async Task<GetOrganogramFormContract> GetForm(Guid? id, OrganogramAreaTypeEnum? organogramAreaType = null)
    {
        var userSession = await userSessionManager.GetCurrentUserSession();
        var missionRadioChannels = new List<GetOrganogramAreaRadioChannelContract>();
        // Radio channels are collected from every area of the current session's mission, with no
        // DeleteDate filter. Without a current mission the list stays empty.
        if (userSession.CurrentMissionId.HasValue)
        {
            var missionOrganogramAreas = await organogramAreasRepository.GetAll().Where(area => area.MissionId == userSession.CurrentMissionId).ToListAsync();
            missionRadioChannels = ListRadioChannelsOfOgranogramAreas(missionOrganogramAreas);
        }

        // OrganogramAbbreviationType is a bit set, so an abbreviation whose value combines the
        // Staging and Sector flags is offered in both forms. Area types other than Staging and
        // Sector get no abbreviations.
        var abbreviations = organogramAreaType switch
        {
            OrganogramAreaTypeEnum.Staging => await organogramAbbreviationsRepository
                .GetMany(x => (x.OrganogramAbbreviationType & (int)OrganogramAbbreviationTypeEnum.Staging) != 0, "RadioChannel")
                .OrderBy(x => x.Abbreviation)
                .Select(x => CreateAbbreviationContract(x))
                .ToListAsync(),
            OrganogramAreaTypeEnum.Sector => await organogramAbbreviationsRepository
                .GetMany(x => (x.OrganogramAbbreviationType & (int)OrganogramAbbreviationTypeEnum.Sector) != 0, "RadioChannel")
                .OrderBy(x => x.Abbreviation)
                .Select(x => CreateAbbreviationContract(x))
                .ToListAsync(),
            _ => new List<GetOrganogramFormAbbreviationContract>()
        };

        // Only departments without a DeleteDate are offered, sorted by name.
        var departments = await departmentsRepository.GetMany(d => !d.DeleteDate.HasValue)
            .OrderBy(o => o.Name)
            .Select(d => new GetOrganogramFormDepartmentContract()
            {
                DepartmentId = d.Id,
                Name = d.Name,
                Abbreviation = d.Abbreviation,
            })
            .ToListAsync();

        if (id.HasValue)
        {
            // Fetched once and used twice: it goes into the contract constructor and is also
            // assigned to RadioChannels below.
            var radioChannels = _radioChannelService.GetAllCompact();

            // A resource's actual counts fall back to the nominal counts of its underlying
            // resource. For example, ActualStaffCount null and NominalStaffCount 8 show as 8.
            var resources = await missionResourcesRepository.GetMany(d => d.OrganogramAreaId == id)
                .Select(x => new GetOrganogramFormResourceContract()
                {
                    Id = x.Id,
                    Name = x.Name,
                    IsOrganogramLeadingResource = x.IsOrganogramAreaLeadingResource,
                    ActualGroupLeaderCount = x.ActualGroupLeaderCount ?? x.Resource.NominalGroupLeaderCount,
                    ActualResourceLeaderCount = x.ActualResourceLeaderCount ?? x.Resource.NominalResourceLeaderCount,
                    ActualStaffCount = x.ActualStaffCount ?? x.Resource.NominalStaffCount
                }).ToListAsync();

            var organogramArea = await organogramAreasRepository.GetSingleByIdAsync(id.Value, "Symbol", "DepartmentStation");
            var contract = new GetEnforcementFormContract(organogramArea, radioChannels)
            {
                Abbreviations = abbreviations,
                Leaders = await GetOrganogramFormLeaders(),
                Departments = departments,
                ResourcesList = resources
            };

            // Only children without a DeleteDate count, so an area whose children are all
            // soft-deleted reports no children.
            contract.HasChildren = await organogramAreasRepository
                .GetMany(x => x.ParentAreaId == id.Value && !x.DeleteDate.HasValue).AnyAsync();
            contract.MissionRadioChannels = missionRadioChannels;
            contract.RadioChannels = radioChannels;

            return contract;
        }
        else
        {
            // A new area starts with the sector template symbol.
            var symbol = await symbolsRepository.GetSingleByIdAsync(SymbolsIds.SectorSymbolTemplateId);
            return new GetEnforcementFormContract
            {
                Abbreviations = abbreviations,
                Leaders = await GetOrganogramFormLeaders(),
                Departments = departments,
                Symbol = new SymbolContract(symbol),
                RadioChannels = _radioChannelService.GetAllCompact(),
                MissionRadioChannels = missionRadioChannels
            };
        }
    }

    /// <summary>
    /// Creates an enforcement area inside a transaction. On success it commits, refreshes clients
    /// and publishes the creation event. The contract must be an AddEditEnforcementAreaContract,
    /// because it is cast to that type for ToEntity and for publishing.
    /// </summary>
    public async Task<AddOrganogramResultContract> Add(AddEditOrganogramItemContract addEditOrganogramItemContract, DateTime? dateCreated = null)
    {
        if (addEditOrganogramItemContract is null)
        {
            throw new ArgumentNullException(nameof(addEditOrganogramItemContract));
        }

        // Runs before the transaction opens and throws instead of returning a result. It rejects
        // Staging areas and top-level sectors when the mission's enforcement area has no leader.
        await ValidateAdd(addEditOrganogramItemContract);

        var scope = dataContextProvider.CreateTransactionScope();

        try
        {
            // Runs inside the transaction, so if validation below returns early, these changes are
            // left uncommitted along with everything else.
            await ClearDepartmentUsage(addEditOrganogramItemContract.DepartmentStationId, addEditOrganogramItemContract.MissionId);

            var entity = (addEditOrganogramItemContract as AddEditEnforcementAreaContract).ToEntity();
            // When no date is supplied, the DateCreated set by ToEntity is kept.
            if (dateCreated is not null)
            {
                entity.DateCreated = dateCreated.Value;
            }

            // A failed validation returns its result before CommitAsync, and the finally block
            // disposes the uncommitted scope.
            var validationResult = await Validate(addEditOrganogramItemContract);
            if (validationResult != null)
            {
                return validationResult;
            }

            // The sorting index must be set before AddAsync so the new area is stored in its
            // place.
            entity.SortingIndex = await enforcementSubservice.GetSortingIndexAsync(addEditOrganogramItemContract);

            var id = await organogramAreasRepository.AddAsync(entity);

            // The id returned by AddAsync keys the marker history entry; the entity itself goes
            // into the organogram history.
            await organogramAreaMarkerSubservice.AddMarkerHistoryEntryAsync(id);

            await organogramHistoryService.AddHistory(entity);

            // An area assigned to a department during normal use, not initial sync, shares the
            // mission with that department. The mission's main department is excluded. The current
            // share status is reused when one exists; otherwise NotShared is used.
            if (addEditOrganogramItemContract != null && !addEditOrganogramItemContract.IsInitialSync && addEditOrganogramItemContract.DepartmentStationId.HasValue)
            {
                var shareConfiguration = await missionShareService.GetDepartmentShareStatuses(new GetShareStatusesContract
                {
                    MissionId = entity.MissionId.Value,
                    DepartmentStationIds = [addEditOrganogramItemContract.DepartmentStationId.Value]
                });

                var mainDepartmentStationId = await missionsRepository.GetMany(x => x.Id == entity.MissionId.Value).Select(x => x.MainDepartmentStationId).FirstOrDefaultAsync();
                if (mainDepartmentStationId != addEditOrganogramItemContract.DepartmentStationId.Value)
                {
                    await missionShareService.ShareToDepartment(new MissionShareToDepartmentContract
                    {
                        MissionId = entity.MissionId.Value,
                        DepartmentStationId = addEditOrganogramItemContract.DepartmentStationId.Value,
                        OrganogramAreaId = id,
                        ShareStatus = shareConfiguration.FirstOrDefault()?.Status ?? MissionShareStatusEnum.NotShared
                    });
                }
            }

            // Computed before commit, while the transaction is still open, and returned to the
            // caller in the result.
            var structureChangeMessageData = await structureChangeSubservice.GetStructureChangeMessageDataWhenAdd(id, addEditOrganogramItemContract);

            // Registers the mission, with the current user's authorized site, so its available
            // message senders and receivers can be recomputed. TryAdd suggests that an existing
            // entry for the mission is kept.
            availableMessageReceiversAndSendersRequestContainer.TryAdd(
                addEditOrganogramItemContract!.MissionId,
                new AvailableMessageReceiversAndSendersRequestDto(
                    addEditOrganogramItemContract!.MissionId,
                    await userSessionManager.GetCurrentSiteIdAuthorized()));

            // The refresh and the creation event follow the commit, so they are sent only for an
            // area that was saved.
            await scope.CommitAsync();

            await CreateRefreshNotification(addEditOrganogramItemContract.MissionId);

            await organogramSynchronizationSubservice.PublishCreateEnforcementEvent((AddEditEnforcementAreaContract)addEditOrganogramItemContract, id, addEditOrganogramItemContract.MissionId, entity.DateCreated, entity.SiteId);

            return new AddOrganogramResultContract(
                id,
                success: true,
                structureChangeMessageData,
                string.Empty);
        }
        finally
        {
            // Disposal happens on every path: early return, exception or success.
            if (scope is not null)
            {
                await scope.DisposeAsync();
            }
        }
    }

    /// <summary>
    /// Updates an enforcement area inside a transaction. Values that depend on the old state are
    /// read before the entity is overwritten. The refresh and the message-receiver request come
    /// before the commit; the synchronization event and the gRPC notification come after it.
    /// </summary>
    public async Task<OperationResultContract> Edit(AddEditOrganogramItemContract addEditOrganogramItemContract, DateTime? dateModified = null, bool _ = false)
    {
        if (addEditOrganogramItemContract == null)
        {
            throw new ArgumentNullException(nameof(addEditOrganogramItemContract));
        }

        // await using disposes the scope on every exit, so the early validation return below
        // leaves it uncommitted.
        await using var scope = dataContextProvider.CreateTransactionScope();

        await ClearDepartmentUsage(addEditOrganogramItemContract.DepartmentStationId, addEditOrganogramItemContract.MissionId);

        // MissionShareConfigurations is loaded because the sharing check below tests whether the
        // area already shares with the new department.
        var entity = await organogramAreasRepository.GetMany(x => x.Id == addEditOrganogramItemContract.Id.Value)
            .Include(x => x.MissionShareConfigurations)
            .FirstOrDefaultAsync();

        // Validate excludes the edited area by its own Id, so keeping an unchanged name or
        // external id is not reported as a duplicate.
        var validationResult = await Validate(addEditOrganogramItemContract);
        if (validationResult != null)
        {
            return validationResult;
        }

        var externalId = MissionRepositoryExtension.GetMissionExternalId(missionsRepository, entity.MissionId);

        // Created before ToUpdatedEntity changes the entity, and sent only after the commit.
        var organogramAreaDataChangeNotification = new OrganogramAreaDataChangeNotification(entity, externalId);

        // Must be computed before ToUpdatedEntity, which overwrites the entity's location and
        // symbol with the contract's values.
        bool isOrganogramLocationOrSymbolChanged = IsOrganogramLocationOrSymbolChanged(entity, addEditOrganogramItemContract);

        // A share is created only when all of these hold: normal use, not initial sync; a
        // department is given; the area has no share configuration for it yet; the area has a
        // mission; and the department actually changes. As in Add, the mission's main department
        // is never shared to.
        if (!addEditOrganogramItemContract.IsInitialSync
            && addEditOrganogramItemContract.DepartmentStationId.HasValue
            && entity.MissionShareConfigurations.All(x => x.DepartmentStationId != addEditOrganogramItemContract.DepartmentStationId.Value)
            && entity.MissionId.HasValue
            && entity.DepartmentStationId != addEditOrganogramItemContract.DepartmentStationId)
        {
            var shareConfiguration = await missionShareService.GetDepartmentShareStatuses(new GetShareStatusesContract
            {
                MissionId = entity.MissionId.Value,
                DepartmentStationIds = [addEditOrganogramItemContract.DepartmentStationId.Value]
            });

            var mainDepartmentStationId = await missionsRepository.GetMany(x => x.Id == entity.MissionId.Value).Select(x => x.MainDepartmentStationId).FirstOrDefaultAsync();
            if (mainDepartmentStationId != addEditOrganogramItemContract.DepartmentStationId.Value)
            {
                await missionShareService.ShareToDepartment(new MissionShareToDepartmentContract
                {
                    MissionId = entity.MissionId.Value,
                    DepartmentStationId = addEditOrganogramItemContract.DepartmentStationId.Value,
                    OrganogramAreaId = entity.Id,
                    ShareStatus = shareConfiguration.FirstOrDefault()?.Status ?? MissionShareStatusEnum.NotShared
                });
            }
        }

        // The stored area type is written back into the contract, so an edit cannot change the
        // type of an area.
        if (entity.Type.HasValue)
        {
            addEditOrganogramItemContract.Type = (int)entity.Type.Value;
        }

        entity = (addEditOrganogramItemContract as AddEditEnforcementAreaContract).ToUpdatedEntity(entity);

        await organogramAreasRepository.UpdateAsync(entity);

        await organogramHistoryService.AddHistory(entity);

        if (isOrganogramLocationOrSymbolChanged)
        {
            await NotifyAboutOrganogramPositionUpdate(entity, addEditOrganogramItemContract);
        }

        await CreateRefreshNotification(entity?.MissionId);

        if (entity?.MissionId is not null)
        {
            availableMessageReceiversAndSendersRequestContainer.TryAdd(
                entity.MissionId.Value,
                new AvailableMessageReceiversAndSendersRequestDto(entity.MissionId.Value, entity.SiteId));
        }

        await scope.CommitAsync();

        await organogramSynchronizationSubservice.PublishEditEnforcementEvent((AddEditEnforcementAreaContract)addEditOrganogramItemContract, entity.Id, addEditOrganogramItemContract.MissionId, entity.DateModified, entity.SiteId);

        await SendNotificationGrpc(organogramAreaDataChangeNotification, entity);

        return new OperationResultContract();
    }

    /// <summary>
    /// Returns null when the contract passes. Otherwise it returns a failed result with an empty id
    /// and a user-facing message, which Add and Edit pass back unchanged.
    /// </summary>
    private async Task<AddOrganogramResultContract> Validate(AddEditOrganogramItemContract contract)
    {
        // Runs only when both the name and the abbreviation are set. A new area has no Id, so
        // Guid.Empty is passed and no existing area is excluded.
        if (!string.IsNullOrEmpty(contract.Abbreviation) && !string.IsNullOrEmpty(contract.Name)
            && await IsNameOrAbbreviationDuplicated(contract.Id.GetValueOrDefault(), contract.ParentId, contract.MissionId, contract.Name, contract.Abbreviation))
        {
            return new AddOrganogramResultContract(
                Guid.Empty,
                false,
                new StructureChangeMessageDataContract(),
                $"{contract.Name} oder {contract.Abbreviation} ist in dieser Hierarchieebene bereits vergeben.");
        }

        // External ids must be unique within a mission, excluding the area itself. Delete clears
        // ExternalId, so a soft-deleted area no longer blocks the value.
        if (!contract.ExternalId.IsNullOrEmpty() && organogramAreasRepository.Any(x => x.MissionId == contract.MissionId && x.ExternalId == contract.ExternalId && x.Id != contract.Id.GetValueOrDefault()))
        {
            return new AddOrganogramResultContract(
                Guid.Empty,
                false,
                new StructureChangeMessageDataContract(),
                $"Externe Id \"{contract.ExternalId}`\" muss innerhalb eines Einsatzes eindeutig sein.");
        }

        return null;
    }

    /// <summary>
    /// Soft-deletes an area. Its tasks are hard-deleted, its marker is removed, and the area gets a
    /// DeleteDate and loses its ExternalId. It then publishes the deletion and refreshes the
    /// mission.
    /// </summary>
    public async Task<OperationResultContract> Delete(Guid id, bool deleteChildMissionForMissionArea = false)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var entity = await organogramAreasRepository.GetSingleByIdAsync(id, "EnforcementAreaTasks");
            var enforcementTaskContracts = entity.EnforcementAreaTasks;

            var userSession = await userSessionManager.GetCurrentUserSession();
            // Computed first, from the area's current parent and type and the session's current
            // role, before anything is changed.
            var structureChangeMessageData = await structureChangeSubservice.GetStructureChangeMessageDataWhenDelete(id, entity.ParentAreaId, entity.Type, userSession.CurrentRoleId);

            await organogramAreaMarkerSubservice.DeleteMarkerAsync(entity);

            // Deletes the tasks loaded through the EnforcementAreaTasks include.
            await enforcementTasksRepository.DeleteRangeAsync(enforcementTaskContracts);

            var deleteDate = DateTime.UtcNow;
            entity.DeleteDate = deleteDate;
            entity.ExternalId = null;
            await organogramAreasRepository.UpdateAsync(entity);
            if (entity?.MissionId is not null)
            {
                availableMessageReceiversAndSendersRequestContainer.TryAdd(
                    entity.MissionId.Value,
                    new AvailableMessageReceiversAndSendersRequestDto(entity.MissionId.Value, entity.SiteId));
            }

            await organogramSynchronizationSubservice.PublishDeleteEnforcementEvent(id, entity);

            await CreateRefreshNotification(entity.MissionId);

            return new DeleteSectorResultContract() { Success = true, StructureChangeMessageData = structureChangeMessageData };
        }
    }

    /// <summary>
    /// Merges the source area into the destination. Tasks, resources and child areas move to the
    /// destination, staffing counts are added up, messages are reassigned, and the source is
    /// soft-deleted. DestinationId must be set, because its Value is read.
    /// </summary>
    public async Task<MergeSectorsResultContract> Merge(MergeContract mergeContract, DateTime? dateModified)
    {
        var modifiedDate = dateModified ?? DateTime.UtcNow;

        // A shared scope, not a transaction, so the steps below are not committed as one unit.
        using var scope = dataContextProvider.CreateSharedDataContextScope();

        // Computed before anything moves, so it reflects the structure as it was before the merge.
        var structureChangeMessageData = await structureChangeSubservice.GetStructureChangeMessageDataWhenMergeOrSubItem(
            mergeContract.SourceId,
            mergeContract.DestinationId,
            OrganogramStructureChangeModeEnum.Merge,
            mergeContract.RoleId);

        var enforcement = await organogramAreasRepository.GetSingleByIdAsync(mergeContract.SourceId, includePropertyPaths: new[] { "MissionResources", "EnforcementAreaTasks", "Childrens" });
        var enforcementToMerge = await organogramAreasRepository.GetSingleByIdAsync(mergeContract.DestinationId.Value, includePropertyPaths: new[] { "MissionResources", "EnforcementAreaTasks", "Childrens" });

        // Tasks and children get the merge time as DateModified; moved resources only change their
        // area.
        foreach (var task in enforcement.EnforcementAreaTasks)
        {
            task.OrganogramAreaId = enforcementToMerge.Id;
            task.DateModified = modifiedDate;
        }

        foreach (var resource in enforcement.MissionResources)
        {
            resource.OrganogramAreaId = enforcementToMerge.Id;
        }

        foreach (var child in enforcement.Childrens)
        {
            child.ParentAreaId = enforcementToMerge.Id;
            child.DateModified = modifiedDate;
        }

        // The source's counts are added to the destination's. For example, destination ActualStaff
        // 5 and source 3 give 8.
        enforcementToMerge.ActualStaff += enforcement.ActualStaff;
        enforcementToMerge.ActualResourceLeader += enforcement.ActualResourceLeader;
        enforcementToMerge.ActualGroupLeader += enforcement.ActualGroupLeader;
        enforcementToMerge.DateModified = modifiedDate;

        await organogramAreasRepository.UpdateAsync(enforcementToMerge);
        await organogramHistoryService.AddHistory(enforcementToMerge);
        await messageReassignSubservice.ReassignMessageBetweenOrganogramAreas(enforcement.Id, enforcementToMerge.Id);

        // The source marker is removed before the source is soft-deleted with the same timestamp
        // as every other change in the merge.
        await organogramAreaMarkerSubservice.DeleteMarkerAsync(enforcement);

        enforcement.DeleteDate = modifiedDate;
        await organogramAreasRepository.UpdateAsync(enforcement);
        await organogramHistoryService.AddHistory(enforcement);

        await CreateRefreshNotification(enforcementToMerge?.MissionId);
        if (enforcementToMerge?.MissionId is not null)
        {
            availableMessageReceiversAndSendersRequestContainer.TryAdd(
                enforcementToMerge.MissionId.Value,
                new AvailableMessageReceiversAndSendersRequestDto(enforcementToMerge.MissionId.Value, enforcementToMerge.SiteId));
        }

        return new MergeSectorsResultContract()
        {
            Success = true,
            StructureChangeMessageData = structureChangeMessageData
        };
    }

    /// <summary>
    /// Sorting is delegated entirely to enforcementSubservice.
    /// </summary>
    public async Task<SortSectorsResultContract> SortAsync(SortContract sortContract, DateTime? dateModified = null)
        => await enforcementSubservice.SortAsync(sortContract, dateModified);

    /// <summary>
    /// Finds the direct children of ParentId that contain Query in their name, abbreviation,
    /// leader, any resource name or any task text, and returns only their ids.
    /// </summary>
    public async Task<SearchOrganogramResultContract> SearchOrganogramAreas(SearchOrganogramInputContract searchOrganogramInputContract)
    {
        var items = await organogramAreasRepository.GetMany(a => a.ParentAreaId == searchOrganogramInputContract.ParentId, "MissionResources", "MissionResources.Resource", "MissionResources.Resource.ResourceType", "Childrens", "EnforcementAreaTasks")
            .Where(enforcementArea => enforcementArea.Name.Contains(searchOrganogramInputContract.Query)
                                      || enforcementArea.Abbreviation.Contains(searchOrganogramInputContract.Query)
                                      || enforcementArea.Leader.Contains(searchOrganogramInputContract.Query)
                                      || enforcementArea.MissionResources.Select(b => b.Name).Any(b => b.Contains(searchOrganogramInputContract.Query))
                                      || enforcementArea.EnforcementAreaTasks.Select(b => b.Text).Any(b => b.Contains(searchOrganogramInputContract.Query))
            )
            .Select(a => a.Id)
            .ToListAsync();

        return new SearchOrganogramResultContract()
        {
            OrganogramAreasIds = items
        };
    }

    /// <summary>
    /// Upserts the mission's enforcement information, setting the author, date and department from
    /// the contract. Only the first record found for the mission is touched.
    /// </summary>
    public async Task<OperationResultContract> UpdateInformationAuthor(UpdateInformationAuthorContract updatePoliceTextContract)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var enforcementMissionInformation = await missionEnforcementInformationRepository
                .GetFirstOrDefaultAsync(a => a.MissionId == updatePoliceTextContract.MissionId);

            if (enforcementMissionInformation == null)
            {
                await missionEnforcementInformationRepository.AddAsync(new MissionEnforcementInformation
                {
                    MissionId = updatePoliceTextContract.MissionId,
                    PoliceOrganogramCreatedUserName = updatePoliceTextContract.UpdatedBy,
                    PoliceOrganogramDate = updatePoliceTextContract.UpdatedAt,
                    PoliceOrganogramDepartmentId = updatePoliceTextContract.PoliceOrganogramDepartmentId
                });
            }
            else
            {
                enforcementMissionInformation.PoliceOrganogramCreatedUserName = updatePoliceTextContract.UpdatedBy;
                enforcementMissionInformation.PoliceOrganogramDate = updatePoliceTextContract.UpdatedAt;
                enforcementMissionInformation.PoliceOrganogramDepartmentId = updatePoliceTextContract.PoliceOrganogramDepartmentId;
                await missionEnforcementInformationRepository.UpdateAsync(enforcementMissionInformation);
            }

            return new OperationResultContract();
        }
    }

    /// <summary>
    /// Upserts the mission's reference number. The last-edit date is always the server's current
    /// UTC time, not a value from the caller.
    /// </summary>
    public async Task<OperationResultContract> UpdateInformationReference(UpdateInformationReferenceContract updatePoliceReferenceContract)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var enforcementMissionInformation = await missionEnforcementInformationRepository
                .GetFirstOrDefaultAsync(a => a.MissionId == updatePoliceReferenceContract.MissionId);

            if (enforcementMissionInformation == null)
            {
                await missionEnforcementInformationRepository.AddAsync(new MissionEnforcementInformation
                {
                    MissionId = updatePoliceReferenceContract.MissionId,
                    PoliceOrganogramReferenceNumber = updatePoliceReferenceContract.PoliceReference,
                    PoliceOrganogramLastEditDate = DateTime.UtcNow
                });
            }
            else
            {
                // Assigns the same MissionId the record was found by, so this value does not
                // change.
                enforcementMissionInformation.MissionId = updatePoliceReferenceContract.MissionId;
                enforcementMissionInformation.PoliceOrganogramReferenceNumber = updatePoliceReferenceContract.PoliceReference;
                enforcementMissionInformation.PoliceOrganogramLastEditDate = DateTime.UtcNow;
                await missionEnforcementInformationRepository.UpdateAsync(enforcementMissionInformation);
            }

            return new OperationResultContract();
        }
    }

    /// <summary>
    /// Changes only the area's description and modified time, records history and publishes the
    /// change. Unlike the other edits, it sends no refresh notification.
    /// </summary>
    public async Task<OperationResultContract> EditData(Guid organogramAreaId, EditOrganogramDataContract editOrganogramDataContract, DateTime? dateModified = null)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var modified = dateModified ?? DateTime.UtcNow;
            var organogramArea = await organogramAreasRepository.GetSingleByIdAsync(organogramAreaId);
            organogramArea.Description = editOrganogramDataContract.AreaDescription;
            organogramArea.DateModified = modified;

            await organogramAreasRepository.UpdateAsync(organogramArea);
            await organogramHistoryService.AddHistory(organogramArea);
            await organogramSynchronizationSubservice.PublishUpdateDataEvent(editOrganogramDataContract, organogramAreaId, organogramArea.MissionId.Value, modified, organogramArea.SiteId);

            return new OperationResultContract();
        }
    }

    /// <summary>
    /// Lists all map-ready areas of a mission whose name or abbreviation matches the phrase, with
    /// no extra filter.
    /// </summary>
    public async Task<GetEnforcementItemsForMapContract> GetEnforcementsForMap(Guid missionId, string phrase)
    {
        return await GetEnforcementsForMap(missionId, phrase, null);
    }

    /// <summary>
    /// An empty phrase skips the text filter, so this returns the marker of the one area with the
    /// given id, or null if that area is deleted, has no symbol or belongs to another mission.
    /// </summary>
    public async Task<OrganogramAreaMarkerDto> GetEnforcementForMap(Guid missionId, Guid organogramAreaId)
    {
        var enforcement = await GetEnforcementsForMap(missionId, string.Empty, oa => oa.Id == organogramAreaId);
        return enforcement.EnforcementItems.FirstOrDefault();
    }

    /// <summary>
    /// Only areas that are not deleted, belong to the mission and have a symbol can appear on the
    /// map. The phrase and the optional predicate narrow this further, and the results are sorted
    /// by name.
    /// </summary>
    public async Task<GetEnforcementItemsForMapContract> GetEnforcementsForMap(Guid missionId, string phrase, Expression<Func<OrganogramArea, bool>> additionalPredicate = null)
    {
        var predicate = (Expression<Func<OrganogramArea, bool>>)(oa => oa.DeleteDate == null && oa.MissionId == missionId && oa.SymbolId != null);
        // Both sides are lower-cased, so the match ignores case. For example, the phrase "nord"
        // matches the name "Abschnitt Nord".
        if (!string.IsNullOrEmpty(phrase))
            predicate = predicate.And(
                (Expression<Func<OrganogramArea, bool>>)(oa => oa.Name.ToLower().Contains(phrase.ToLower())
                                                               || oa.Abbreviation.ToLower().Contains(phrase.ToLower())));
        if (additionalPredicate != null)
        {
            // And from the helpers joins the expression trees, so the combined filter still runs
            // as one database query.
            predicate = predicate.And(additionalPredicate);
        }

        var enforcements = await organogramAreasRepository.GetMany(predicate, "Symbol")
            .OrderBy(x => x.Name)
            .Select(x => new OrganogramAreaMarkerDto(x))
            .ToListAsync();

        return new GetEnforcementItemsForMapContract
        {
            EnforcementItems = enforcements,
        };
    }

    /// <summary>
    /// Medicine, Construction and Technical are the "other" contact types. Contacts of these types
    /// always get ResourceServicesEnum.Other as their service type when added or updated.
    /// </summary>
    private static bool IsOtherContactType(EnforcementContactTypeEnum type) =>
        type == EnforcementContactTypeEnum.Medicine ||
        type == EnforcementContactTypeEnum.Construction ||
        type == EnforcementContactTypeEnum.Technical;

    /// <summary>
    /// Lists the "other" types in the order that Enum.GetValues returns them, which is by
    /// underlying value.
    /// </summary>
    private static List<EnumContract<EnforcementContactTypeEnum>> GetOtherContactsTypes() =>
        Enum.GetValues<EnforcementContactTypeEnum>()
            .Where(IsOtherContactType)
            .Select(type => new EnumContract<EnforcementContactTypeEnum>(type))
            .ToList();

    /// <summary>
    /// Rejects additions that may not happen and lets every other type, including sectors with a
    /// parent, through without a check.
    /// </summary>
    private async Task ValidateAdd(AddEditOrganogramItemContract contract)
    {
        // The contract's numeric Type is cast to OrganogramAreaTypeEnum without a range check;
        // values matching no case pass.
        switch ((OrganogramAreaTypeEnum)contract.Type)
        {
            case OrganogramAreaTypeEnum.Sector when contract.ParentId is null:
                // A top-level sector requires a leader on the mission's enforcement area. If there
                // is no enforcement area, or its leader is empty, the add throws.
                if (string.IsNullOrEmpty(await organogramAreasRepository.GetMany(oa => oa.MissionId == contract.MissionId && oa.Type == OrganogramAreaTypeEnum.Enforcement).Select(oa => oa.Leader).FirstOrDefaultAsync()))
                {
                    throw new InvalidOperationException("To add a sector, leader must be defined.");
                }

                break;
            // Staging areas are always refused here, whatever the rest of the contract holds.
            case OrganogramAreaTypeEnum.Staging:
                throw new InvalidOperationException("Staging cannot be added.");
        }
    }
}
