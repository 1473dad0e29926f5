using Common.Attributes.Validation;

namespace DomainServices.Contracts.DocumentArchive.Files
{
    public class ChangeDepartmentFileContract : FileLocationContract
    {
        // null if department does not need to change.
        public Guid? MainDepartmentId { get; set; }
    }
}
