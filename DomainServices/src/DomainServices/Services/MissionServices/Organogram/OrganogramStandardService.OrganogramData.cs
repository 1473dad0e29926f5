/*
 * Builds the data view for one organogram area. It loads the area with its station and mission
 * navigations and collects the ids returned by GetAllChildAreaIds. It then fills a standard data
 * contract with damages, resources, symbols, staff counts, victim counts and aggregated child
 * damages. Mission-type areas also get mission and department coordinates.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Interfaces.Mission.Organogram;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.MissionServices.Organogram;

internal partial class OrganogramStandardService : BaseOrganogramService<OrganogramArea>, IOrganogramStandardService
{
    public async Task<GetOrganogramDataContract> GetOrganogramData(Guid id)
    {
        var organogramArea = await organogramAreasRepository.GetSingleByIdAsync(id, nameof(OrganogramArea.DepartmentStation), nameof(OrganogramArea.MissionAsOrganogramArea), nameof(OrganogramArea.MissionAsOrganogramArea) + "." + nameof(OrganogramArea.MissionAsOrganogramArea.MainDepartmentStation));
        var childOrganogramAreaIds = await GetAllChildAreaIds(id, organogramArea.MissionId.Value);
        // The area's own id is added so the inclusive victim count covers the area itself as well
        // as its children.
        var allAreaIds = childOrganogramAreaIds.Concat([id]).ToList();

        var resultData = new GetOrganogramStandardDataContract(organogramArea)
        {
            Damages = GetDamages(id)
        };

        resultData.Resources = await GetOrganogramDataResources(id);
        resultData.Symbols = GetSymbolIds();

        // Only one area id is passed, so the returned dictionary is read back under that same id.
        var resourceStaffMergedDataForOrganogram = await resourceStaffSubservice.GetResourceStaffContractForOrganogram([organogramArea.Id], organogramArea.MissionId.Value, true);

        var data = resourceStaffMergedDataForOrganogram[organogramArea.Id];
        resultData.ActualGroupLeader = data.GroupLeaderCount;
        resultData.ActualResourceLeader = data.LeaderCount;
        resultData.ActualStaff = data.StaffCount;
        resultData.ActualTotalStaff = data.Sum;
        resultData.MissionId = organogramArea.MissionId;

        // Victims with a DeleteDate are left out of both counts.
        resultData.VictimCountDirect = await victimsRepository.GetMany(v => v.SectorId == id && v.DeleteDate == null).CountAsync();

        resultData.VictimCountIncludingChildren = await victimsRepository.GetMany(v => allAreaIds.Contains(v.SectorId.Value) && v.DeleteDate == null).CountAsync();

        resultData.AggregatetChildDamages = await GetDamagedChildren(childOrganogramAreaIds);

        resultData.ChildOrganogramAreaIds = childOrganogramAreaIds;
        // Coordinates are added only for a mission-type area whose mission navigation was loaded.
        if (organogramArea.Type == OrganogramAreaTypeEnum.Mission && organogramArea.MissionAsOrganogramArea != null)
        {
            await AddMissionAndDepartmentCoordinatesAsync(resultData, organogramArea.MissionId);
        }

        return resultData;
    }
}
