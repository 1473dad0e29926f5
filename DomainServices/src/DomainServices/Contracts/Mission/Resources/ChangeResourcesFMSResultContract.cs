/*
 * Returns the resource's resulting mission status together with the FMS status as display data.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources
{
    public class ChangeResourcesFMSResultContract
    {
        public ResourceMissionStatusEnum ResourceMissionStatus { get; set; }
        public FMSResourceStatusResourceContract FMS { get; set; }
    }
}
