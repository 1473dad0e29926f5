/*
 * Form input model for a user account that maps both ways to the User entity. FillFromEntity
 * copies an entity into the contract, including its stored password hash and salt as
 * synchronization data. GetUser and FillUser write the contract back, and decide which collections
 * and password fields to overwrite based on the Active Directory bypass flag and on the password
 * data supplied. Helper methods turn selected role and department rows into join entities.
 */
using Common.Abstrations.Interfaces.Administration.Common;  
using Common.Enums.EntityEnums;  
using DomainModel.Entitites;  
using DomainServices.Interfaces.Administration.Common;  
using DomainServices.Contracts.Common;  
using DomainServices.Contracts.Synchronization;  
using DomainServices.Settings.Shared;  
using Licensing.Enums;  
using System.ComponentModel.DataAnnotations;  
using User = DomainModel.Entitites.User;  

namespace DomainServices.Contracts.Administration.Users.Form  
{  public class UserFormInputContract : IFillableFromEntity<User>, IArcgisAccountInput, IFormInputContract  
  {  
    public Guid? Id { get; set; }  
    public string Initials { get; set; }  
    public string Name { get; set; }  
    public string Email { get; set; }
    public string BusinessId { get; set; }
    public string Rank { get; set; }  
    public string BarcodeId { get; set; }  
    public int InvalidLoginAttempts { get; set; }  
    public string TransponderId { get; set; }  
    public string Phone { get; set; }  
    /// <summary>
    /// Requires 8 to 60 characters with at least one lowercase letter, one uppercase letter, one
    /// digit and one non-alphanumeric character; for example "Abcdef1!" matches and "abcdefg1" does
    /// not.
    /// </summary>
    [RegularExpression(@"^(?=.*[a-z])(?=.*[A-Z])(?=.*\d)(?=.*[^\da-zA-Z]).{8,60}$")]  
    public string Password { get; set; }  
    public bool IsPasswordChanged { get; set; }  
    public Guid? MainRoleId { get; set; }  
    public TypeOfUserEnum TypeOfUserEnum { get; set; }  
    public DateTime? ExpirationDate { get; set; }  
    public AdministratorUserSubtypeEnum? AdministratorUserSubtype { get; set; }  
    public List<RoleInputContract> Roles { get; set; }  
    public List<DepartmentInputContract> Departments { get; set; }  
    public List<DepartmentInputContract> ResourceTypeDepartments { get; set; }  
    public bool AccountDeactivated { get; set; }  
    public bool IsAccountDeactivatedAutomatically { get; set; }  
    public bool CannotChangePassword { get; set; }  
    public bool LoginBypassActiveDirectory { get; set; }  
    public bool IsActiveDirectorySource { get; set; }  
    public string ArcgisUserName { get; set; }  
    public string ArcgisPassword { get; set; }  
    public bool IsArcgisPasswordChanged { get; set; }  
    /// <summary>
    /// True when either the ArcGIS user name or password is non-empty; both are not required.
    /// </summary>
    public bool HasArcGisAccountSet => !string.IsNullOrEmpty(ArcgisUserName) || !string.IsNullOrEmpty(ArcgisPassword);  
    public OrganizationEnum? LicenseOrganization { get; set; }  
    public ScenarioLevelEnum? LicenseScenarioLevel { get; set; }  
    public GeomapsLevelEnum? LicenseGeomapsLevel { get; set; }  
    public string ActiveDirectoryLogin { get; set; }  
    public string ClientName { get; set; }  
    public bool MustChangePassword { get; set; }  
    public bool DisableValidateUserRoles { get; set; }  
    public PasswordSynchronizationContract PasswordDataForSynchronization { get; set; }  
    public List<Guid> SelectedResourceRoleIds { get; set; }  
    public List<Guid> SelectedResourceTypeIds { get; set; }  
    public UserFormInputContract() { }  
  
    public UserFormInputContract(User user)  
    {  
      FillFromEntity(user);  
    }  
  
    /// <summary>
    /// Sets the creation date to the given value, or to the current UTC time when it is null,
    /// before copying the contract fields.
    /// </summary>
    public User GetUser(DateTime? dateCreated)  
    {  
      User user = new User  
      {  
        DateCreated = dateCreated ?? DateTime.UtcNow  
      };  
      return FillUser(user, this);  
    }  
  
    /// <summary>
    /// Loads a contract from the entity. Roles without a RoleId are dropped, and every loaded role
    /// or department is marked selected. A null role collection yields an empty list, but null
    /// department or resource collections leave those properties null. The stored hash and salt are
    /// packed into PasswordDataForSynchronization.
    /// </summary>
    public void FillFromEntity(User entity)  
    {  
      Id = entity.Id;  
      InvalidLoginAttempts = entity.InvalidLoginAttempts;  
      Initials = entity.Initials;  
      Name = entity.Name;  
      Email = entity.Email;  
      BusinessId = entity.BusinessId;  
      Rank = entity.Rank;  
      BarcodeId = entity.BarcodeId;  
      TransponderId = entity.TransponderId;  
      Phone = entity.Phone;  
      TypeOfUserEnum = entity.TypeOfUser;  
      ExpirationDate = entity.ExpirationDate;  
      AdministratorUserSubtype = entity.AdministratorUserSubtype;  
      AccountDeactivated = entity.AccountDeactivated;  
      IsAccountDeactivatedAutomatically = entity.IsAccountDeactivatedAutomatically;  
      CannotChangePassword = entity.CannotChangePassword;  
      LoginBypassActiveDirectory = entity.LoginBypassActiveDirectory;  
      LicenseOrganization = entity.LicenseOrganization;  
      LicenseGeomapsLevel = entity.LicenseGeomapsLevel;  
      LicenseScenarioLevel = entity.LicenseScenarioLevel;  
      MustChangePassword = entity.MustChangePassword;  
      Password = entity.Password;  
      ClientName = entity.ClientName;  
      if (entity.UserRoles != null)  
      {  
        Roles = entity.UserRoles.Where(x => x.RoleId.HasValue).Select(x => new RoleInputContract  
        {  
          Id = x.RoleId.Value,  
          IsMain = x.IsMain,  
          IsSelected = true  
        }).ToList();  
      }  
      else  
      {  
        Roles = new List<RoleInputContract>();  
      }  
  
      Departments = entity.UserDepartmentStations?.Select(x => new DepartmentInputContract
      {  
        Id = x.DepartmentStationId,  
        IsMain = x.IsMain,  
        IsSelected = true  
      }).ToList();  
      ResourceTypeDepartments = entity.ResourceTypeDepartmentStations?.Select(x => new DepartmentInputContract  
      {  
        Id = x.DepartmentStationId,  
        IsMain = x.IsMain,  
        IsSelected = true  
      }).ToList();  
      ActiveDirectoryLogin = entity.ActiveDirectoryLogin;  
      // Because FillUser copies this data verbatim when it is present, a contract loaded from an
      // entity keeps the existing hash and never rehashes Password.
      PasswordDataForSynchronization = new PasswordSynchronizationContract  
      {  
        Password = entity.Password,  
        Salt = entity.Salt  
      };  
  
      this.SelectedResourceRoleIds = entity.UserResourceRoles?.Select(x => x.RoleId).ToList();  
      this.SelectedResourceTypeIds = entity.UserResourceTypes?.Select(x => x.ResourceTypeId).ToList();  
    }  
  
    /// <summary>
    /// Only Initials take part in the uniqueness key.
    /// </summary>
    public UniqueValueContract GetUniqueValueContract()  
    {  
      return new UniqueValueContract(Id ?? Guid.Empty, new List<string> { Initials });  
    }  
  
    /// <summary>
    /// Copies the contract onto an existing or new user. The order of steps matters: the
    /// deactivation check must read the user's old flag before it is overwritten.
    /// </summary>
    public static User FillUser(User user, UserFormInputContract contract)  
    {  
      user.InvalidLoginAttempts = contract.InvalidLoginAttempts;  
      user.Id = contract.Id ?? Guid.Empty;  
      user.Initials = contract.Initials;  
      user.Name = contract.Name;  
      user.Email = contract.Email;  
      user.BusinessId = contract.BusinessId;  
      user.Rank = contract.Rank;  
      user.BarcodeId = contract.BarcodeId;  
      user.TransponderId = contract.TransponderId;  
      user.Phone = contract.Phone;  
      user.ExpirationDate = contract.ExpirationDate;  
      user.TypeOfUser = contract.TypeOfUserEnum;  
      user.AdministratorUserSubtype = contract.AdministratorUserSubtype;  
      user.LicenseOrganization = contract.LicenseOrganization;  
      user.LicenseGeomapsLevel = contract.LicenseGeomapsLevel;  
      user.LicenseScenarioLevel = contract.LicenseScenarioLevel;  
      user.ClientName = contract.ClientName;  
      // Roles and departments are replaced only for users who do not bypass Active Directory, or
      // when the data comes from Active Directory. A null list leaves the existing collection
      // unchanged.
      if (!contract.LoginBypassActiveDirectory || contract.IsActiveDirectorySource)  
      {  
        if (contract.Roles != null)  
        {  
          user.UserRoles = GetUserRoleEntities(contract);  
        }  
  
        if (contract.Departments != null)  
        {  
          user.UserDepartmentStations = GetUserDepartmentStations(contract);  
        }  
  
        if (contract.ResourceTypeDepartments != null)  
        {  
          user.ResourceTypeDepartmentStations = GetResourceTypeDepartments(contract);  
        }  
      }  
  
      user.LoginBypassActiveDirectory = contract.LoginBypassActiveDirectory;  
      user.ActiveDirectoryLogin = contract.ActiveDirectoryLogin;  
      // The automatic-deactivation flag changes only when the deactivation state changes. For
      // example, a user going from active to deactivated takes the contract's flag, while a user
      // left unchanged keeps the stored one.
      if (contract.AccountDeactivated != user.AccountDeactivated)  
      {  
        user.IsAccountDeactivatedAutomatically = contract.IsAccountDeactivatedAutomatically;  
      }  
  
      user.AccountDeactivated = contract.AccountDeactivated;  
      // Password precedence: synchronization data is copied as is; otherwise a non-bypass user
      // that is new (Id null) or has IsPasswordChanged set gets Password hashed with a fresh salt;
      // in all other cases the stored hash and salt stay.
      if (contract.PasswordDataForSynchronization != null)  
      {  
        user.Password = contract.PasswordDataForSynchronization.Password;  
        user.Salt = contract.PasswordDataForSynchronization.Salt;  
      }  
      else if (!contract.LoginBypassActiveDirectory && (!contract.Id.HasValue || contract.IsPasswordChanged))  
      {  
        var passwordData = global::Common.Security.SecurityHelper.CreateUserHashAndSalt(contract.Password);  
        user.Password = passwordData.PasswordHash;  
        user.Salt = passwordData.PasswordSalt;  
      }  
  
      // Password policy flags are written only for users who do not bypass Active Directory; for
      // bypass users the stored values remain.
      if (!contract.LoginBypassActiveDirectory)  
      {  
        user.MustChangePassword = contract.MustChangePassword;  
        user.CannotChangePassword = contract.CannotChangePassword;  
      }  
  
      return user;  
    }  
  
    /// <summary>
    /// Skips null entries and keeps roles that are selected or main, so a main role is saved even
    /// when it is not marked selected.
    /// </summary>
    private static List<UserRole> GetUserRoleEntities(UserFormInputContract contract)  
    {  
      var userRoles = new List<UserRole>();  
      foreach (RoleInputContract userRole in contract.Roles.Where(userRole => userRole != null && (userRole.IsSelected || userRole.IsMain)))  
      {  
        userRoles.Add(new UserRole  
        {  
          IsMain = userRole.IsMain,  
          RoleId = userRole.Id,  
        });  
      }  
  
      return userRoles;  
    }  
  
    /// <summary>
    /// Drops rows with an empty Guid id and keeps those that are selected or main;
    /// ResourceTypeDepartments must be non-null.
    /// </summary>
    public static List<ResourceTypeDepartmentStation> GetResourceTypeDepartments(UserFormInputContract contract)  
    {  
      var userResourceTypeDepartments = new List<ResourceTypeDepartmentStation>();  
      foreach (DepartmentInputContract d in contract.ResourceTypeDepartments.Where(d => d.Id != Guid.Empty && (d.IsSelected || d.IsMain)))  
      {  
        userResourceTypeDepartments.Add(new ResourceTypeDepartmentStation()  
        {  
          IsMain = d.IsMain, 
          DepartmentStationId = d.Id,  
        });  
      }  
  
      return userResourceTypeDepartments;  
    }  
  
    /// <summary>
    /// Same filter as for resource type departments, applied to Departments, which must be
    /// non-null.
    /// </summary>
    public static List<UserDepartmentStation> GetUserDepartmentStations(UserFormInputContract contract)  
    {  
      var userDepartments = new List<UserDepartmentStation>();  
      foreach (DepartmentInputContract d in contract.Departments.Where(d => d.Id != Guid.Empty && (d.IsSelected || d.IsMain)))  
      {  
        userDepartments.Add(new UserDepartmentStation()  
        {  
          IsMain = d.IsMain,  
          DepartmentStationId = d.Id,  
        });  
      }  
  
      return userDepartments;  
    }  
  }  
}
