/*
 * Declares the service for landmark object document types: synchronized add and edit through one
 * form input contract, single and list grid reads, and an edit form that reuses the input
 * contract.
 */
using DomainServices.Contracts.Administration.ObjectManagement.DocumentType;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.ObjectManagement;

public interface ILandmarkObjectDocumentTypeService : ISynchronizedAdministrativeEntityService<LandmarkObjectDocumentTypeFormInputContract, LandmarkObjectDocumentTypeFormInputContract, ListIdsContract>,
    IAddableEntityService<LandmarkObjectDocumentTypeFormInputContract>,
    IEditableEntityService<LandmarkObjectDocumentTypeFormInputContract>
{
    Task<LandmarkObjectDocumentTypeGridContract> GetSingle(Guid id);
    Task<List<LandmarkObjectDocumentTypeGridContract>> GetAll();
    Task<LandmarkObjectDocumentTypeFormInputContract> GetEditForm(Guid id);
    /// <summary>
    /// Existence is checked through a dedicated input contract rather than plain arguments.
    /// </summary>
    Task<bool> DoesLandmarkObjectDocumentTypeExist(LandmarkObjectDocumentTypeExistsInputContract contract);
}
