/*
 * Holds earlier values of a landmark object: sitting, lying and wheelchair counts, system type and
 * care level. Every member is nullable, so any of them can be left unset.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.ObjectManagement;

public class LandmarkObjectNotificationValidationContract
{
    public int? PreviousSitting { get; set; }
    public int? PreviousLying { get; set; }
    public int? PreviousWheelchair { get; set; }
    public SystemLandmarkObjectTypeEnum? PrevoiusSystemType { get; set; }
    public LandmarkObjectRescueCareLevelEnum? PrevoiusCareLevel { get; set; }
}
