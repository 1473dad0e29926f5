/*
 * Staffing snapshot of a resource: actual and nominal counts of resource leaders, group leaders,
 * staff and SCBA, plus optional organogram area counts and status flags. Three constructors fill
 * it from a resource DTO, a mission resource entity or an organogram tree item. Each one sets only
 * the fields its source provides, and the rest keep their defaults: null for nullable counts, zero
 * for nominal counts, false for flags. IsForOrganogram and ShouldSkipLeader are carried along
 * unchanged for whoever reads the counts.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Dto.Mission.Organogram;
using DomainServices.Dto.Mission.Resources;

namespace DomainServices.Dto.Resources;

public class GetResourceStaffDto
{
    /// <summary>
    /// Leaves every count null or zero and every flag false.
    /// </summary>
    public GetResourceStaffDto()
    {
    }

    /// <summary>
    /// Copies actual and nominal counts, working status and the single-mission flag from the
    /// resource DTO. Organogram area counts stay null and ShouldSkipLeader stays false.
    /// </summary>
    public GetResourceStaffDto(GetResourceDto getResourceDto, bool isForOrgranogram = false)
    {
        ActualGroupLeaderCount = getResourceDto.ActualGroupLeaderCount;
        ActualStaffCount = getResourceDto.ActualStaffCount;
        ActualResourceLeaderCount = getResourceDto.ActualResourceLeaderCount;
        ActualScbaCount = getResourceDto.ActualScbaCount;

        NominalGroupLeaderCount = getResourceDto.NominalGroupLeaderCount;
        NominalStaffCount = getResourceDto.NominalStaffCount;
        NominalResourceLeaderCount = getResourceDto.NominalResourceLeaderCount;
        NominalScbaCount = getResourceDto.NominalScbaCount;

        ResourceWorkingStatus = getResourceDto.ResourceWorkingStatus;
        IsSingleMissionResource = getResourceDto.IsSingleMissionResource;
        IsForOrganogram = isForOrgranogram;
    }


    /// <summary>
    /// Actual counts come from the mission resource, while nominal counts and the single-mission
    /// flag come from its Resource, which is read without a null check and so must be loaded.
    /// Organogram area counts are null when the mission resource has no organogram area.
    /// </summary>
    public GetResourceStaffDto(MissionResource missionResource, bool isForOrgranogram = false, bool shouldSkipLeader = false)
    {
        ActualGroupLeaderCount = missionResource.ActualGroupLeaderCount;
        ActualStaffCount = missionResource.ActualStaffCount;
        ActualResourceLeaderCount = missionResource.ActualResourceLeaderCount;
        ActualScbaCount = missionResource.ActualScbaCount;

        NominalGroupLeaderCount = missionResource.Resource.NominalGroupLeaderCount;
        NominalStaffCount = missionResource.Resource.NominalStaffCount;
        NominalResourceLeaderCount = missionResource.Resource.NominalResourceLeaderCount;
        NominalScbaCount = missionResource.Resource.NominalScbaCount;

        OrganogramAreaActualGroupLeader = missionResource.OrganogramArea?.ActualGroupLeader;
        OrganogramAreaActualResourceLeader = missionResource.OrganogramArea?.ActualResourceLeader;
        OrganogramAreaActualStaff = missionResource.OrganogramArea?.ActualStaff;
        OrganogramAreaActualScba = missionResource.OrganogramArea?.ActualScba;

        IsOrganogramAreaLeadingResource = missionResource.IsOrganogramAreaLeadingResource;
        IsSingleMissionResource = missionResource.Resource.IsSingleMissionResource;
        ResourceWorkingStatus = missionResource.ResourceWorkingStatusEnum;
        IsForOrganogram = isForOrgranogram;

        ShouldSkipLeader = shouldSkipLeader;
    }

    /// <summary>
    /// Takes only the organogram area counts from the tree item and always marks the result as for
    /// an organogram. Resource counts stay null and nominal counts stay zero.
    /// </summary>
    public GetResourceStaffDto(GetOrganogramItemTreeDto organgramItemTreeDto)
    {
        this.OrganogramAreaActualGroupLeader = organgramItemTreeDto.ActualGroupLeader;
        this.OrganogramAreaActualResourceLeader = organgramItemTreeDto.ActualResourceLeader;
        this.OrganogramAreaActualStaff = organgramItemTreeDto.ActualStaff;
        this.OrganogramAreaActualScba = organgramItemTreeDto.ActualScba;

        this.IsForOrganogram = true;
    }

    public int? ActualGroupLeaderCount { get; set; }
    public int? ActualStaffCount { get; set; }
    public int? ActualResourceLeaderCount { get; set; }
    public int? ActualScbaCount { get; set; }

    public int NominalGroupLeaderCount { get; set; }
    public int NominalStaffCount { get; set; }
    public int NominalResourceLeaderCount { get; set; }
    public int NominalScbaCount { get; set; }

    public int? OrganogramAreaActualGroupLeader { get; set; }
    public int? OrganogramAreaActualResourceLeader { get; set; }
    public int? OrganogramAreaActualStaff { get; set; }
    public int? OrganogramAreaActualScba { get; set; }
    public bool IsOrganogramAreaLeadingResource { get; set; }

    public ResourceWorkingStatusEnum ResourceWorkingStatus { get; set; }
    public bool IsSingleMissionResource { get; set; }

    public bool IsForOrganogram { get; set; }

    public bool ShouldSkipLeader { get; set; }
}
