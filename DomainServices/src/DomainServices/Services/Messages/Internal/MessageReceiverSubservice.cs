/*
 * Builds the lists of possible message receivers for a mission and creates the actual receivers of
 * a message. Each public lookup chooses a role filter for the user's own department, a role filter
 * for other departments and a receiver-type filter, then calls GetPossibleReceivers. That method
 * gathers departments or roles, related missions, organogram areas, external and Dorbevex roles,
 * resources, receiver groups, mission statuses and text receivers into one flat list in a fixed
 * block order. License features and a site setting for e-mail delivery gate several of these
 * blocks. CreateMatchingMessageReceivers instead hands the request to the first injected creation
 * strategy that accepts it.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Roles;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Contracts.Messages.ReceiversAndSenders;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Resources;
using DomainServices.Settings.Sites;

namespace DomainServices.Services.Messages.Internal
{
    internal partial class MessageReceiverSubservice : IMessageReceiverSubservice
    {
        /// <summary>
        /// Checked in enumeration order by CreateMatchingMessageReceivers, so when several
        /// strategies accept the same request, the one registered first decides.
        /// </summary>
        private readonly IEnumerable<IMessageReceiverCreationStrategy> _messageReceiverCreationStrategies;
        private readonly IUserSessionManager _userSessionManager;
        private readonly IRepository<MessageReceiverGroup> _messageReceiverGroupRepository;
        private readonly IRoleConfigurationManager _roleConfigurationManager;
        private readonly IMessageReceiverAndSenderSubservice _messageReceiverAndSenderSubservice;
        private readonly IRepository<Message> _messageRepository;
        private readonly ILicenseManager _licenseManager;
        private readonly IMessageRoleReceiverSubservice _messageRoleReceiverSubservice;
        private readonly IMessageDepartmentReceiverSubservice _messageDepartmentReceiverSubservice;
        private readonly ISiteSettingsProvider _siteSettingsProvider;
        /// <summary>
        /// Supplies the parent and child mission ids, names and department ids that
        /// GetMissionReceiver turns into mission receivers.
        /// </summary>
        private readonly IMultiMissionService _missionService;
        private readonly IRepository<Role> _roleRepository;

        public MessageReceiverSubservice(
            IEnumerable<IMessageReceiverCreationStrategy> messageReceiverCreationStrategies,
            IUserSessionManager userSessionManager,
            IRepository<MessageReceiverGroup> messageReceiverGroupRepository,
            IRoleConfigurationManager roleConfigurationManager,
            IMessageReceiverAndSenderSubservice messageReceiverAndSenderSubservice,
            IRepository<Message> messageRepository,
            ILicenseManager licenseManager,
            IMessageRoleReceiverSubservice messageRoleReceiverSubservice,
            IMessageDepartmentReceiverSubservice messageDepartmentReceiverSubservice,
            ISiteSettingsProvider siteSettingsProvider,
            IMultiMissionService missionService,
            IRepository<Role> roleRepository)
        {
            _messageReceiverCreationStrategies = messageReceiverCreationStrategies;
            _userSessionManager = userSessionManager;
            _messageReceiverGroupRepository = messageReceiverGroupRepository;
            _roleConfigurationManager = roleConfigurationManager;
            _messageReceiverAndSenderSubservice = messageReceiverAndSenderSubservice;
            _messageRepository = messageRepository;
            _licenseManager = licenseManager;
            _messageRoleReceiverSubservice = messageRoleReceiverSubservice;
            _messageDepartmentReceiverSubservice = messageDepartmentReceiverSubservice;
            _siteSettingsProvider = siteSettingsProvider;
            _missionService = missionService;
            _roleRepository = roleRepository;
        }

        /// <summary>
        /// A null request throws ArgumentNullException. A request that no strategy's DoesMatch
        /// accepts throws NotSupportedException. Otherwise the first matching strategy alone builds
        /// the result, and later strategies are never asked.
        /// </summary>
        public async Task<IEnumerable<MessageReceiverDto>> CreateMatchingMessageReceivers(CreateMessageReceiversDto createReceiversDto)
        {
            ArgumentNullException.ThrowIfNull(createReceiversDto);

            var receiverCreationStrategy = _messageReceiverCreationStrategies.FirstOrDefault(s => s.DoesMatch(createReceiversDto)) ?? throw new NotSupportedException("Unable to get the actual message receivers - no matching receiver creation strategy found.");
            return await receiverCreationStrategy.CreateMessageReceivers(createReceiversDto);
        }

        /// <summary>
        /// Same-department roles are listed with RoleFilterEnum.All, and every receiver type is
        /// allowed. Roles of other departments depend on the license: a police license gives All,
        /// any other gives None. No roles are marked as required.
        /// </summary>
        public async Task<IEnumerable<IMessageReceiver>> GetSimulatorPossibleReceivers(Guid missionId, Guid? currentUserDepartmentId)
        {
            var license = await _licenseManager.GetLicense();
            return await GetPossibleReceivers(missionId, currentUserDepartmentId, RoleFilterEnum.All, GetOtherDepartmentsRolesFilter(license), MessageReceiverTypeFilter.All);
        }

        /// <summary>
        /// A null filter is widened to MessageReceiverTypeFilter.All before the lookup, so callers
        /// that pass nothing get every receiver type. Roles of the user's own department use the
        /// CurrentDepartment filter.
        /// </summary>
        public async Task<IEnumerable<IMessageReceiver>> GetMessagePossibleReceivers(Guid missionId, Guid? currentUserDepartmentId, MessageReceiverTypeFilter? filter = null)
        {
            filter ??= MessageReceiverTypeFilter.All;
            var license = await _licenseManager.GetLicense();
            return await GetPossibleReceivers(missionId, currentUserDepartmentId, RoleFilterEnum.CurrentDepartment, GetOtherDepartmentsRolesFilter(license), filter.Value, null);
        }

        /// <summary>
        /// Like GetMessagePossibleReceivers with all receiver types, but the receiver role of the
        /// forwarded message may be passed on as a required role. This happens only when that role
        /// and the current user share a department, or when both have none.
        /// </summary>
        public async Task<IEnumerable<IMessageReceiver>> GetMessagePossibleForwardReceivers(Guid messageId, Guid missionId, Guid? currentUserDepartmentId, bool isQualityManager, bool isAssistant)
        {
            var license = await _licenseManager.GetLicense();
            var defaultReceiversRoleIds = await GetDefaultRoleReceiversForRegularMessageForward(messageId, currentUserDepartmentId);
            return await GetPossibleReceivers(missionId, currentUserDepartmentId, RoleFilterEnum.CurrentDepartment, GetOtherDepartmentsRolesFilter(license), MessageReceiverTypeFilter.All, defaultReceiversRoleIds);
        }

        /// <summary>
        /// Other departments contribute no roles here, whatever the license says. Only all roles of
        /// the current department and the other receiver types are offered.
        /// </summary>
        public async Task<IEnumerable<IMessageReceiver>> GetVictimReportPossibleReceivers(Guid missionId, Guid? currentUserDepartmentId)
        {
            return await GetPossibleReceivers(missionId, currentUserDepartmentId, RoleFilterEnum.All, RoleFilterEnum.None, MessageReceiverTypeFilter.All);
        }

        /// <summary>
        /// Uses the same filters as the victim report lookup: all roles of the user's own
        /// department, no roles from other departments, all receiver types.
        /// </summary>
        public async Task<IEnumerable<IMessageReceiver>> GetVideodokumentationPossibleReceivers(Guid missionId, Guid? currentUserDepartmentId)
        {
            return await GetPossibleReceivers(missionId, currentUserDepartmentId, RoleFilterEnum.All, RoleFilterEnum.None, MessageReceiverTypeFilter.All);
        }

        /// <summary>
        /// Uses the same filters as the victim report lookup, so the license never adds roles from
        /// other departments.
        /// </summary>
        public async Task<IEnumerable<IMessageReceiver>> GetCrmTaskPossibleReceivers(Guid missionId, Guid? currentUserDepartmentId)
        {
            return await GetPossibleReceivers(missionId, currentUserDepartmentId, RoleFilterEnum.All, RoleFilterEnum.None, MessageReceiverTypeFilter.All);
        }


        /// <summary>
        /// Takes only the mission and department, so the result matches GetCrmTaskPossibleReceivers
        /// for the same inputs.
        /// </summary>
        public async Task<IEnumerable<IMessageReceiver>> GetCrmTaskPossibleForwardReceivers(Guid missionId, Guid? currentUserDepartmentId)
        {
            return await GetPossibleReceivers(missionId, currentUserDepartmentId, RoleFilterEnum.All, RoleFilterEnum.None, MessageReceiverTypeFilter.All);
        }

        /// <summary>
        /// Offline roles that forward their messages by e-mail during an absence. This data model keeps
        /// no workplace absences for roles, so there is none; the query written against absences stands
        /// in MessageReceiverSubservice.WorkplaceAbsences.cs, outside the build.
        /// </summary>
        public Task<IEnumerable<OfflineRoleWithEmailForwardingDuringAbsenceContract>> GetOfflineRolesWithEmailForwardingDuringAbsence(IEnumerable<UserActiveRoleContract> allActiveRoles, IEnumerable<Guid> idsOfRolesToExclude = null, Guid? currentUserDepartmentId = null)
        {
            return Task.FromResult(Enumerable.Empty<OfflineRoleWithEmailForwardingDuringAbsenceContract>());
        }

        /// <summary>
        /// Builds the result as one flat list whose order is the order of the AddRange calls.
        /// Departments and roles are mutually exclusive. When the user has a department and the
        /// filter allows departments, the department tree is listed. Otherwise plain roles are
        /// listed if the filter allows roles. idsOfRequiredRoles is passed through to whichever of
        /// those lookups runs.
        /// </summary>
        private async Task<IEnumerable<IMessageReceiver>> GetPossibleReceivers(Guid missionId, Guid? currentUserDepartmentId, RoleFilterEnum defaultRoleFilter, RoleFilterEnum roleFilterForOtherDepartments, MessageReceiverTypeFilter messageReceiverTypeFilter, IEnumerable<Guid> idsOfRequiredRoles = null)
        {
            var receivers = new List<IMessageReceiver>();
            // When true, organogram areas and resources that have an e-mail address get Email as
            // their default transport way. The same flag drives the mapping of mission statuses.
            var sendOrganogramResourceMessagesViaEmailSetting = await _siteSettingsProvider.GetValueAsync(x => x.SendOrganogramResourceMessagesViaEmailSetting);
            var license = await _licenseManager.GetLicense();
            // The active roles and online resources are read once here. They are reused for the
            // availability of departments, roles, receiver groups and resources, so every block
            // reflects the same session snapshot.
            var allActiveRoles = await _userSessionManager.GetAnyDepartmentActiveRolesInMission(missionId);
            var allOnlineResource = await _userSessionManager.GetAnyActiveResourcesInMission(missionId);
            // External roles also need the Email licence feature. Dorbevex roles depend only on the
            // filter.
            var externalRoles = messageReceiverTypeFilter.ExternalRoles && license.Features.Email ? await GetExternalRoles() : Enumerable.Empty<MessageReceiverContract>();
            var dorbevexRoles = messageReceiverTypeFilter.DorbevexRoles ? await GetDorbevexRoles() : Enumerable.Empty<MessageReceiverContract>();
            // External and Dorbevex role ids are handed to the department and role lookups to be
            // excluded there. Those roles are added later as their own groups, so without this
            // they would appear twice.
            var idsOfRolesToExclude = externalRoles.Union(dorbevexRoles).Select(x => x.Id);
            // The result is compared with two different enum values further down, so at most one
            // of the two text receiver sources, simulator or template, is loaded.
            var shouldDisplayReceiverText = await _messageReceiverAndSenderSubservice.ShouldDisplayReceiverText(missionId);
            // Stays empty unless the filter allows mission receivers. The department loop below
            // removes every mission it attaches to a department, so whatever is left is what gets
            // listed at top level.
            var missionReceivers = new List<MessageMissionReceiverContract>();
            if (messageReceiverTypeFilter.MissionReceivers)
            {
                missionReceivers = await GetMissionReceiver(missionId).ToListAsync();
            }
            // Empty unless both the filter and the Organogram license feature allow it. The list
            // is flat and still holds child areas, which GetOrganogramAreas and GetMissionStatuses
            // rely on.
            var organogramAreasQuery = messageReceiverTypeFilter.OrganogramAreas && license.Features.Organogram ? await _messageReceiverAndSenderSubservice.GetOrganogramAreas(missionId) : [];
            var organogramAreas = organogramAreasQuery.ToList();
            if (currentUserDepartmentId.HasValue && messageReceiverTypeFilter.Departments)
            {
                // The ids of external and Dorbevex roles go along so the department lookup leaves
                // those roles out of department children.
                var departments = (await _messageDepartmentReceiverSubservice.GetDepartments(currentUserDepartmentId.Value, missionId, allActiveRoles, defaultRoleFilter, roleFilterForOtherDepartments, messageReceiverTypeFilter, idsOfRequiredRoles, idsOfRolesToExclude)).ToList();

                // GetAllDepartmentContracts walks nested departments as well. A department
                // matching the user's own department contributes only its children. Every other
                // department is kept whole and gains child nodes for the organogram areas and
                // missions that share its id.
                foreach (var dep in GetAllDepartmentContracts(departments))
                {
                    if (dep.Id == currentUserDepartmentId)
                    {
                        // The own department's children are promoted to top level, and the
                        // department node itself is dropped at the final AddRange. Its matching
                        // organogram areas and missions are not attached, so missions of the own
                        // department stay in missionReceivers.
                        receivers.AddRange(dep.Children);
                    }
                    else
                    {
                        // Matching areas are attached but not removed from organogramAreas. They
                        // therefore also feed the organogram-area block and the mission statuses
                        // further down.
                        var orgDep = organogramAreas.Where(n => n.DepartmentStationId == dep.Id).ToList();
                        var missionDep = missionReceivers.Where(m => m.DepartmentStationId == dep.Id).ToList();
                        // Except finds the same instances that missionDep took from this list.
                        // Example: missions A in department X, B in Y and C with no department.
                        // Visiting X attaches A and leaves B and C; visiting Y attaches B and
                        // leaves only C.
                        missionReceivers = missionReceivers.Except(missionDep).ToList();
                        foreach (var o in orgDep)
                        {
                            dep.Children.Add(o);
                        }

                        foreach (var o in missionDep)
                        {
                            dep.Children.Add(o);
                        }
                    }
                }

                // Departments other than the user's own follow the promoted children of the own
                // department in the result.
                receivers.AddRange(departments.Where(n => n.Id != currentUserDepartmentId));
            }
            else if (messageReceiverTypeFilter.Roles)
            {
                // This branch runs only without a current department or when the filter leaves
                // departments out. External and Dorbevex role ids are excluded from both the
                // absence lookup and the role list.
                var offlineRolesWithEmailForwardingDuringAbsence = await GetOfflineRolesWithEmailForwardingDuringAbsence(allActiveRoles, idsOfRolesToExclude);
                receivers.AddRange(await _messageRoleReceiverSubservice.GetRoles(defaultRoleFilter, allActiveRoles, offlineRolesWithEmailForwardingDuringAbsence, idsOfRequiredRoles, idsOfRolesToExclude));
            }

            // Records whether mission receivers got their usual place after the departments or
            // roles. If the list is empty here, because nothing was found, the filter was off, or
            // every entry went under a department, the final step runs a fresh query instead.
            bool areMissionReceiversSkipped = true;
            if (missionReceivers.Any())
            {
                receivers.AddRange(missionReceivers);
                areMissionReceiversSkipped = false;
            }

            // Each receiver kind is sorted by name within its own block. The blocks keep a fixed
            // order: departments or roles, mission receivers, organogram areas, external, Dorbevex,
            // resources, receiver groups, mission statuses, text receivers.
            if (messageReceiverTypeFilter.OrganogramAreas) receivers.AddRange(GetOrganogramAreas(organogramAreas, sendOrganogramResourceMessagesViaEmailSetting).OrderBy(x => x.Name));
            // externalRoles is already empty when the Email license feature is off, so this line
            // then adds nothing.
            if (messageReceiverTypeFilter.ExternalRoles) receivers.AddRange(externalRoles.OrderBy(x => x.Name));
            if (messageReceiverTypeFilter.DorbevexRoles) receivers.AddRange(dorbevexRoles.OrderBy(x => x.Name));
            // Requires both the filter and the Resources license feature. The online resource ids
            // are passed so the subservice and GetResources work from the same snapshot.
            var resources = messageReceiverTypeFilter.Resources && license.Features.Resources ? await _messageReceiverAndSenderSubservice.GetResources(missionId, allOnlineResource) : Enumerable.Empty<MessageResourceReceiverAndSenderContract>();
            receivers.AddRange(GetResources(resources, sendOrganogramResourceMessagesViaEmailSetting, allOnlineResource).OrderBy(x => x.Name));
            // Requires the filter and the ReceiverGroups license feature. The availability of each
            // group is computed against the active roles read at the start.
            var receiverGroups = messageReceiverTypeFilter.ReceiverGroups && license.Features.ReceiverGroups ? await GetReceiverGroups(allActiveRoles) : Enumerable.Empty<MessageReceiverContract>();
            receivers.AddRange(receiverGroups.OrderBy(x => x.Name));
            // Built from the same resources and flat organogram list as the blocks above. This
            // block keeps the subservice's order and is not sorted by name.
            var missionStatuses = messageReceiverTypeFilter.MissionStatuses ? GetMissionStatuses(resources, organogramAreas, sendOrganogramResourceMessagesViaEmailSetting) : Enumerable.Empty<MessageMissionStatusReceiverContract>();
            receivers.AddRange(missionStatuses);
            // Only the ConfiguredReceivers result loads simulator text receivers. With any other
            // value an empty sequence is mapped and nothing is added.
            var simulatorTextSendersAndReceivers = shouldDisplayReceiverText == DisplayTextSenderReceiverResultEnum.ConfiguredReceivers ? await _messageReceiverAndSenderSubservice.GetMessageTextSendersAndReceiversForSimulator(missionId) : Enumerable.Empty<MessageTextReceiverAndSenderContract>();
            receivers.AddRange(GetTextReceiver(simulatorTextSendersAndReceivers));
            var simulatorTemplateSendersAndReceivers = shouldDisplayReceiverText == DisplayTextSenderReceiverResultEnum.ConfiguredReceiversAsTemplate ? await _messageReceiverAndSenderSubservice.GetMessageTextSendersAndReceiversForSimulatorTemplate(missionId) : Enumerable.Empty<MessageTextReceiverAndSenderContract>();
            receivers.AddRange(GetTextReceiver(simulatorTemplateSendersAndReceivers));
            // Mission receivers that were skipped earlier are fetched again and appended at the
            // very end, after the text receivers.
            if (areMissionReceiversSkipped && messageReceiverTypeFilter.MissionReceivers)
            {
                receivers.AddRange(await GetMissionReceiver(missionId).ToListAsync());
            }
            return receivers;
        }

        /// <summary>
        /// Yields the missions related to missionId: its parent, if it is not the mission itself,
        /// then every child of that parent except missionId itself. Example: parent P with children
        /// A and B. Called with A, it yields P and then B. Called with P, the parent id equals P,
        /// so it yields A and B. Only child entries carry a DepartmentStationId.
        /// </summary>
        private async IAsyncEnumerable<MessageMissionReceiverContract> GetMissionReceiver(Guid missionId)
        {
            var parrentMissionId = await _missionService.GetParentMissionId(missionId);
            if (parrentMissionId != missionId)
            {
                yield return new MessageMissionReceiverContract
                {
                    Id = parrentMissionId,
                    Name = await _missionService.GetMissionName(parrentMissionId)
                };
            }
            // The child ids are materialized before the loop, and each yielded entry then waits on
            // separate name and department lookups.
            var childMissionIdsQuery = await _missionService.GetChildMissionIds(parrentMissionId).ToListAsync();
            foreach (var childMissionId in childMissionIdsQuery)
            {
                if (childMissionId != missionId)
                    yield return new MessageMissionReceiverContract
                    {
                        Id = childMissionId,
                        Name = await _missionService.GetMissionName(childMissionId),
                        DepartmentStationId = await _missionService.GetDepartmentId(childMissionId)
                    };
            }
        }

        /// <summary>
        /// Reads the role and department of the forwarded message's Receiver. An unknown message
        /// id, or a receiver without a role, gives an empty result.
        /// </summary>
        private async Task<IEnumerable<Guid>> GetDefaultRoleReceiversForRegularMessageForward(Guid messageId, Guid? currentUserDepartmentId)
        {
            var roleIdWithDepartmentIdOfMessageSender = await _messageRepository.GetAll()
                .Where(m => m.Id == messageId)
                .Select(m => new { m.Receiver.RoleId, DepartmentId = m.Receiver.DepartmentStationId })
                .FirstOrDefaultAsync();

            if (roleIdWithDepartmentIdOfMessageSender?.RoleId != null)
            {
                // The role is kept when both departments are set and equal, or when both are null.
                // Example: receiver department D with current department D gives that role id,
                // current department E gives nothing, and a null current department gives nothing.
                if (currentUserDepartmentId != null && roleIdWithDepartmentIdOfMessageSender.DepartmentId != null)
                {
                    if (roleIdWithDepartmentIdOfMessageSender.DepartmentId.Value == currentUserDepartmentId.Value)
                    {
                        return new[] { roleIdWithDepartmentIdOfMessageSender.RoleId.Value };
                    }
                }
                else if (currentUserDepartmentId == null && roleIdWithDepartmentIdOfMessageSender.DepartmentId == null)
                {
                    return new[] { roleIdWithDepartmentIdOfMessageSender.RoleId.Value };
                }
            }

            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Role configurations are keyed by role id. A role counts as external when its functions
        /// mark it as external or as an external user reached by e-mail, and it then defaults to
        /// e-mail transport.
        /// </summary>
        private async Task<IEnumerable<MessageReceiverContract>> GetExternalRoles()
        {
            var roleConfigurations = await _roleConfigurationManager.GetRoleConfigurations();
            return roleConfigurations.Where(r =>
            {
                var roleFunctions = new RoleFunctions(r.Value.Functions);
                return roleFunctions.ExternalRole || roleFunctions.ExternalUserViaEmailRole;
            })
                .Select(r => new MessageRoleReceiverContract
                {
                    Id = r.Key,
                    Name = r.Value.Name,
                    IsExternal = true,
                    DefaultTransportWay = MessageTransportWayEnum.Email
                }).ToList();
        }

        /// <summary>
        /// Selects the configured roles whose functions mark them as Dorbevex roles and flags each
        /// with IsDorbevex. These roles get no default transport way.
        /// </summary>
        private async Task<IEnumerable<MessageReceiverContract>> GetDorbevexRoles()
        {
            var roleConfigurations = await _roleConfigurationManager.GetRoleConfigurations();
            return roleConfigurations.Where(r =>
            {
                var roleFunctions = new RoleFunctions(r.Value.Functions);
                return roleFunctions.DorbevexRole;
            }).Select(r => new MessageRoleReceiverContract
            {
                Id = r.Key,
                Name = r.Value.Name,
                IsDorbevex = true
            }).ToList();
        }

        /// <summary>
        /// Loads every receiver group with its members. A non-empty abbreviation is shown instead
        /// of the full name.
        /// </summary>
        private async Task<IEnumerable<MessageReceiverContract>> GetReceiverGroups(IEnumerable<UserActiveRoleContract> allActiveRoles)
        {
            return (await _messageReceiverGroupRepository.GetAll().Include(g => g.Members).ToListAsync()).Select(rg => new MessageGroupReceiverContract
            {
                Id = rg.Id,
                Name = string.IsNullOrEmpty(rg.Abbreviation) ? rg.Name : rg.Abbreviation,
                Availability = GetReceiverGroupAvailability(rg.Members, allActiveRoles)
            }).ToArray();
        }

        /// <summary>
        /// Online when all members are active, Mixed when only some are, Offline when none are. A
        /// group without members counts as Online because All is true on an empty sequence.
        /// Example: three members with two active gives Mixed.
        /// </summary>
        private MessageReceiverAvailabilityEnum GetReceiverGroupAvailability(IEnumerable<MessageReceiverGroupMember> members, IEnumerable<UserActiveRoleContract> allActiveRoles)
        {
            // A member matches only when both the role id and the department id equal those of an
            // active role. A null member department matches only an active role whose department
            // is also null.
            Func<MessageReceiverGroupMember, bool> isMemberRoleAmongActiveRoles = member => allActiveRoles.Any(ar => ar.RoleId == member.RoleId && ar.DepartmentId == member.DepartmentStationId);
            if (members.All(isMemberRoleAmongActiveRoles))
            {
                return MessageReceiverAvailabilityEnum.Online;
            }

            if (members.Any(isMemberRoleAmongActiveRoles))
            {
                return MessageReceiverAvailabilityEnum.Mixed;
            }

            return MessageReceiverAvailabilityEnum.Offline;
        }

        /// <summary>
        /// The configured text becomes the receiver's name. The id is carried over unchanged.
        /// </summary>
        private IEnumerable<MessageReceiverContract> GetTextReceiver(IEnumerable<MessageTextReceiverAndSenderContract> textReceiversAndSenders)
        {
            return textReceiversAndSenders.Select(r => new MessageTextReceiverContract
            {
                Id = r.Id,
                Name = r.Text
            }).ToList();
        }

        /// <summary>
        /// Availability compares the ResourceId of each resource, not its contract Id, with the
        /// online resource ids. A null DefaultTransportWay leaves the transport way unset.
        /// </summary>
        private IEnumerable<MessageReceiverContract> GetResources(IEnumerable<MessageResourceReceiverAndSenderContract> resources, bool sendOrganogramResourceMessagesViaEmailSetting, List<Guid> onlineResourceIds)
        {
            return resources.Select(r => new MessageResourceReceiverContract
            {
                Id = r.Id,
                Name = r.Name,
                Availability = onlineResourceIds.Contains(r.ResourceId) ? MessageReceiverAvailabilityEnum.Online : MessageReceiverAvailabilityEnum.Offline,
                MissionStatus = r.MissionStatus,
                OrganogramAreaId = r.OrganogramAreaId,
                DefaultTransportWay = sendOrganogramResourceMessagesViaEmailSetting && !string.IsNullOrEmpty(r.Email) ? MessageTransportWayEnum.Email : null
            }).ToList();
        }

        /// <summary>
        /// Top-level nodes are the areas without a parent, and GetChildren hangs the rest beneath
        /// them. Every level rescans the whole flat list, so an area whose ParentId matches no
        /// listed area appears nowhere in this tree.
        /// </summary>
        private IEnumerable<MessageReceiverContract> GetOrganogramAreas(IEnumerable<MessageOrganogramAreaReceiverAndSenderContract> organogramAreas, bool sendOrganogramResourceMessagesViaEmailSetting)
        {
            var organogramAreasContract = organogramAreas
                .Where(c => !c.ParentId.HasValue)
                .Select(c => new MessageOrganogramAreaReceiverContract()
                {
                    Id = c.Id,
                    Name = c.Name,
                    OrganogramAreaType = c.OrganogramAreaType,
                    ShortName = c.ShortName,
                    DepartmentId = c.DepartmentStationId,
                    DefaultTransportWay = sendOrganogramResourceMessagesViaEmailSetting && !string.IsNullOrEmpty(c.Email) ? MessageTransportWayEnum.Email : null,
                    Children = GetChildren(organogramAreas, c.Id, sendOrganogramResourceMessagesViaEmailSetting)
                })
                .ToList();
            return organogramAreasContract;
        }

        /// <summary>
        /// Recursive step of GetOrganogramAreas: areas whose ParentId equals parentId become
        /// children, and each builds its own children the same way.
        /// </summary>
        private List<MessageOrganogramAreaReceiverContract> GetChildren(IEnumerable<MessageOrganogramAreaReceiverAndSenderContract> organogramAreas, Guid parentId, bool sendOrganogramResourceMessagesViaEmailSetting)
        {
            return organogramAreas
                .Where(c => c.ParentId == parentId)
                .Select(c => new MessageOrganogramAreaReceiverContract()
                {
                    Id = c.Id,
                    Name = c.Name,
                    OrganogramAreaType = c.OrganogramAreaType,
                    ShortName = c.ShortName,
                    DepartmentId = c.DepartmentStationId,
                    DefaultTransportWay = sendOrganogramResourceMessagesViaEmailSetting && !string.IsNullOrEmpty(c.Email) ? MessageTransportWayEnum.Email : null,
                    Children = GetChildren(organogramAreas, c.Id, sendOrganogramResourceMessagesViaEmailSetting)
                })
                .ToList();
        }

        /// <summary>
        /// Maps the groups computed by the message receiver and sender subservice into receiver
        /// contracts. It applies the same e-mail rule to the resources, organogram areas and
        /// children inside each status.
        /// </summary>
        private IEnumerable<MessageMissionStatusReceiverContract> GetMissionStatuses(IEnumerable<MessageResourceReceiverAndSenderContract> resources, IEnumerable<MessageOrganogramAreaReceiverAndSenderContract> organogramAreas, bool sendOrganogramResourceMessagesViaEmailSetting)
        {
            return _messageReceiverAndSenderSubservice.GetMissionStatuses(resources, organogramAreas).Select(x => new MessageMissionStatusReceiverContract
            {
                Id = x.Id,
                Name = x.Name,
                Type = x.Type,
                Resources = x.Resources.Select(y => new MessageResourceReceiverContract
                {
                    Id = y.Id,
                    Name = y.Name,
                    Availability = y.Availability,
                    MissionStatus = y.MissionStatus,
                    OrganogramAreaId = y.OrganogramAreaId,
                    DefaultTransportWay = sendOrganogramResourceMessagesViaEmailSetting && !string.IsNullOrEmpty(y.Email) ? MessageTransportWayEnum.Email : null
                }).ToList(),
                OrganogramAreas = x.OrganogramAreas.Select(y => new MessageOrganogramAreaReceiverContract()
                {
                    Id = y.Id,
                    Name = y.Name,
                    ShortName = y.ShortName,
                    DefaultTransportWay = sendOrganogramResourceMessagesViaEmailSetting && !string.IsNullOrEmpty(y.Email) ? MessageTransportWayEnum.Email : null,
                    Children = y.Children.Select(z => new MessageResourceReceiverContract()
                    {
                        Id = z.Id,
                        Name = z.Name,
                        MissionStatus = z.MissionStatus,
                        OrganogramAreaId = z.OrganogramAreaId,
                        ShortName = z.ShortName,
                        DefaultTransportWay = sendOrganogramResourceMessagesViaEmailSetting && !string.IsNullOrEmpty(z.Email) ? MessageTransportWayEnum.Email : null
                    })
                }).ToList()
            });
        }

        /// <summary>
        /// A police license exposes all roles of other departments. Any other license exposes none.
        /// </summary>
        private RoleFilterEnum GetOtherDepartmentsRolesFilter(Licensing.License license)
        {
            return license.IsForPolice ? RoleFilterEnum.All : RoleFilterEnum.None;
        }

        /// <summary>
        /// Walks the tree depth-first and yields each department before its children. The caller
        /// can therefore add organogram areas and missions to dep.Children before they are
        /// enumerated. OfType then skips those non-department children.
        /// </summary>
        private static IEnumerable<MessageDepartmentReceiverContract> GetAllDepartmentContracts(IEnumerable<IMessageReceiver> departments)
        {
            foreach (var dep in departments.OfType<MessageDepartmentReceiverContract>())
            {
                yield return dep;
                foreach (var childDep in GetAllDepartmentContracts(dep.Children))
                {
                    yield return childDep;
                }
            }
        }

        private class RoleDto
        {
            public Guid Id { get; set; }
            public Guid? DepartmentId { get; set; }
        }
    }
}
