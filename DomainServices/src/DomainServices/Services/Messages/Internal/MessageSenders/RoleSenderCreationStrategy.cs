/*
 * Creates the sender of a message when the sender is identified by a role, optionally within a
 * department and a mission. DoesMatch works out whether departments are in use: during
 * synchronization events it reads the current session's department station, and otherwise a
 * per-instance cached site setting, combined in both cases with the license's Departments feature.
 * It then requires a department exactly when departments are in use. CreateMessageSender repeats
 * that check, loads the role, validates the department against the role's allowed department
 * stations, builds the display text through the name formatter, and prefixes the mission name when
 * a mission is set.
 */
using Common.Extensions;
using Common.Roles;
using DomainModel.Entitites;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using DomainServices.Interfaces.Messages.Internal.MessageSenders;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Sites;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Internal.MessageSenders
{
    internal class RoleSenderCreationStrategy : IMessageSenderCreationStrategy
    {
        private readonly IRepository<Role> roleRepository;
        private readonly IRepository<DepartmentStation> departmentStationRepository;
        private readonly ISiteSettingsProvider siteSettingsProvider;
        private readonly IRoleReceiverNameFormatter roleReceiverNameFormatter;
        private readonly ILicenseManager licenseManager;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
        private readonly IUserSessionManager userSessionManager;
        private readonly IMultiMissionService multiMissionService;

        /// <summary>
        /// Site setting cached on the first read made outside synchronization; later calls on the
        /// same instance reuse it.
        /// </summary>
        private bool? isDepartmentsUsageEnabled;

        public RoleSenderCreationStrategy(
            IRepository<Role> roleRepository,
            IRepository<DepartmentStation> departmentStationRepository,
            ISiteSettingsProvider siteSettingsProvider,
            IRoleReceiverNameFormatter roleReceiverNameFormatter,
            ILicenseManager licenseManager,
            IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
            IUserSessionManager userSessionManager,
            IMultiMissionService multiMissionService)
        {
            this.roleRepository = roleRepository;
            this.departmentStationRepository = departmentStationRepository;
            this.siteSettingsProvider = siteSettingsProvider;
            this.roleReceiverNameFormatter = roleReceiverNameFormatter;
            this.licenseManager = licenseManager;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
            this.userSessionManager = userSessionManager;
            this.multiMissionService = multiMissionService;
        }

        public bool DoesMatch(CreateMessageSenderDto createSenderDto)
        {
            if (createSenderDto == null)
            {
                throw new ArgumentNullException(nameof(createSenderDto));
            }

            bool isDepartmentsUsageEnabled;
            // A missing synchronization context is treated as not synchronizing.
            if (messageSynchronizationContextProvider.GetContext()?.IsHandlingSynchronizationEvent ?? false)
            {
                // Blocks on the async session call because DoesMatch returns a plain bool.
                // Departments count as in use when the session has a department station.
                isDepartmentsUsageEnabled = userSessionManager.GetCurrentUserSession().GetAwaiter().GetResult().DepartmentStationId.HasValue;
            }
            else
            {
                // ??= calls the settings provider only while the cached value is null, so the
                // first call made outside synchronization fixes the value.
                this.isDepartmentsUsageEnabled ??= siteSettingsProvider
                        .GetValueAsync<bool>(c=>c.IsDepartmentsUsageEnabled)
                        .GetAwaiter()
                        .GetResult();
                isDepartmentsUsageEnabled = this.isDepartmentsUsageEnabled.Value;
            }
            // Read on every call; departments are used only when both this feature and the usage
            // flag are true.
            var departmentEnabled = this.licenseManager
                .GetLicense()
                .GetAwaiter()
                .GetResult()
                .Features
                .Departments;
            // Example: flag true, feature true, RoleId set and DepartmentId null gives false, so
            // in that configuration this strategy refuses a role without a department.
            return isDepartmentsUsageEnabled && departmentEnabled 
                    ? createSenderDto.RoleId.HasValue && createSenderDto.DepartmentId.HasValue 
                    : createSenderDto.RoleId.HasValue && !createSenderDto.DepartmentId.HasValue;
        }

        public async Task<MessageSenderDto> CreateMessageSender(CreateMessageSenderDto createSenderDto)
        {
            ArgumentNullException.ThrowIfNull(createSenderDto);
            // RoleId is checked up front so that the .Value reads below cannot hit a null.
            ArgumentNullException.ThrowIfNull(createSenderDto.RoleId);

            if (!DoesMatch(createSenderDto))
            {
                throw new ArgumentException(
                    paramName: nameof(createSenderDto),
                    message: $"Provided input information is not valid for message sender creation strategy of type '{this.GetType().Name}'.)"
                );
            }

            // SingleOrDefaultAsync yields null for an unknown role, which is turned into
            // InvalidOperationException below.
            var role = await this.roleRepository
                .GetAll()
                .SingleOrDefaultAsync(r => r.Id == createSenderDto.RoleId);
            if (role == null)
            {
                throw new InvalidOperationException($"No sender role found. ID: {createSenderDto.RoleId.Value}");
            }

            // RoleFunctions wraps the role's stored functions; only its DorbevexRole flag is read
            // here.
            var roleFunctions = new RoleFunctions(role.Functions);

            // Text starts as the plain role name, and DepartmentId stays unset unless the
            // department branch below fills it in.
            var sender = new MessageSenderDto
            {
                RoleId = createSenderDto.RoleId.Value,
                Text = role.Name,
            };
            // An Dorbevex role keeps its plain name even when a department is given.
            if (roleFunctions.DorbevexRole)
            {
                sender.Text = role.Name;
            }
            else
            {
                // For roles without the DorbevexRole flag, a department, when given, must exist
                // and must list this role among its RoleDepartmentStations.
                if (createSenderDto.DepartmentId.HasValue)
                {
                    // RoleDepartmentStations is loaded eagerly so that the membership check below
                    // runs against the loaded station.
                    var departmentStation = await this.departmentStationRepository
                        .GetAll()
                        .Include(d => d.RoleDepartmentStations)
                        .SingleOrDefaultAsync(d => d.Id == createSenderDto.DepartmentId);
                    if (departmentStation == null)
                    {
                        throw new InvalidOperationException($"No sender department station found. ID: {createSenderDto.DepartmentId.Value}");
                    }

                    if (!departmentStation.RoleDepartmentStations.Any(r => r.RoleId == createSenderDto.RoleId))
                    {
                        throw new InvalidOperationException($"Role '{role.Name}' is not allowed for departament ID: {createSenderDto.DepartmentId.Value}.");
                    }

                    sender.DepartmentId = createSenderDto.DepartmentId;
                    // If the abbreviation is blank, the formatter returns the bare role name.
                    sender.Text = await this.roleReceiverNameFormatter.Format(role.Name, departmentStation.Abbreviation);
                }
                else
                {
                    sender.Text = role.Name;
                }
            }

            // The mission is copied for every role, including DorbevexRole roles.
            sender.MissionId = createSenderDto.MissionId;
            if (sender.MissionId.HasValue)
            {
                var mission = await this.multiMissionService.GetMissionName(sender.MissionId.Value);
                // Example: mission name "M1" and text "FD: Driver" give "M1 - FD: Driver".
                sender.Text = $"{mission} - {sender.Text}";
            }


            return sender;
        }
    }
}
