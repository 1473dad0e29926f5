/*
 * Collects the possible senders and receivers of messages for one mission through injected
 * repositories. There are three kinds: free-text entries from simulation templates and real
 * messages, mission resources marked online or offline, and organogram areas of four types.
 * GetMissionStatuses works on resource and area contracts of the kinds that GetResources and
 * GetOrganogramAreas produce. It sorts them into three groups with fixed ids: available, mission
 * and staging. Apart from the repositories and the three constant ids, the class keeps no state
 * between calls, so its methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages.ReceiversAndSenders;
using DomainServices.Interfaces.Messages.Internal;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Common.Enums;

namespace DomainServices.Services.Messages.Internal
{
    /// <summary>
    /// Each read goes through one of the seven repositories held below. The two free-text methods
    /// share one filter: all four link ids (role, department station, mission resource and
    /// organogram area) must be null.
    /// </summary>
    internal class MessageReceiverAndSenderSubservice : IMessageReceiverAndSenderSubservice
    {
    #region Members
        private readonly IRepository<MissionResource> missionResourceRepository;
        private readonly IRepository<OrganogramArea> organogramAreaRepository;
        private readonly IRepository<SimulationMessageSender> simulationMessageSenderRepository;
        private readonly IRepository<SimulationMessageReceiver> simulationMessageReceiverRepository;
        private readonly IRepository<MessageSender> messageSenderRepository;
        private readonly IRepository<MessageReceiver> messageReceiverRepository;
        private readonly IRepository<Mission> missionRepository;
        /// <summary>
        /// These are constant ids for the three status groups that GetMissionStatuses builds, so
        /// each group has the same Id on every call.
        /// </summary>
        private readonly Guid GuidForAvaialbleResourceMissionStatus = new Guid("00000000-0000-0000-0000-000000000001");
        private readonly Guid GuidForMissionResourceMissionStatus = new Guid("00000000-0000-0000-0000-000000000002");
        private readonly Guid GuidForStagingResourceMissionStatus = new Guid("00000000-0000-0000-0000-000000000003");
    #endregion
    #region Constructors
        public MessageReceiverAndSenderSubservice(IRepository<MissionResource> missionResourceRepository,
            IRepository<OrganogramArea> organogramAreaRepository,
            IRepository<SimulationMessageSender> simulationMessageSenderRepository,
            IRepository<SimulationMessageReceiver> simulationMessageReceiverRepository,
            IRepository<MessageSender> messageSenderRepository,
            IRepository<MessageReceiver> messageReceiverRepository,
            IRepository<Mission> missionRepository)
        {
            this.missionResourceRepository = missionResourceRepository;
            this.organogramAreaRepository = organogramAreaRepository;
            this.simulationMessageSenderRepository = simulationMessageSenderRepository;
            this.simulationMessageReceiverRepository = simulationMessageReceiverRepository;
            this.messageSenderRepository = messageSenderRepository;
            this.messageReceiverRepository = messageReceiverRepository;
            this.missionRepository = missionRepository;
        }
    #endregion
    #region Methods
        public async Task<DisplayTextSenderReceiverResultEnum> ShouldDisplayReceiverText(Guid missionId)
        {
            // SingleOrDefaultAsync gives the enum's default value when no mission has this id, and
            // it throws if more than one matches. Only the category column is fetched.
            MissionCategoryEnum missionCategory = await missionRepository.GetMany(x => x.Id == missionId).Select(s => s.MissionCategory).SingleOrDefaultAsync();
            // Only the two simulation categories map to their own result. Every other category,
            // including the default value from a missing mission, goes to None unless that default
            // is itself one of the two.
            return missionCategory switch
            {
                MissionCategoryEnum.Simulation => DisplayTextSenderReceiverResultEnum.Simulation,
                MissionCategoryEnum.SimulationTemplate => DisplayTextSenderReceiverResultEnum.SimulationTemplate,
                _ => DisplayTextSenderReceiverResultEnum.None,
            };
        }

        /// <summary>
        /// Merges the template free texts with the free-text senders and receivers of the mission's
        /// real messages, so the simulator offers every text ever used.
        /// </summary>
        public async Task<IEnumerable<MessageTextReceiverAndSenderContract>> GetMessageTextSendersAndReceiversForSimulator(Guid missionId)
        {
            // The template lookup runs first and is awaited, so the two message queries below
            // start only after it finishes.
            var textSendersForTemplateMessages = await GetMessageTextSendersAndReceiversForSimulatorTemplate(missionId);
            // A sender with all four link ids null is one typed as plain text rather than picked
            // from a role, station, resource or area.
            var textSendersForMessage = await messageSenderRepository.GetMany(s =>
                s.Message.MissionId == missionId &&
                s.RoleId == null &&
                s.DepartmentStationId == null &&
                s.MissionResourceId == null &&
                s.OrganogramAreaId == null).Select(s => new MessageTextReceiverAndSenderContract()
                {
                    Id = s.Id,
                    Text = s.Text
                })
                .ToListAsync();

            var textReceiversForMessage = await messageReceiverRepository.GetMany(s =>
                s.Message.MissionId == missionId &&
                s.RoleId == null &&
                s.DepartmentStationId == null &&
                s.MissionResourceId == null &&
                s.OrganogramAreaId == null).Select(s => new MessageTextReceiverAndSenderContract()
                {
                    Id = s.Id,
                    Text = s.Text
                })
                .ToListAsync();


            // The result is keyed on Text, so the same text found in a template, a sender and a
            // receiver collapses to one entry, and the final list is ordered by text. Because the
            // key is Text alone, only one of the Ids for that text stays in the result.
            return EnumerableHelper.DistinctBy(textSendersForTemplateMessages
                .Union(textSendersForMessage.Union(textReceiversForMessage)), x => x.Text).OrderBy(x => x.Text);
        }

        /// <summary>
        /// This is the same free-text filter as the simulator method, but it reads the
        /// simulation-message sender and receiver tables of the mission.
        /// </summary>
        public async Task<IEnumerable<MessageTextReceiverAndSenderContract>> GetMessageTextSendersAndReceiversForSimulatorTemplate(Guid missionId)
        {
            var textSendersForTemplateMessages = await simulationMessageSenderRepository.GetMany(s => s.SimulationMessage.MissionId == missionId && s.RoleId == null && s.DepartmentStationId == null && s.MissionResourceId == null && s.OrganogramAreaId == null).Select(s => new MessageTextReceiverAndSenderContract()
            {
                Id = s.Id,
                Text = s.Text
            })
                .ToListAsync();

            var textReceiversForTemplateMessages = await simulationMessageReceiverRepository.GetMany(s => s.SimulationMessage.MissionId == missionId && s.RoleId == null && s.DepartmentStationId == null && s.MissionResourceId == null && s.OrganogramAreaId == null).Select(s => new MessageTextReceiverAndSenderContract()
            {
                Id = s.Id,
                Text = s.Text
            })
                .ToListAsync();

            // Senders and receivers are merged before de-duplication by text. For example,
            // "Control room" used once as a sender and once as a receiver appears a single time.
            return EnumerableHelper.DistinctBy(textSendersForTemplateMessages.Union(textReceiversForTemplateMessages), x => x.Text).OrderBy(x => x.Text);
        }

        /// <summary>
        /// Returns the mission's resources that are not deleted and are either a grouping resource
        /// or not inside any group. Members of a group are therefore left out and only their
        /// grouping resource is listed.
        /// </summary>
        public async Task<IEnumerable<MessageResourceReceiverAndSenderContract>> GetResources(Guid missionId, List<Guid> onlineResourceIds)
        {
            // The online check compares ResourceId, not the mission-resource Id. For example, a
            // resource whose ResourceId is in onlineResourceIds gets Online, and every other
            // resource gets Offline.
            return await missionResourceRepository.GetAll().Where(r => r.MissionId == missionId && !r.DeleteDate.HasValue && (r.IsGroupingResource || r.GroupingMissionResourceId == null))
                .Select(r => new MessageResourceReceiverAndSenderContract()
                {
                    Id = r.Id,
                    ResourceId = r.ResourceId,
                    Name = r.Name,
                    Availability = onlineResourceIds.Contains(r.ResourceId) ? MessageReceiverAvailabilityEnum.Online : MessageReceiverAvailabilityEnum.Offline,
                    MissionStatus = r.ResourceMissionStatusEnum,
                    OrganogramAreaId = r.OrganogramAreaId,
                    Email = r.Email
                })
                .ToListAsync();
        }

        /// <summary>
        /// Returns the named, non-deleted areas of the mission whose type is Subsector, Subitem,
        /// Staging or Sector. Areas without a type or name are dropped.
        /// </summary>
        public async Task<IEnumerable<MessageOrganogramAreaReceiverAndSenderContract>> GetOrganogramAreas(Guid missionId)
        {
            // The query first projects the needed columns to an anonymous type and loads them. The
            // display name is then built in memory on the loaded rows.
            return (await organogramAreaRepository.GetAll()
                .Where(r => r.MissionId == missionId &&
                !r.DeleteDate.HasValue &&
                r.Name != null &&
                r.Type.HasValue &&
                (r.Type == OrganogramAreaTypeEnum.Subsector || r.Type == OrganogramAreaTypeEnum.Subitem || r.Type == OrganogramAreaTypeEnum.Staging || r.Type == OrganogramAreaTypeEnum.Sector))
                .Select(r => new
                {
                    r.Id,
                    r.Name,
                    r.Abbreviation,
                    r.Type,
                    r.Email,
                    r.DepartmentStationId,
                    r.ParentId
                })
                .ToListAsync())
                .Select(r =>
                {
                    // A blank or whitespace-only abbreviation leaves the plain name. For example,
                    // abbreviation "S1" and name "North" give "S1: North".
                    string name = r.Name;
                    if (!string.IsNullOrWhiteSpace(r.Abbreviation))
                    {
                        name = r.Abbreviation + ": " + r.Name;
                    }

                    // Type.Value cannot fail here because the query kept only rows where Type has
                    // a value.
                    return new MessageOrganogramAreaReceiverAndSenderContract()
                    {
                        Id = r.Id,
                        Name = name,
                        OrganogramAreaType = r.Type.Value,
                        ShortName = r.Abbreviation,
                        Email = r.Email,
                        ParentId = r.ParentId,
                        DepartmentStationId = r.DepartmentStationId
                    };
                }).ToList();
        }

        /// <summary>
        /// Builds the three status groups in a fixed order: Available, Mission, Staging. A group's
        /// own Resources list holds only resources with no organogram area. Resources that belong
        /// to an area are attached under that area when the area is Sector, Subsector or Staging.
        /// </summary>
        public List<MessageMissionStatusReceiverAndSenderContract> GetMissionStatuses(IEnumerable<MessageResourceReceiverAndSenderContract> resources, IEnumerable<MessageOrganogramAreaReceiverAndSenderContract> organogramAreas)
        {
            // Sector areas come first, then Subsector areas are appended. Each type is sorted
            // separately, so the combined list is not sorted by name as a whole.
            List<MessageOrganogramAreaReceiverAndSenderContract> missionResourceOrganogramAreas = GetOrganogramAreasByType(OrganogramAreaTypeEnum.Sector, organogramAreas, resources);
            // Subsector areas are fetched the same way as Sector areas: each one gets the
            // resources whose OrganogramAreaId matches its Id.
            List<MessageOrganogramAreaReceiverAndSenderContract> missionResourceOrganogramAreasLevel1 = GetOrganogramAreasByType(OrganogramAreaTypeEnum.Subsector, organogramAreas, resources);
            missionResourceOrganogramAreas.AddRange(missionResourceOrganogramAreasLevel1);
            // Staging areas are worked out before the available set, because the filter below
            // excludes them by Id.
            List<MessageOrganogramAreaReceiverAndSenderContract> stagingOrganogramAreas = GetOrganogramAreasByType(OrganogramAreaTypeEnum.Staging, organogramAreas, resources);
            // An area counts as available when it is neither staging nor in the Sector/SubEL_1
            // mission-resource set. That includes Subitem areas. Unlike the other groups, these
            // areas are not shallow-copied with their resources and are not sorted by name.
            List<MessageOrganogramAreaReceiverAndSenderContract> availableOrganogramAreas = organogramAreas.Where(n => !stagingOrganogramAreas.Any(s => s.Id == n.Id) && !missionResourceOrganogramAreas.Any(s => s.Id == n.Id)).ToList();
            // Each group takes its translation key from the status enum, so the name shown to
            // users follows the enum value rather than a stored text.
            List<MessageMissionStatusReceiverAndSenderContract> missionResourcesByMissionStatus = new()
            {
                new MessageMissionStatusReceiverAndSenderContract()
                {
                    Id = GuidForAvaialbleResourceMissionStatus,
                    Name = EnumHelper.GetTranslationKey(ResourceMissionStatusEnum.Available),
                    Type = ResourceMissionStatusEnum.Available,
                    Resources = GetResourcesByMissionStatus(ResourceMissionStatusEnum.Available, resources),
                    OrganogramAreas = availableOrganogramAreas
                },
                new MessageMissionStatusReceiverAndSenderContract()
                {
                    Id = GuidForMissionResourceMissionStatus,
                    Name = EnumHelper.GetTranslationKey(ResourceMissionStatusEnum.Mission),
                    Type = ResourceMissionStatusEnum.Mission,
                    Resources = GetResourcesByMissionStatus(ResourceMissionStatusEnum.Mission, resources),
                    OrganogramAreas = missionResourceOrganogramAreas
                },
                new MessageMissionStatusReceiverAndSenderContract()
                {
                    Id = GuidForStagingResourceMissionStatus,
                    Name = EnumHelper.GetTranslationKey(ResourceMissionStatusEnum.Staging),
                    Type = ResourceMissionStatusEnum.Staging,
                    Resources = GetResourcesByMissionStatus(ResourceMissionStatusEnum.Staging, resources),
                    OrganogramAreas = stagingOrganogramAreas
                }
            };

            return missionResourcesByMissionStatus;
        }
    #endregion

    #region Helper Methods
        /// <summary>
        /// Keeps the areas of one type and replaces each with the result of ShallowCopy, given that
        /// area's resources. The list is then ordered by the area's display name.
        /// </summary>
        private List<MessageOrganogramAreaReceiverAndSenderContract> GetOrganogramAreasByType(OrganogramAreaTypeEnum organogramAreaType, IEnumerable<MessageOrganogramAreaReceiverAndSenderContract> organogramAreas, IEnumerable<MessageResourceReceiverAndSenderContract> resources)
        {
            // GetResourcesByOrganogramArea scans the whole resource list once per area. The work
            // therefore grows with areas times resources.
            return organogramAreas.Where(x => x.OrganogramAreaType == organogramAreaType).Select(x => x.ShallowCopy(GetResourcesByOrganogramArea(x.Id, resources))).OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Picks resources with the given status that are not tied to any organogram area, passes
        /// each through ShallowCopy and orders them by name.
        /// </summary>
        private List<MessageResourceReceiverAndSenderContract> GetResourcesByMissionStatus(ResourceMissionStatusEnum resourceMissionStatus, IEnumerable<MessageResourceReceiverAndSenderContract> resources)
        {
            // A resource with an OrganogramAreaId never appears here, even when its status
            // matches. It can only show up through its area.
            return resources.Where(x => x.MissionStatus == resourceMissionStatus && !(x.OrganogramAreaId.HasValue)).Select(x => x.ShallowCopy()).OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Returns the resources tied to one area, ordered by name. A resource without an area is
        /// skipped by the HasValue check before Value is read.
        /// </summary>
        private List<MessageResourceReceiverAndSenderContract> GetResourcesByOrganogramArea(Guid organogramAreaId, IEnumerable<MessageResourceReceiverAndSenderContract> resources)
        {
            return resources.Where(x => x.OrganogramAreaId.HasValue && x.OrganogramAreaId.Value == organogramAreaId).Select(x => x.ShallowCopy()).OrderBy(x => x.Name).ToList();
        }
    #endregion
    }
}
