/*
 * Defines the user account entity: contact data, credential fields, account state flags, Active
 * Directory identifiers, license levels and user type. It also holds link collections to roles,
 * stations and resource types. Name is the import key, and Initials carries an index declared
 * unique. Copy builds a new User from this one's values and sets none of the link collections.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;
using Licensing.Enums;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

[Table("User")]
[AdministrativeEntitySync]
public class User : SitedEntity, IImportEntity, IEntity, ISkipInitialSynchronizationEntity
{
    [StringLength(450)]
    public string Phone { get; set; }

    [ImportKey("Name")]
    [MaxLength(450)]
    [Required]
    public string Name { get; set; }

    /// <summary>
    /// Declared unique, unlike the TransponderId, BarcodeId and Email indexes below, which are
    /// declared non-unique and so allow several users with the same value.
    /// </summary>
    [Index("Initials", IsUnique = true)]
    [StringLength(450)]
    public string Initials { get; set; }

    [StringLength(450)]
    [Index("TransponderId", IsUnique = false)]
    public string TransponderId { get; set; }

    [StringLength(450)]
    [Index("BarcodeId", IsUnique = false)]
    public string BarcodeId { get; set; }

    [StringLength(450)]
    [Index("Email", IsUnique = false)]
    public string Email { get; set; }

    public string ClientName { get; set; }

    /// <summary>
    /// Password and Salt are kept as separate strings, and Copy moves both, so the pair in a copy
    /// stays matched.
    /// </summary>
    public string Password { get; set; }

    public string Salt { get; set; }

    public bool AccountDeactivated { get; set; }

    public bool IsAccountDeactivatedAutomatically { get; set; }

    public bool CannotChangePassword { get; set; }

    public bool LoginBypassActiveDirectory { get; set; }

    public bool ChangePasswordByQuestion { get; set; }

    public string Question { get; set; }

    public string Answer { get; set; }

    public string Culture { get; set; }

    /// <summary>
    /// The link collections are skipped by Newtonsoft.Json and have no initializer, so they stay
    /// null until they are set or loaded.
    /// </summary>
    [JsonIgnore]
    public List<UserRole> UserRoles { get; set; }

    public byte[] Image { get; set; }

    public string Rank { get; set; }

    public string BusinessId { get; set; }

    public bool MustChangePassword { get; set; }

    public string ActiveDirectoryLogin { get; set; }

    public string ActiveDirectorySid { get; set; }

    public Guid? ActiveDirectoryGuid { get; set; }

    public OrganizationEnum? LicenseOrganization { get; set; }
    public ScenarioLevelEnum? LicenseScenarioLevel { get; set; }
    public GeomapsLevelEnum? LicenseGeomapsLevel { get; set; }
    public TypeOfUserEnum TypeOfUser { get; set; }

    /// <summary>
    /// Set this property to define sub user type of administrator user
    /// </summary>
    public AdministratorUserSubtypeEnum? AdministratorUserSubtype { get; set; }

    public bool NewElsView { get; set; }

    [JsonIgnore]
    public IList<UserDepartmentStation> UserDepartmentStations { get; set; }

    [JsonIgnore]
    public IList<ResourceTypeDepartmentStation> ResourceTypeDepartmentStations { get; set; }

    [JsonIgnore]
    public List<UserResourceRole> UserResourceRoles { get; set; }

    [JsonIgnore]
    public List<UserResourceType> UserResourceTypes { get; set; }
    /// <summary>
    /// Implements the ISkipInitialSynchronizationEntity flag. Copy does not set it, so a copy
    /// starts with false.
    /// </summary>
    public bool SkipInitialSynchronization { get; set; }

    public DateTime? ExpirationDate { get; set; }

    public int InvalidLoginAttempts { get; set; }

    /// <summary>
    /// Returns a new User filled from this instance through an object initializer. Properties it
    /// does not name, including every link collection, keep the values of a freshly constructed
    /// User.
    /// </summary>
    public User Copy()
    {
        // Name and Initials come over unchanged, so the copy matches the original on the Name
        // import key. ExpirationDate and InvalidLoginAttempts also carry over, so the copy starts
        // with the same counter value.
        return new User
        {
            Phone = this.Phone,
            Name = this.Name,
            Initials = this.Initials,
            TransponderId = this.TransponderId,
            BarcodeId = this.BarcodeId,
            Password = this.Password,
            ClientName = this.ClientName,
            Salt = this.Salt,
            AccountDeactivated = this.AccountDeactivated,
            CannotChangePassword = this.CannotChangePassword,
            LoginBypassActiveDirectory = LoginBypassActiveDirectory,
            ChangePasswordByQuestion = this.ChangePasswordByQuestion,
            Question = this.Question,
            Rank = this.Rank,
            BusinessId = this.BusinessId,
            MustChangePassword = this.MustChangePassword,
            ActiveDirectoryLogin = this.ActiveDirectoryLogin,
            ActiveDirectorySid = this.ActiveDirectorySid,
            ActiveDirectoryGuid = ActiveDirectoryGuid,
            LicenseOrganization = this.LicenseOrganization,
            LicenseScenarioLevel = this.LicenseScenarioLevel,
            LicenseGeomapsLevel = this.LicenseGeomapsLevel,
            TypeOfUser = this.TypeOfUser,
            NewElsView = this.NewElsView,
            ExpirationDate = this.ExpirationDate,
            InvalidLoginAttempts = this.InvalidLoginAttempts
        };
          
    }
}
