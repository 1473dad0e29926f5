/*
 * Holds four integer capacities, for the first, second, third and involved levels, all settable
 * and 0 by default.
 */
namespace DomainServices.Contracts.Victims.Hospitals;
public class LandmarkObjectNacaCapacitiesContract
{
    public int CapacityFirstLevel { get; set; }
    public int CapacitySecondLevel { get; set; }
    public int CapacityThirdLevel { get; set; }
    public int CapacityInvolvedLevel { get; set; }
}
