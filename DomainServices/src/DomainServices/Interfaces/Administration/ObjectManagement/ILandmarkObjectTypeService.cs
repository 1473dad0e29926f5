/*
 * Declares the service for landmark object types: synchronized add and edit, uniqueness, export
 * through a separate import contract, and a single grid read.
 */
using Contracts.Administration.ObjectManagement;
using DomainServices.Contracts.Administration.ObjectManagement;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.ObjectManagement
{
    public interface ILandmarkObjectTypeService : ISynchronizedAdministrativeEntityService<LandmarkObjectTypeFormInputContract, LandmarkObjectTypeFormInputContract, ListIdsContract>,
        IAddableEntityService<LandmarkObjectTypeFormInputContract>,
        IEditableEntityService<LandmarkObjectTypeFormInputContract>, IExportableEntityService<LandmarkObjectTypImportContract>, IUniqueEntityService
    {
        Task<LandmarkObjectTypeGridContract> GetSingle(Guid id);
        /// <summary>
        /// Existence is tested with a dedicated input contract and returns a bool.
        /// </summary>
        Task<bool> DoesLandmarkObjectTypeExist(LandmarkObjectTypeExistsInputContract contract);
    }
}
