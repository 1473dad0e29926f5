/*
 * A mutable id and a nullable main department id, used for department filtering.
 */
namespace DomainServices.Interfaces.DocumentArchive;

public interface IFilterableByDepartment
{
    public Guid Id { get; set; }
    public Guid? MainDepartmentId { get; set; }
}
