namespace DomainServices.Services.ObjectManagement
{
    using global::Contracts.ObjectManagement.Share;
    using DomainModel.Entitites;
    using DomainServices.Contracts.Common;
    using DomainServices.Contracts.Synchronization.DepartmentStations;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    /// <summary>
    /// Shares control which department stations may see or edit a landmark object; a null access
    /// level from either overload means no share exists.
    /// </summary>
    public interface ILandmarkObjectShareService
    {
        /// <summary>
        /// Gets the access level for a specific landmark object and department station.
        /// </summary>
        /// <param name="landmarkObjectId">Landmark object ID to get access level for.</param>
        /// <param name="departmentStationId">Department station ID to get access level for.</param>
        /// <returns>Access level or null if no share exists.</returns>
        Task<EShareAccessType?> GetAccessLevel(Guid landmarkObjectId, Guid departmentStationId);

        /// <summary>
        /// Gets the access level for a specific landmark object without specifying department station.
        /// </summary>
        /// <param name="landmarkObjectId">Landmark object ID to get access level for.</param>
        /// <returns>Access level or null if no share exists.</returns>
        Task<EShareAccessType?> GetAccessLevel(Guid landmarkObjectId);

        /// <summary>
        /// Mutates the passed entity in place rather than returning a copy.
        /// </summary>
        void FillDepartmentStationId(LandmarkObject landmarkObject);

        /// <summary>
        /// Filters queryable to show only objects user has access to.
        /// </summary>
        /// <param name="query">Source query to filter.</param>
        /// <returns>Filtered query with only accessible objects.</returns>
        IQueryable<LandmarkObject> FilterByShare(IQueryable<LandmarkObject> query);

        /// <summary>
        /// Gets client codes that have access to the object and shares this object (or has object itself).
        /// </summary>
        /// <param name="landmarkObjectId">ID of the shared landmark object.</param>
        Task<List<string>> GetClientWithAccess(Guid landmarkObjectId);

        /// <summary>
        /// Gets client codes that don't have access to the object and shares this object.
        /// </summary>
        /// <param name="landmarkObjectId">ID of the shared landmark object.</param>
        Task<List<string>> GetClientWithNoAccess(Guid landmarkObjectId);

        /// <summary>
        /// Fetch object with mission tied to department station as a create form for landmark object share form.
        /// </summary>
        /// <param name="missionId">ID of the mission.</param>
        Task<LandmarkObjectShareFormContract> GetShareForm(Guid missionId);
        
        /// <summary>
        /// Fetch object with mission tied to department station as a create form for landmark object share form.
        /// </summary>
        Task<LandmarkObjectShareFormContract> GetShareForm();

        /// <summary>
        /// Updates share access data.
        /// </summary>
        /// <param name="shareContract">Input contract.</param>
        Task<OperationResultContract> Update(LandmarkObjectShareFormInputContract shareContract, bool fromEvent = false);

        /// <summary>
        /// Changes main department of landmark object.
        /// </summary>
        /// <param name="changeContract">Contract.</param>
        Task<OperationResultContract> ChangeMainDepartment(LandmarkObjectChangeDepartmentContract changeContract);

        /// <summary>
        /// Refresh mission stored in dot net world
        /// </summary>
        Task RefreshLandmarkObjectSettings(SynchronizationSetClientMissionAccessContract contract);
    }
}
