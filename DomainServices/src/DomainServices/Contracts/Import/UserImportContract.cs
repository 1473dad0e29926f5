/*
 * User import form that clears the role, department and selected resource id lists set by the base
 * constructor. It keeps the password salt from the entity and stores roles and departments by
 * name.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Users.Form;

namespace DomainServices.Contracts.Import
{
    /// <summary>
    /// Used to validate the Excel data.
    /// </summary>
    public class UserImportContract : UserFormInputContract
    {
        public UserImportContract()
        { }

        public UserImportContract(User user)
            : base(user)
        {
            Roles = null;
            Departments = null;
            SelectedResourceRoleIds = null;
            SelectedResourceTypeIds = null;
            PasswordSalt = user.Salt;

            UserDepartmentNames = user.UserDepartmentStations.Select(s => s.DepartmentStation?.Name).ToList();
            ResourceTypeDepartmentNames = user.ResourceTypeDepartmentStations.Select(s => s.DepartmentStation?.Name).ToList();

            UserRoleNames = user.UserRoles.Select(s => s.Role?.Name).ToList();
            // The favourite role and department are the first entries with IsMain set, and they
            // are null when none is set. Example: roles A and B with only B main give
            // FavoriteRoleName B.
            FavoriteRoleName = user.UserRoles.Where(o => o.IsMain).Select(o => o.Role?.Name).FirstOrDefault();
            FavoriteDepartmentName = user.UserDepartmentStations.Where(o => o.IsMain).Select(o => o.DepartmentStation?.Name).FirstOrDefault();
        }

        public List<string> UserDepartmentNames { get; set; }

        public List<string> ResourceTypeDepartmentNames { get; set; }

        public List<string> UserRoleNames { get; set; }

        public string? PasswordSalt { get; set; }

        public string? FavoriteRoleName { get; set; }

        public string? FavoriteDepartmentName { get; set; }
    }
}
