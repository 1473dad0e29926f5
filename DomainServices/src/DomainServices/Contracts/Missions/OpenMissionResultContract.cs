/*
 * Result of opening a mission; it extends the role-activation result with the read-only and
 * partly-shared flags, the mission category and the user's message settings.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Messages;

namespace DomainServices.Contracts.Missions;
public class OpenMissionResultContract : SetActiveRolesResultContract
{
    public bool IsReadonly { get; set; }
    public bool IsPartlyShared { get; set; }
    public MissionCategoryEnum MissionCategory { get; set; }
    public MessageUserConfiguration MessageUserConfiguration { get; set; }
    public OpenMissionResultContract(bool success)
        : base(success)
    {
    }

    /// <summary>
    /// Builds a failed result with the given message; every other property keeps its default (false
    /// flags, the default category, null settings).
    /// </summary>
    public static OpenMissionResultContract Error(string message)
    {
        var result = new OpenMissionResultContract(false)
        {
            Message = message
        };
        return result;
    }
}
