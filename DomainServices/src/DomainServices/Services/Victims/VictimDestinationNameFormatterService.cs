/*
 * Picks a victim's destination display name: the landmark object hospital name when non-empty,
 * otherwise the given destination.
 */
using DomainServices.Interfaces.Victims;

namespace DomainServices.Services.Victims
{
    internal class VictimDestinationNameFormatterService : IVictimDestinationNameFormatterService
    {
        public string GetDestinationName(string destination, string landmarkObjectHospitalName)
        {
            return string.IsNullOrEmpty(landmarkObjectHospitalName) ? destination : landmarkObjectHospitalName;
        }
    }
}
