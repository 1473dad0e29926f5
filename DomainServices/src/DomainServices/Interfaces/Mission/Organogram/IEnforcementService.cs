/*
 * Declares enforcement-area operations on top of the generic organogram contract. They cover batch
 * management of enforcement contacts, per-area enforcement tasks, author and reference updates,
 * and map lookups. Writes return operation-result contracts. The add and update calls take an
 * optional timestamp that defaults to null.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Enforcement;
using DomainServices.Dto.OrganogramAreas;

namespace DomainServices.Interfaces.Mission.Organogram
{
    /// <summary>
    /// Closes the generic organogram service over OrganogramArea, so every assignment, sector and
    /// editing member of IOrganogramService also applies here.
    /// </summary>
    public interface IEnforcementService: IOrganogramService<OrganogramArea>
    {
        /// <summary>
        /// Adds a batch of contacts. It returns a many-result contract, while update and remove
        /// return the single OperationResultContract.
        /// </summary>
        Task<AddManyOperationResultContract> AddEnforcementContacts(AddEnforcementContactsContract addEnforcementContactsContract, DateTime? dateAdded = null);

        Task<OperationResultContract> UpdateEnforcementContacts(UpdateEnforcementContactsContract updateEnforcementContactsContract, DateTime? dateModified = null);

        Task<OperationResultContract> RemoveEnforcementContacts(DeleteEnforcementContactsContract deleteEnforcementContactsContractd);

        /// <summary>
        /// missionId is required, but areaId is nullable.
        /// </summary>
        Task<List<GetEnforcementContactContract>> GetEnforcementContacts(Guid missionId, Guid? areaId);

        Task<FormEnforcementContactContract> GetFormEnforcementContact();

        /// <summary>
        /// Tasks are addressed by the owning organogram area id. Update and delete also take the
        /// task id.
        /// </summary>
        Task<AddOperationResultContract> AddEnforcementTask(Guid organogramAreaId, AddEnforcementTaskContract addEnforcementTaskContract, DateTime? dateAdded = null);
        Task<OperationResultContract> UpdateEnforcementTask(Guid organogramAreaId,  Guid id, AddEnforcementTaskContract addEnforcementTaskContract, DateTime? dateModified = null);
        Task<OperationResultContract> DeleteEnforcementTask(Guid organogramAreaId, Guid id);
        Task<List<GetEnforcementTaskContract>> GetEnforcementTasks(Guid organogramAreaId);

        Task<OperationResultContract> UpdateInformationAuthor(UpdateInformationAuthorContract updatePoliceTextContract);
        Task<OperationResultContract> UpdateInformationReference(UpdateInformationReferenceContract updatePoliceReferenceContract);
        
        /// <summary>
        /// phrase defaults to an empty string. The single-area variant below returns one marker
        /// DTO.
        /// </summary>
        Task<GetEnforcementItemsForMapContract> GetEnforcementsForMap(Guid missionId, string phrase = "");
        Task<OrganogramAreaMarkerDto> GetEnforcementForMap(Guid missionId, Guid organogramAreaId);
    }
}
