using Common.Enums.EntityEnums;
using DomainModel.Entitites.General;
using DomainModel.Interfaces;
using DomainServices.Contracts.Security;
using Framework.DataAccess.DataContext.Repositories;
using System.Linq.Expressions;

namespace DomainServices.Interfaces.Administration.Common
{
    /// <summary>
    /// Service for working with administrative entities.
    /// </summary>
    public interface IAdministrativeEntityService
    {
        /// <summary>
        /// Applies filtering based on administrative department stations.
        /// </summary>
        Task<IQueryable<T>> ApplyAdministrativeDepartmentFilterAsync<T, TLink>(IQueryable<T> query)
        where T : AdministrativeEntityBase, IHasAdministrativeDepartmentStations<TLink>
        where TLink : EntityAdministrativeDepartmentStationBase;

        /// <summary>
        /// Checks if filtering by administrative department is needed.
        /// </summary>
        Task<bool> CheckIsFilteringNeeded();

        /// <summary>
        /// Gets default department station ids.
        /// </summary>
        Task<List<Guid>> GetDefaultDepartmentStationIds();

        /// <summary>
        /// Loads administrative department stations for the contract.
        /// </summary>
        Task LoadAdministrativeDepartmentStations(IHasAdministrativeDepartmentStationsContract contract);

        /// <summary>
        /// Gets allowed department ids.
        /// </summary>
        Task<List<Guid>> GetAllowedDepartmentIdsAsync();

        /// <summary>
        /// Clears administrative department stations.
        /// </summary>
        Task ClearAdministrativeDepartmentStations<TLink>(
        IHasAdministrativeDepartmentStations<TLink> entity,
        IRepository<TLink> repository)
        where TLink : EntityAdministrativeDepartmentStationBase;

        /// <summary>
        /// Sets creator.
        /// </summary>
        Task SetCreatorAsync<TContract>(TContract contract) where TContract : IHasAdministrativeDepartmentStationsContract;

        /// <summary>
        /// Gets edit permission for the entity.
        /// </summary>
        Task<EditPermissionEnum> GetEditPermissionAsync<TEntity, TLink>(TEntity entity, SynchronizationRoleEnum? syncRole, Guid? entityDepartmentStationId)
            where TEntity : AdministrativeEntityBase, IHasAdministrativeDepartmentStations<TLink>
            where TLink : EntityAdministrativeDepartmentStationBase;

        /// <summary>
        /// Checks if the entity is created by the current user.
        /// </summary>
        bool CheckIsEntityCreator<TEntity>(TEntity entity, SynchronizationRoleEnum? syncRole, UserSessionContract? userSession) where TEntity : AdministrativeEntityBase;

        /// <summary>
        /// Assigns the entity to current user department stations.
        /// </summary>
        Task AssignEntityToCurrentDepartmentStationsAsync<TContract>(TContract entity) where TContract : IHasAdministrativeDepartmentStationsContract;

        /// <summary>
        /// Checks whether the entity is shared with user department station.
        /// </summary>
        Task<bool> CheckEntityIsSharedWithCurrentDepartmentStationsAsync<TEntity>(IRepository<TEntity> repository, Guid id)
            where TEntity : AdministrativeEntityBase, IHasAdministrativeDepartmentStations<ResourceAdministrativeDepartmentStation>;

        /// <summary>
        /// Adds administrative department stations for the entity.
        /// </summary>
        Task AddAdministrativeDepartmentStations<TLink>(Guid entityId, IHasAdministrativeDepartmentStationsContract contract, IRepository<TLink> repository, Func<Guid, Guid, TLink> factory)
        where TLink : EntityAdministrativeDepartmentStationBase;

        /// <summary>
        /// Replaces administrative department stations for the entity.
        /// </summary>
        Task ReplaceAdministrativeDepartmentStations<TLink>(
        Guid entityId,
        IHasAdministrativeDepartmentStationsContract contract,
        IRepository<TLink> repository,
        Func<Guid, Guid, TLink> factory,
        Expression<Func<TLink, Guid>> entityIdSelector)
        where TLink : EntityAdministrativeDepartmentStationBase;

        /// <summary>
        /// Gets creator department.
        /// </summary>
        Task<string> GetCreatorDepartment(Guid? departmentId, SynchronizationRoleEnum? syncRole);
    }
}
