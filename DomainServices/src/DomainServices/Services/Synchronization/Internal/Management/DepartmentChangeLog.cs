/*
 * Carries two lists of department ids: one for removed departments and one for newly added ones.
 */
namespace DomainServices.Services.Synchronization.Internal.Management {
    public class DepartmentChangeLog {
        public DepartmentChangeLog() {

        }

        public List<Guid> RemovedDepartments { get; set; }
        public List<Guid> NewDepartments { get; set; }
    }
}
