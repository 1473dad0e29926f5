/*
 * Records who last updated a mission's enforcement information and when, with an optional
 * department.
 */
namespace DomainServices.Contracts.Mission.Enforcement
{
    public class UpdateInformationAuthorContract
    {
        public Guid MissionId { get; set; }
        public Guid? PoliceOrganogramDepartmentId { get; set; }

        public string UpdatedBy { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
