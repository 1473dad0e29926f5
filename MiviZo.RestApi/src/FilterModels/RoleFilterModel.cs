/*
 * Optional role-function and department-id criteria for role queries.
 */
using Common.Roles;

namespace MiviZo.RestApi.FilterModels
{
    public class RoleFilterModel()
    {
        public RoleFunctionEnum? RoleFunction { get; set; }

        public Guid? DepartmentId { get; set; }
    }
}
