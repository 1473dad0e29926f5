/*
 * Contract for landmark object equipment: listing per object, single lookup, add returning the new
 * Guid, edit and delete reporting a bool, and supply edits returning a
 * LandmarkObjectEquipmentHistory entity.
 */
using Dto.ObjectManagement;
using DomainModel.Entitites;

namespace DomainServices.Interfaces.ObjectManagement;

public interface ILandmarkObjectEquipmentService
{
    Task<List<LandmarkObjectEquipmentListContract>> GetList(Guid landmarkObjectId);
    Task<LandmarkObjectEquipmentContract> GetById(Guid landmarkObjectEquipmentId);
    Task<Guid> Add(AddEditLandmarkObjectEquipmentContract contract);
    Task<bool> Edit(AddEditLandmarkObjectEquipmentContract contract);
    Task<LandmarkObjectEquipmentHistory> EditSupply(AddLandmarkObjectEquipmentHistoryContract contract);
    Task<bool> Delete(Guid landmarkObjectEquipmentId);
}
