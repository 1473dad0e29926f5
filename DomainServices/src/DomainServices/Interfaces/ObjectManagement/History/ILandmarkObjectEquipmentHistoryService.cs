/*
 * Contract for adding a landmark object equipment history entry, returning its Guid, and for
 * deleting the entries of one equipment item.
 */
using DomainModel.Entitites;

namespace DomainServices.Interfaces.ObjectManagement.History;

public interface ILandmarkObjectEquipmentHistoryService
{
    Task<Guid> AddObjectEquipmentHistory(LandmarkObjectEquipmentHistory objectEquipmentHistory);
    bool DeleteByObjectEquipmentId(Guid landmarkObjectEquipmentId);
}
