/*
 * Turns a request for a role receiver into at most one receiver DTO. It loads the role and wraps
 * the role's Functions in RoleFunctions. Some role kinds, and any request without a department,
 * give a plain role receiver. Otherwise the department must exist and must list the role among its
 * allowed roles. The receiver name is then formatted from the role name and the department
 * abbreviation, and a mission name is put in front of it when the request carries a mission id. An
 * automatic copy to a department that does not allow the role returns an empty list instead of
 * throwing.
 */
using Common.Enums.EntityEnums;
using Common.Roles;
using DomainModel.Entitites;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using DomainServices.Interfaces.Missions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Internal.MessageReceivers.Creation;

internal class RoleReceiversCreationStrategy : BaseMessageReceiverCreationStrategy
{
    private readonly IRepository<Role> _roleRepository;
    private readonly IRepository<DepartmentStation> _departmentStationRepository;
    private readonly IRoleReceiverNameFormatter _roleReceiverNameFormatter;
    private readonly IMultiMissionService _multiMissionService;

    public RoleReceiversCreationStrategy(
        IRepository<Role> roleRepository,
        IRepository<DepartmentStation> departmentStationRepository,
        IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice,
        IRoleReceiverNameFormatter roleReceiverNameFormatter,
        IMultiMissionService multiMissionService) : base(messageReceiverTypeMatchingSubservice)
    {
        _roleRepository = roleRepository;
        _departmentStationRepository = departmentStationRepository;
        _roleReceiverNameFormatter = roleReceiverNameFormatter;
        _multiMissionService = multiMissionService;

        ReceiverType = MessageReceiverKindEnum.Role;
    }

    public override MessageReceiverKindEnum ReceiverType { get; }

    public override async Task<IEnumerable<MessageReceiverDto>> CreateMessageReceivers(CreateMessageReceiversDto createReceiversDto)
    {
        if (createReceiversDto == null)
        {
            throw new ArgumentNullException(nameof(createReceiversDto));
        }

        if (!DoesMatch(createReceiversDto))
        {
            throw new ArgumentException(
                nameof(createReceiversDto),
                $"Provided input information is not valid for message receivers creation strategy of type '{GetType().Name}'.)");
        }

        var role = await _roleRepository.GetAll()
            .SingleOrDefaultAsync(r => r.Id == createReceiversDto.RoleId);

        if (role == null)
        {
            throw new InvalidOperationException($"No receiver role found. ID: {createReceiversDto.RoleId!}");
        }

        var receivers = new List<MessageReceiverDto>();

        // RoleFunctions gives the flags tested below from the role's Functions value.
        var roleFunctions = new RoleFunctions(role.Functions);

        // If the receiver role is external user or external user via email or the message doesn't have a department,
        // don't need a combination with a department
        if (roleFunctions.ExternalRole || roleFunctions.ExternalUserViaEmailRole || createReceiversDto.DepartmentId is null || roleFunctions.DorbevexRole)
        {
            // This receiver has no department id and uses the role name without formatting.
            var receiver = new RoleMessageReceiverDto(createReceiversDto.RoleId!.Value, role.Name, createReceiversDto.IsCC);
            receivers.Add(receiver);

            return receivers;
        }

        var departmentStation = await _departmentStationRepository.GetAll()
            .Include(d => d.RoleDepartmentStations)
            .SingleOrDefaultAsync(d => d.Id == createReceiversDto.DepartmentId);

        if (departmentStation == null)
        {
            throw new InvalidOperationException($"No receiver department station found. ID: {createReceiversDto.DepartmentId!.Value}");
        }

        // All is also true when the department has no role links at all, so such a department
        // refuses every role.
        if (departmentStation.RoleDepartmentStations.All(r => r.RoleId != createReceiversDto.RoleId))
        {
            // For an automatic copy a refused role gives an empty list; a request made directly
            // throws instead.
            if (createReceiversDto.IsAutomaticCopy)
            {
                return receivers;
            }
            throw new InvalidOperationException($"Role '{role.Name}' is not allowed for department ID: {createReceiversDto.DepartmentId!.Value}.");
        }

        string receiverName = await _roleReceiverNameFormatter.Format(role.Name, departmentStation.Abbreviation);
        var receiver_ = new RoleMessageReceiverDto(createReceiversDto.RoleId!.Value, createReceiversDto.DepartmentId!.Value, receiverName, createReceiversDto.IsCC);
        // Only the department-bound receiver gets the mission id; the plain receiver returned
        // above never has one.
        receiver_.MissionId = createReceiversDto.MissionId;
        if (receiver_.MissionId is not null)
        {
            var missionName = await _multiMissionService.GetMissionName(receiver_.MissionId!.Value);
            // Example: mission name "Alpha" and formatted text "T" give the text "Alpha - T".
            receiver_.Text = missionName + " - " + receiver_.Text;
        }
        receivers.Add(receiver_);

        return receivers;
    }
}
