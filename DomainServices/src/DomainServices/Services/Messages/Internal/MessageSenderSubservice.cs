/*
 * Builds the list of possible message senders for a mission, and creates a single sender by
 * handing the request to the first creation strategy that accepts it. Both listing methods read
 * the license first. They load resources and organogram areas only when the matching license
 * feature is on, and use empty collections otherwise, which also feeds empty input into the
 * mission-status grouping. Roles, text entries, resources, areas and mission-status groups are
 * each mapped into sender contracts and appended to one list in a fixed order. The simulator
 * listing takes roles by configured department station and always loads template texts, while the
 * message listing takes only roles with an active session and picks text senders by the mission's
 * display mode.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using DomainServices.Contracts.Messages.Senders;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageSenders;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;

using Common.Enums;
using Licensing;

using System.Diagnostics.CodeAnalysis;

namespace DomainServices.Services.Messages.Internal
{
    [SuppressMessage("Major Code Smell", "S1133:Deprecated code should be removed", Justification = "Backwards compatibility.")]
    internal class MessageSenderSubservice : IMessageSenderSubservice
    {
        /// <summary>
        /// The null! initialisers only quiet nullable warnings; the constructor overwrites every
        /// field and does not check its arguments for null.
        /// </summary>
        private readonly ILicenseManager licenseManager = null!;
        /// <summary>
        /// The order in which this sequence yields strategies matters, because CreateMessageSender
        /// takes the first one whose DoesMatch returns true.
        /// </summary>
        private readonly IEnumerable<IMessageSenderCreationStrategy> messageSenderCreationStrategies = null!;
        private readonly IUserSessionManager userSessionManager = null!;
        private readonly IRoleConfigurationManager roleConfigurationManager = null!;
        private readonly IMessageReceiverAndSenderSubservice messageReceiverAndSenderSubservice = null!;

        public MessageSenderSubservice(
            ILicenseManager licenseManager,
            IEnumerable<IMessageSenderCreationStrategy> messageSenderCreationStrategies,
            IUserSessionManager userSessionManager,
            IRoleConfigurationManager roleConfigurationManager,
            IMessageReceiverAndSenderSubservice messageReceiverAndSenderSubservice)
        {
            this.licenseManager = licenseManager;
            this.messageSenderCreationStrategies = messageSenderCreationStrategies;
            this.userSessionManager = userSessionManager;
            this.roleConfigurationManager = roleConfigurationManager;
            this.messageReceiverAndSenderSubservice = messageReceiverAndSenderSubservice;
        }

        public async Task<MessageSenderDto> CreateMessageSender(CreateMessageSenderDto createSenderDto)
        {
            // The argument is checked before any strategy's DoesMatch sees it.
            ArgumentNullException.ThrowIfNull(createSenderDto, nameof(createSenderDto));

            // When several strategies match, the earliest one in the injected sequence wins and
            // the rest are never asked.
            var senderCreationStrategy = messageSenderCreationStrategies.FirstOrDefault(s => s.DoesMatch(createSenderDto));

            if (senderCreationStrategy == null)
            {
                // This is also the result when no strategies were registered at all.
                throw new NotSupportedException("Unable to get the actual message sender - no matching sender creation strategy found.");
            }

            return await senderCreationStrategy.CreateMessageSender(createSenderDto);
        }

        public async Task<IEnumerable<IMessageSender>> GetSimulatorPossibleSenders(Guid missionId, Guid? departmentStationId)
        {
            var senders = new List<IMessageSender>();
            var license = await licenseManager.GetLicense();

            // A role is kept when any of its department station ids equals departmentStationId. A
            // null id is compared like any other value here rather than skipping the filter as
            // GetRoles does, and no check is made for a logged-in user.
            var roles = (await roleConfigurationManager.GetRoleConfigurations()).Where(r => r.Value.RoleDepartmentStationIds.Any(rr => rr == departmentStationId)).Select(roleConfiguration => new MessageRoleSenderContract
            {
                Id = roleConfiguration.Key,
                Name = roleConfiguration.Value.Name
            }).ToList();
            // Roles come first in the result, sorted by name.
            senders.AddRange(roles.OrderBy(x => x.Name));

            // Template texts are loaded regardless of the mission's display mode, unlike in
            // GetMessagePossibleSenders.
            var texts = await messageReceiverAndSenderSubservice.GetMessageTextSendersAndReceiversForSimulatorTemplate(missionId);
            senders.AddRange(GetTextSenders(texts));

            // The active-resource lookup runs even when the license disables resources; its result
            // is only consumed in the licensed branch.
            var allOnlineResource = await userSessionManager.GetAnyActiveResourcesInMission(missionId);
            // Without the Resources feature this is an empty collection, so no resource senders
            // are added and the mission-status grouping gets no resources.
            var resources = license.Features.Resources ?
                await messageReceiverAndSenderSubservice.GetResources(missionId, allOnlineResource) :
                [];

            senders.AddRange(GetResources(resources).OrderBy(x => x.Name));

            var organogramAreas = license.Features.Organogram ?
                await messageReceiverAndSenderSubservice.GetOrganogramAreas(missionId) :
                [];
            // Areas follow resources, each group sorted by name on its own, so the list is not
            // sorted as a whole.
            senders.AddRange(GetOrganogramAreas(organogramAreas).OrderBy(x => x.Name));

            // This mapping matches GetResourcesWithOrganogramAreas except that it also copies
            // ShortName onto areas and their child resources.
            var missionStatuses = messageReceiverAndSenderSubservice.GetMissionStatuses(resources, organogramAreas).Select(x => new MessageMissionStatusSenderContract
            {
                Id = x.Id,
                Name = x.Name,
                Type = x.Type,
                Resources = x.Resources.Select(y => new MessageResourceSenderContract
                {
                    Id = y.Id,
                    Name = y.Name,
                    MissionStatus = y.MissionStatus,
                    OrganogramAreaId = y.OrganogramAreaId
                }).ToList(),
                OrganogramAreas = x.OrganogramAreas.Select(y => new MessageOrganogramAreaSenderContract
                {
                    Id = y.Id,
                    Name = y.Name,
                    ShortName = y.ShortName,
                    Children = y.Children.Select(z => new MessageResourceSenderContract
                    {
                        Id = z.Id,
                        Name = z.Name,
                        MissionStatus = z.MissionStatus,
                        OrganogramAreaId = z.OrganogramAreaId,
                        ShortName = z.ShortName
                    })
                }).ToList()
            });
            // Mission-status groups are appended last and in the order GetMissionStatuses returns
            // them, without sorting.
            senders.AddRange(missionStatuses);

            return senders;
        }

        public async Task<IEnumerable<IMessageSender>> GetMessagePossibleSenders(Guid missionId, Guid? departmentStationId)
        {
            var senders = new List<IMessageSender>();
            var license = await licenseManager.GetLicense();

            // The display mode is read once and decides which of the two text-sender sets below is
            // loaded; since both checks compare the same value against different members, at most
            // one set is fetched.
            var shouldDisplaySenderText = await messageReceiverAndSenderSubservice.ShouldDisplayReceiverText(missionId);

            // Only roles that currently have a logged-in user in the mission are listed; see
            // GetRoles.
            senders.AddRange((await GetRoles(missionId, departmentStationId)).OrderBy(x => x.Name));

            var allOnlineResource = await userSessionManager.GetAnyActiveResourcesInMission(missionId);
            var resources = license.Features.Resources ?
                await messageReceiverAndSenderSubservice.GetResources(missionId, allOnlineResource) : 
                [];

            senders.AddRange(GetResources(resources).OrderBy(x => x.Name));

            var organogramAreas = license.Features.Organogram ?
                await messageReceiverAndSenderSubservice.GetOrganogramAreas(missionId) : 
                [];
            senders.AddRange(GetOrganogramAreas(organogramAreas).OrderBy(x => x.Name));

            // In this listing the mission-status groups sit between the areas and the text
            // senders.
            senders.AddRange(GetResourcesWithOrganogramAreas(resources, organogramAreas));

            // Only the Simulation mode loads simulator texts; any other mode leaves this empty.
            var simulatorTextSendersAndReceivers = shouldDisplaySenderText == DisplayTextSenderReceiverResultEnum.Simulation ?
                await messageReceiverAndSenderSubservice.GetMessageTextSendersAndReceiversForSimulator(missionId) : 
                [];

            senders.AddRange(GetTextSenders(simulatorTextSendersAndReceivers));

            // Only the SimulationTemplate mode loads template texts, so with any mode other than
            // these two no text senders are added.
            var simulatorTemplateSendersAndReceivers = shouldDisplaySenderText == DisplayTextSenderReceiverResultEnum.SimulationTemplate ?
                await messageReceiverAndSenderSubservice.GetMessageTextSendersAndReceiversForSimulatorTemplate(missionId) :
                [];

            senders.AddRange(GetTextSenders(simulatorTemplateSendersAndReceivers));

            return senders;
        }

        /// <summary>
        /// Inner-joins role configurations with active role sessions on role id, yielding one
        /// sender per active session. Example: configurations R1 and R2, sessions (R1,U1) and
        /// (R1,U2) gives two R1 entries carrying users U1 and U2, and R2 is dropped because no one
        /// is logged into it.
        /// </summary>
        private async Task<IEnumerable<IMessageSender>> GetRoles(Guid missionId, Guid? departmentStationId)
        {
            var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();

            var activeRoles = await userSessionManager.GetAnyDepartmentActiveRolesInMission(missionId);

            // A null department station means sessions from every department are kept.
            if (departmentStationId != null)
            {
                activeRoles = activeRoles.Where(x => x.DepartmentId == departmentStationId.Value);
            }

            return roleConfigurations.Join(activeRoles, roleConfiguration => roleConfiguration.Key, activeRole => activeRole.RoleId, (roleConfiguration, activeRole) => new MessageRoleSenderContract
            {
                Id = roleConfiguration.Key,
                Name = roleConfiguration.Value.Name,
                IdOfTheUserLoggedToRole = activeRole.UserId
            }).ToList();
        }

        /// <summary>
        /// Copies id, name, mission status and area id into resource sender contracts; the list is
        /// materialised so sorting and appending enumerate it once.
        /// </summary>
        private IEnumerable<MessageSenderContract> GetResources(IEnumerable<DomainServices.Contracts.Messages.ReceiversAndSenders.MessageResourceReceiverAndSenderContract> resources)
        {
            return resources.Select(r => new MessageResourceSenderContract
            {
                Id = r.Id,
                Name = r.Name,
                MissionStatus = r.MissionStatus,
                OrganogramAreaId = r.OrganogramAreaId,
            }).ToList();
        }

        private IEnumerable<MessageSenderContract> GetOrganogramAreas(
            IEnumerable<DomainServices.Contracts.Messages.ReceiversAndSenders.MessageOrganogramAreaReceiverAndSenderContract> organogramAreas)
        {
            // Copies id, name, area type and short name for each area into area sender contracts.
            return organogramAreas.Select(r => new MessageOrganogramAreaSenderContract
            {
                Id = r.Id,
                Name = r.Name,
                OrganogramAreaType = r.OrganogramAreaType,
                ShortName = r.ShortName,
            }).ToList();
        }

        private IEnumerable<MessageSenderContract> GetTextSenders(
            IEnumerable<DomainServices.Contracts.Messages.ReceiversAndSenders.MessageTextReceiverAndSenderContract> organogramAreas)
        {
            // The entry's Text becomes the sender's Name; no other fields are carried over.
            return organogramAreas.Select(r => new MessageTextSenderContract
            {
                Id = r.Id,
                Name = r.Text,
            }).ToList();
        }

        private IEnumerable<MessageMissionStatusSenderContract> GetResourcesWithOrganogramAreas(
            IEnumerable<DomainServices.Contracts.Messages.ReceiversAndSenders.MessageResourceReceiverAndSenderContract> resources,
            IEnumerable<DomainServices.Contracts.Messages.ReceiversAndSenders.MessageOrganogramAreaReceiverAndSenderContract> organogramAreas)
        {
            // Maps each mission-status group from GetMissionStatuses, copying its resources and
            // its areas' child resources into sender contracts, without area or child ShortName.
            var missionStatuses = messageReceiverAndSenderSubservice.GetMissionStatuses(resources, organogramAreas).Select(x => new MessageMissionStatusSenderContract
            {
                Id = x.Id,
                Name = x.Name,
                Type = x.Type,
                Resources = x.Resources.Select(y => new MessageResourceSenderContract
                {
                    Id = y.Id,
                    Name = y.Name,
                    MissionStatus = y.MissionStatus,
                    OrganogramAreaId = y.OrganogramAreaId
                }).ToList(),
                OrganogramAreas = x.OrganogramAreas.Select(y => new MessageOrganogramAreaSenderContract
                {
                    Id = y.Id,
                    Name = y.Name,
                    Children = y.Children.Select(z => new MessageResourceSenderContract
                    {
                        Id = z.Id,
                        Name = z.Name,
                        MissionStatus = z.MissionStatus,
                        OrganogramAreaId = z.OrganogramAreaId
                    })
                }).ToList()
            });

            // The outer Select is not materialised here, so the mapping runs when the caller's
            // AddRange enumerates it.
            return missionStatuses;
        }
    }
}
