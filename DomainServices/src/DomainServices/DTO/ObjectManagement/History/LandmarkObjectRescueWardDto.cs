/*
 * Describes one ward by its name, three boolean unit flags and an integer capacity for each of
 * four levels.
 */
namespace DomainServices.Dto.ObjectManagement.History;

public class LandmarkObjectRescueWardDto
{
    public string Name { get; set; }
    /// <summary>
    /// The three flags are independent booleans, so a ward can set several of them or none.
    /// </summary>
    public bool IsICU { get; set; }
    public bool IsCPU { get; set; }
    public bool IsER { get; set; }
    public int CapacityFirstLevel { get; set; }
    public int CapacitySecondLevel { get; set; }
    public int CapacityThirdLevel { get; set; }
    public int CapacityInvolvedLevel { get; set; }
}
