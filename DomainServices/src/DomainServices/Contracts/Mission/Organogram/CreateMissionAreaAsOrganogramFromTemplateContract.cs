namespace DomainServices.Contracts.Mission.Organogram;

/// <summary>
/// Request to place a Mission-type area standing for MissionAsOrganogramAreaId into the organogram
/// of MissionId. IgnoreValidation skips the name and external id checks of the add.
/// </summary>
public class CreateMissionAreaAsOrganogramFromTemplateContract
{
    public CreateMissionAreaAsOrganogramFromTemplateContract(Guid missionId, Guid missionAsOrganogramAreaId, bool ignoreValidation, bool isSAR)
    {
        MissionId = missionId;
        MissionAsOrganogramAreaId = missionAsOrganogramAreaId;
        IgnoreValidation = ignoreValidation;
        IsSAR = isSAR;
    }

    public Guid MissionId { get; }

    public Guid MissionAsOrganogramAreaId { get; }

    public bool IgnoreValidation { get; }

    public bool IsSAR { get; }
}
