/*
 * Carries a role reference and its main flag, built from a UserRole or from raw values; the
 * departmentId argument is not stored.
 */
using DomainModel.Entitites;  
  
namespace DomainServices.Contracts.Administration.Users.Form  
{  
  public class UserRoleContract  
  {  
    public bool IsMain { get; set; }  
  
    public Guid? RoleId { get; set; }  
  
    public UserRoleContract(UserRole userRole)  
    {  
      IsMain = userRole.IsMain;  
      RoleId = userRole.RoleId;  
    }  
  
    public UserRoleContract(Guid roleId, Guid? departmentId, bool isMain)  
    {  
      RoleId = roleId;  
      IsMain = isMain;  
    }  
  }  
}
