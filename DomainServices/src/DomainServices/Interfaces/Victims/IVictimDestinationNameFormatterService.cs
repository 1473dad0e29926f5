/*
 * Builds a victim destination name from a destination string and a hospital name.
 */
namespace DomainServices.Interfaces.Victims;

public interface IVictimDestinationNameFormatterService
{
    string GetDestinationName(string destination, string landmarkObjectHospitalName);
}
