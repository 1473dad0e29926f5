/*
 * Carries a nullable resource id and the mission status to apply to it.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Resources.Grid;
public class ChangeResourceStatusInputContract
{
    public Guid? Id { get; set; }

    public ResourceMissionStatusEnum ResourceMissionStatus { get; set; }
}
