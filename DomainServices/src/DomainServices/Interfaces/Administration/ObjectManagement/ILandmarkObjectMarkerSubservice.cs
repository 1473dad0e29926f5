/*
 * Declares reads of the current landmark object markers as DTOs and of all LandmarkObject
 * entities.
 */
using DomainModel.Entitites;
using DomainServices.Dto.Administration.LandmarkObjects;

namespace DomainServices.Interfaces.Administration.ObjectManagement
{
    public interface ILandmarkObjectMarkerSubservice
    {
        Task<List<LandmarkObjectMarkerDto>> GetCurrentMarkersAsync();
        Task<List<LandmarkObject>> GetAll();
    }
}
