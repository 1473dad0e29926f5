/*
 * Returns hospital and shelter landmark contracts, filtered by two flags named for hospitals and
 * shelters.
 */
using DomainServices.Contracts.Victims.Hospitals;

namespace DomainServices.Interfaces.Victims;

public interface IHospitalService
{
    Task<List<LandmarkObjectHospitalOrShelterContract>> GetHospitalsAndShelters(bool showHospitals, bool showShelters);
}
