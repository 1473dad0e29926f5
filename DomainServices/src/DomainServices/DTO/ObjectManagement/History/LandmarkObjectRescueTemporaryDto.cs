/*
 * Carries four integer temporary capacity changes, one each for the first, second, third and
 * involved levels.
 */
namespace DomainServices.Dto.ObjectManagement.History;

public class LandmarkObjectRescueTemporaryDto
{
    public int TemporaryCapacityChangeFirstLevel { get; set; }
    public int TemporaryCapacityChangeSecondLevel { get; set; }
    public int TemporaryCapacityChangeThirdLevel { get; set; }
    /// <summary>
    /// This name starts lower-case, unlike its siblings. Any code or serializer that binds by name
    /// sees it exactly as written.
    /// </summary>
    public int temporaryCapacityChangeInvolvedLevel { get; set; }
}
