/*
 * Declares SSR data handling for a mission resource: loading form data, adding and upserting data,
 * and starting, stopping or force-stopping a run. It also covers saving a search response and
 * hiding found-person markers, either singly by result id and index or all at once.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Resources;
using DomainServices.Contracts.Resources.Form;

namespace DomainServices.Interfaces.Mission
{
    public interface IResourceSSRDataService
    {
        Task<MissionResourceSSRDataFormContract> GetData(Guid missionResourceId);

        Task<AddOperationResultContract> Add(MissionResourceSSRDataAddEditContract contract);

        Task<OperationResultContract> UpsertSSRData(MissionResourceSSRDataAddEditContract contract);

        Task<ResourceSSRStartResponseContract> StartSSR(Guid missionResourceId);

        Task<OperationResultContract> StopSSR(Guid missionResourceId);

        Task<OperationResultContract> SaveSSRResult(ResourceSSRSearchResponseContract contract);

        Task<OperationResultContract> ForceStopSSR(Guid missionResourceId);
    
        /// <summary>
        /// Identifies the marker by search result id plus a person index within that result.
        /// </summary>
        Task<OperationResultContract> HideSSRPersonFoundMarker(Guid ssrSearchResultId, int personIndex);
    
        Task<OperationResultContract> HideMultipleSSRPersonFoundMarkers(Guid missionResourceId);
    }
}
