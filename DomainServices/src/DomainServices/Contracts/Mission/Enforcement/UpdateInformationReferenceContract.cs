/*
 * Sets the police reference text of a mission.
 */
namespace DomainServices.Contracts.Mission.Enforcement
{
    public class UpdateInformationReferenceContract
    {
        public Guid MissionId { get; set; }
        public string PoliceReference { get; set; }
    }
}
