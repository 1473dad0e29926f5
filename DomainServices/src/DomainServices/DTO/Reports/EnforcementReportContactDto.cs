/*
 * One contact in an enforcement report: the chosen role, user and contact as text, with an integer
 * contact type and the resource service type.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Dto.Reports
{
    public class EnforcementReportContactDto
    {
        public string SelectedRole { get; set; }
        public string SelectedUser { get; set; }
        public string SelectedContact { get; set; }
        public int ContactType { get; set; }
        public ResourceServicesEnum ServiceType { get; set; }
    }
}
