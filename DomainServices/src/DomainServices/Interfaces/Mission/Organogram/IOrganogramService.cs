/*
 * Declares the generic organogram contract shared by concrete area services. It covers resource
 * assignment and leadership; structural changes such as subsectors, substaging, merging and
 * sorting; searching; forms and data; and add, edit and delete. TEntity is constrained to
 * OrganogramArea or a subclass. Most writes return an operation-result contract and accept an
 * optional timestamp that defaults to null.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Mission.Organogram;


namespace DomainServices.Interfaces.Mission.Organogram
{
    /// <summary>
    /// IEnforcementService and IOrganogramStandardService both implement this with TEntity set to
    /// OrganogramArea.
    /// </summary>
    public interface IOrganogramService<TEntity> where TEntity : OrganogramArea
    {
        Task<GetOrganogramAvailableResourcesContract> GetOrganogramAvailableResourcesForOrganogramArea(Guid id, GetResourceListSearchContract resourcesSearchContract);
        /// <summary>
        /// Assign, update and unassign all address the area by organogramAreaId and take an
        /// optional dateModified.
        /// </summary>
        Task<OperationResultContract> AssignResourceToOrganogramItem(Guid organogramAreaId, Guid resourceId, DateTime? dateModified = null);
        Task<OperationResultContract> UpdateResourceAssignmentToOrganogramItem(Guid organogramAreaId, UpdateResourceAssignToOrganogramContract updateAsignContract, DateTime? dateModified = null);
        Task<OperationResultContract> UnassignResourceFromOrganogramItem(Guid organogramAreaId, Guid resourceId, DateTime? dateModified = null);
        Task<List<GetResourceContract>> GetResourcesAssignedToOrganogramItem(Guid organogramAreaId);
        /// <summary>
        /// resourceId is nullable, and organogramAreaExternalId defaults to an empty string.
        /// </summary>
        Task<OperationResultContract> UpdateOrganogramAreaLeader(Guid organogramAreaId, Guid? resourceId, DateTime? dateModified = null, string organogramAreaExternalId = "");
        Task<AddSubsectorResultContract> AddSubsector(AddSubsectorContract contract, DateTime? dateModified = null);
        /// <summary>
        /// Unlike AddSubsector and AddSubstaging, this takes no timestamp parameter.
        /// </summary>
        Task<AddOperationResultContract> AddLeaderSector(AddLeaderSectorOrganogramAreaContract getOrganogramSearchContract);
        Task<AddSubsectorResultContract> AddSubstaging(AddSubstagingContract contract, DateTime? dateModified = null);
        Task<MergeSectorsResultContract> Merge(MergeContract mergeContract, DateTime? dateModified = null);
        /// <summary>
        /// The only member here with an Async suffix; it still takes the usual optional
        /// dateModified.
        /// </summary>
        Task<SortSectorsResultContract> SortAsync(SortContract sortContract, DateTime? dateModified = null);
        Task<SearchOrganogramResultContract> SearchOrganogramAreas(SearchOrganogramInputContract searchOrganogramInputContract);
        Task<GetOrganogramDataContract> GetData(Guid id);
        /// <summary>
        /// Both arguments are optional: id may be null and organogramAreaType defaults to null.
        /// </summary>
        Task<GetOrganogramFormContract> GetForm(Guid? id, OrganogramAreaTypeEnum? organogramAreaType = null);
        Task<AddOrganogramResultContract> Add(AddEditOrganogramItemContract addEditOrganogramItemContract, DateTime? dateCreated = null);
        /// <summary>
        /// isFontendLogic defaults to true and dateModified to null.
        /// </summary>
        Task<OperationResultContract> Edit(AddEditOrganogramItemContract addEditOrganogramItemContract, DateTime? dateModified = null, bool isFontendLogic = true);
        Task<OperationResultContract> EditData(Guid id, EditOrganogramDataContract editOrganogramDataContract, DateTime? dateModified = null);
        /// <summary>
        /// deleteChildMissionForMissionArea defaults to false, and there is no timestamp parameter.
        /// </summary>
        Task<OperationResultContract> Delete(Guid id, bool deleteChildMissionForMissionArea = false);
        Task SendStructureChangeMessage(SendStructureChangeMessageContract contract);
        /// <summary>
        /// Returns an OrganogramArea entity rather than a contract.
        /// </summary>
        Task<OrganogramArea> CheckDepartmentUsage(GetOrganogramDepartmentUsageContract contract);
        Task<List<GetOrganogramStandardItemDto>> GetAllForMission(Guid missionId);

    }
}
