/*
 * Turns a request for an organogram-area receiver into one receiver DTO. After the null check and
 * the base DoesMatch check, it loads the area by id and chooses the display text. It then reads
 * the current user session to decide whether the receiver points at another department or at the
 * area itself. The license manager is called only for command areas.
 */
using Common.Enums.EntityEnums;
using Common.Extensions;
using DomainModel.Entitites;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Internal.MessageReceivers.Creation;

internal class OrganogramAreaReceiversCreationStrategy : BaseMessageReceiverCreationStrategy
{
    private readonly IRepository<OrganogramArea> _organogramAreaRepository;
    private readonly ILicenseManager _licenseManager;
    private readonly IUserSessionManager _userSessionManager;

    public OrganogramAreaReceiversCreationStrategy(
        IRepository<OrganogramArea> organogramAreaRepository,
        IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice,
        ILicenseManager licenseManager,
        IUserSessionManager userSessionManager) : base(messageReceiverTypeMatchingSubservice)
    {
        _organogramAreaRepository = organogramAreaRepository;
        _licenseManager = licenseManager;
        _userSessionManager = userSessionManager;

        ReceiverType = MessageReceiverKindEnum.OrganogramArea;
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

        // If no area has the id, the result is null and the exception below is thrown;
        // SingleOrDefaultAsync also throws when more than one area has the same id.
        var organogramArea = await _organogramAreaRepository.GetAll()
            .SingleOrDefaultAsync(r => r.Id == createReceiversDto.OrganogramAreaId);

        if (organogramArea == null)
        {
            throw new InvalidOperationException($"No receiver organogram area found. ID: {createReceiversDto.OrganogramAreaId!.Value}");
        }

        // Only command areas can switch to the leader's name, and only under a police license.
        // Other areas keep false and make no license call.
        var policeLicense = false;

        if (organogramArea.Type == OrganogramAreaTypeEnum.Command)
        {
            policeLicense = (await _licenseManager.GetLicense()).IsForPolice;
        }

        // Example: a command area named "North" with leader "Smith" under a police license gives
        // "Smith". The same area with a blank leader, or with no police license, gives "North".
        var leaderOrAreaName = policeLicense && !organogramArea.Leader.IsNullOrWhiteSpace() ? organogramArea.Leader : organogramArea.Name;
        // When the area has no name, the text from the request is used instead, so the leader is
        // ignored even under a police license.
        var receiverText = string.IsNullOrEmpty(organogramArea.Name) ? createReceiversDto.Text : leaderOrAreaName;

        var user = await _userSessionManager.GetCurrentUserSession();

        // If a department other than the current user's department station is given, use the department, otherwise use the organogram area
        if (createReceiversDto.DepartmentId is { } depId && depId != user.DepartmentStationId)
        {
            return new List<MessageReceiverDto>
            {
                new DepartmentMessageReceiverDto(depId, receiverText, createReceiversDto.IsCC)
            };
        }

        // Reached when the request has no department, or names the user's own department station;
        // the receiver then uses the area id from the request.
        return new List<MessageReceiverDto>
        {
            new OrganogramAreaMessageReceiverDto(createReceiversDto.OrganogramAreaId!.Value, receiverText, createReceiversDto.IsCC)
        };
    }
}
