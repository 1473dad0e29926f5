/*
 * Expands a receiver group into one receiver DTO for each usable member. It loads the group with
 * its members and their roles, and when the request names a department it also loads that
 * department with its allowed-role links. A member with a role becomes a role receiver: with a
 * department it is bound to that department and gets a formatted name, and without one it gets the
 * plain role name. A member with no role but a non-blank email becomes a text receiver, and any
 * other member is dropped. If the department does not allow one member's role, the whole call
 * throws and no partial list is returned.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Internal.MessageReceivers.Creation;

internal class ReceiverGroupReceiversCreationStrategy : BaseMessageReceiverCreationStrategy
{
    private readonly IRepository<MessageReceiverGroup> _messageReceiverGroupRepository;
    private readonly IRepository<DepartmentStation> _departmentStationRepository;
    private readonly IRoleReceiverNameFormatter _roleReceiverNameFormatter;

    public ReceiverGroupReceiversCreationStrategy(
        IRepository<MessageReceiverGroup> messageReceiverGroupRepository,
        IRepository<DepartmentStation> departmentStationRepository,
        IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice,
        IRoleReceiverNameFormatter roleReceiverNameFormatter) : base(messageReceiverTypeMatchingSubservice)
    {
        _messageReceiverGroupRepository = messageReceiverGroupRepository;
        _departmentStationRepository = departmentStationRepository;
        _roleReceiverNameFormatter = roleReceiverNameFormatter;

        ReceiverType = MessageReceiverKindEnum.ReceiverGroup;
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
                $"Provided input information is not valid for message receviers creation strategy of type '{GetType().Name}'.)");
        }

        // The includes load each member's Role, whose Name the loop below reads.
        var messageReceiverGroup = await _messageReceiverGroupRepository.GetAll()
            .Include(g => g.Members)
            .ThenInclude(m => m.Role)
            .SingleOrDefaultAsync(r => r.Id == createReceiversDto.ReceiverGroupId);

        if (messageReceiverGroup == null)
        {
            throw new InvalidOperationException($"No receiver group found. ID: {createReceiversDto.ReceiverGroupId!.Value}");
        }

        // Stays null when the request has no department. The loop uses it only in the branch that
        // also requires a department id, which is what makes the null-forgiving access there hold.
        DepartmentStation? departmentStation = null;

        if (createReceiversDto.DepartmentId != null)
        {
            departmentStation = await _departmentStationRepository.GetAll()
                .Include(d => d.RoleDepartmentStations)
                .SingleOrDefaultAsync(d => d.Id == createReceiversDto.DepartmentId);

            if (departmentStation == null)
            {
                throw new InvalidOperationException($"No receiver department station found. ID: {createReceiversDto.DepartmentId!.Value}");
            }
        }

        // An empty group, or a group whose members have neither a role nor an email, gives an
        // empty list rather than an error.
        var receivers = new List<MessageReceiverDto>();

        foreach (var member in messageReceiverGroup.Members)
        {
            if (member.RoleId != null)
            {
                if (createReceiversDto.DepartmentId != null)
                {
                    // validate that the role is allowed for the target department
                    // (this can be because the member was added to the group and after that some modes from the role departament
                    // were removed and thus now the role is not allowed for the target department
                    if (!departmentStation!.RoleDepartmentStations.Any(r => r.RoleId == member.RoleId))
                    {
                        throw new InvalidOperationException($"Role '{member.Role!.Name}' is not allowed for departament ID: {createReceiversDto.DepartmentId!.Value}.");
                    }

                    // The name is built from the role name and the department's abbreviation by
                    // the shared formatter, as in the single-role strategy.
                    var receiverName = await _roleReceiverNameFormatter.Format(member.Role!.Name, departmentStation.Abbreviation);
                    receivers.Add(new RoleMessageReceiverDto(member.RoleId.Value, createReceiversDto.DepartmentId!.Value, receiverName, createReceiversDto.IsCC));
                }
                else
                {
                    // Without a department, the receiver carries only the role id and the bare
                    // role name.
                    receivers.Add(new RoleMessageReceiverDto(member.RoleId.Value, member.Role!.Name, createReceiversDto.IsCC));
                }
            }
            else if (!string.IsNullOrWhiteSpace(member.Email))
            {
                // The member's email is used as it is stored; it is not trimmed.
                receivers.Add(new TextMessageReceiverDto(member.Email, createReceiversDto.IsCC));
            }
        }

        return receivers;
    }
}
