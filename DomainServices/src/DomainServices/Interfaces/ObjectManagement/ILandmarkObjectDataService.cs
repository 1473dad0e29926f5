/*
 * Contract for landmark object base data. Besides the import, uniqueness, add and edit contracts
 * it inherits, it offers deletion with an optional date, empty and edit forms, type listing and
 * reassignment, name and object-id existence checks, name listing, bulk add and export by object
 * type.
 */
using Common.Enums;
using EntityEnums = Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Interfaces.ObjectManagement;

public interface ILandmarkObjectDataService :
    IImportableEntityService<LandmarkObjectInputContract>,
    IUniqueEntityService,
    IAddableEntityService<LandmarkObjectInputContract>,
    IEditableEntityService<LandmarkObjectInputContract>
{
    Task<OperationResultContract> Delete(Guid id, DateTime? deleteDate = null);
    Task<LandmarkObjectBaseDataFormContract> GetForm();
    Task<LandmarkObjectBaseDataFormContract> GetEditForm(Guid id);
    Task<List<LandmarkObjectTypeContract>> GetLandmarkObjectTypes();
    /// <summary>
    /// The nullable excludeId lets one record be left out of the check, such as the record being
    /// edited; the same applies to DoesObjectIdExists.
    /// </summary>
    Task<bool> DoesNameExist(string name, Guid? excludeId);
    Task<bool> DoesObjectIdExists(string objectId, Guid? excludeId);
    Task<List<string>> GetLandmarkObjectNames();
    Task<List<global::Contracts.ObjectManagement.GetLandmarkObjectTypesContract>> GetAllLandmarkObjectsWithType(List<Guid> typeIds);
    Task<bool> ReassignTypes(List<global::Contracts.ObjectManagement.ReassignLandmarkObjectTypesContract> contracts);
    /// <summary>
    /// The synchronization parameters are optional and default to null, so ordinary bulk adds can
    /// omit them.
    /// </summary>
    Task<List<Guid>> AddRange(List<LandmarkObjectInputContract> landmarkObjectAddEditContracts, SynchronizedEntityCreationParams syncedEntityParams = null);
    /// <summary>
    /// The object type chooses which kind of landmark object is exported; exportEntityIds defaults
    /// to null when omitted.
    /// </summary>
    Task<IList<LandmarkObjectInputContract>> GetEntitesToExport(EntityEnums.SystemLandmarkObjectTypeEnum objectTypeEnum, List<Guid> exportEntityIds = null);
    /// <summary>
    /// updateOnlyNonNullFields is chosen per call, so one entry point serves both full overwrites
    /// and partial updates.
    /// </summary>
    Task<AddOperationResultContract> AddUpdate(LandmarkObjectInputContract contract, bool updateOnlyNonNullFields);
}
