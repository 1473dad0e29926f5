/*
 * Carries who created an administrative entity: the creating department's name and optional id,
 * plus the creation timestamp.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.Resources
{
    public class AdministrativeEntityCreateInformationContract
    {
        public string? CreatorDepartment { get; set; }
        public Guid? CreatorDepartmentId { get; set; }
        public DateTime DateCreated { get; set; }
        public AdministrativeEntityCreateInformationContract() { }
    }
}
