using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Dto.OrganogramAreas;

namespace DomainServices.Interfaces.Mission.Organogram
{
    /// <summary>
    /// Standard organogram operations plus map markers, mission sharing and sort index lookup.
    /// </summary>
    public interface IOrganogramStandardService: IOrganogramService<OrganogramArea>
    {        
        Task<GetOrganogramAreasForMapContract> GetOrganogramsForMap(Guid missionId, string phrase = "");
        Task<OrganogramAreaMarkerDto> GetOrganogramForMap(Guid missionId, Guid organogramAreaId);
        Task<OperationResultContract> ShareMission(OrganogramShareMissionContract shareMissionContract);
        /// <summary>
        /// Gives the sorting index a new or edited item takes among its siblings.
        /// </summary>
        Task<int> GetSortingIndexAsync(AddEditOrganogramItemContract addEditOrganogramItemContract);
        /// <summary>
        /// Adds the Mission-type area for contract.MissionAsOrganogramAreaId to the organogram of
        /// contract.MissionId when it is not there yet.
        /// </summary>
        Task CreateMissionAreaAsOrganogramFromTemplate(CreateMissionAreaAsOrganogramFromTemplateContract contract);
    }
}
