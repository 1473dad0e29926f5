/*
 * Mission-level enforcement header: date, creator name, reference number, last edit date,
 * department id and name, keyword and its description, plus departments to choose from.
 */
using DomainServices.Contracts.Administration.Users.Form;

namespace DomainServices.Contracts.Mission.Enforcement
{
    public class GetMissonEnforcementInformationFormContract
    {
        public DateTime? PoliceOrganogramDate { get; set; }
        public string? PoliceOrganogramCreatedUserName { get; set; }      
        public string? PoliceOrganogramReferenceNumber { get; set; }
        public DateTime? PoliceOrganogramLastEditDate { get; set; }
        public Guid? PoliceOrganogramDepartmentId { get; set; }
        public string? PoliceOrganogramDepartmentName { get; set; }
        public string? Keyword { get; set; }
        public string? KeywordDescription { get; set; }
        public List<DepartmentContract> Departments { get; set; }

        /// <summary>
        /// Departments starts as an empty list, so callers can add to it without a null check.
        /// </summary>
        public GetMissonEnforcementInformationFormContract()
        {
            Departments = new List<DepartmentContract>();
        }
    }
}
