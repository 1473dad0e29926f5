/*
 * Declares personnel handling for mission resources: synchronous mapping of personnel entities to
 * contracts, listing available personnel, and updating a resource's personnel with an optional
 * modification timestamp.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;

namespace DomainServices.Interfaces.Mission;

public interface IResourcePersonnelSubservice
{
    List<MissionResourcePersonnelContract> MapToContract(IEnumerable<MissionResourcePersonnel> personnel);

    Task<List<PersonnelDataContract>> GetAvailablePersonnel();

    Task UpdatePersonnel(DomainModel.Entitites.MissionResource missionResource, List<MissionResourcePersonnelContract> personnel,
        DateTime? dateModified = null);
}
