/*
 * Turns site administrator form input into User entities. FillUser updates an existing user, and
 * ToSiteAdminUserEntity builds a new one. Both copy the name and initials and store a password
 * hash and salt from SecurityHelper. Only FillUser makes the password change conditional.
 */
using Common.Attributes.Validation;
using static Common.Consts;
using Common.Enums.EntityEnums;
using Common.Security;
using DomainModel.Entitites;
using Licensing.Enums;

namespace DomainServices.Contracts.Administration.Sites;

public class SiteAdminInputFormContract
{
    public Guid? Id { get; set; }

    [TranslatedRequired]
    public string? Name { get; set; }

    [TranslatedRequired]
    public string? Initials { get; set; }

    [TranslatedRequired]
    public string? Password { get; set; }

    [TranslatedRequired]
    public bool IsPasswordChanged { get; set; }

    /// <summary>
    /// The given user is changed in place and also returned, so the caller's reference and the
    /// return value are the same object.
    /// </summary>
    public static User FillUser(SiteAdminInputFormContract contract, User user)
    {
        user.Name = contract.Name;
        user.Initials = contract.Initials;
        // If IsPasswordChanged is false, or the password is null or empty, the existing Password
        // and Salt are kept. This lets an edit leave the password untouched.
        if (contract.IsPasswordChanged && !string.IsNullOrEmpty(contract.Password))
        {
            var passwordData = SecurityHelper.CreateUserHashAndSalt(contract.Password);
            user.Password = passwordData.PasswordHash;
            user.Salt = passwordData.PasswordSalt;
        }

        return user;
    }

    /// <summary>
    /// Builds a new site administrator account bound to the admin site, with Administration
    /// licensing at Basic geomaps and scenario levels and no Active Directory link.
    /// </summary>
    public User ToSiteAdminUserEntity()
    {
        var user = new User
        {
            AccountDeactivated = false,
            ActiveDirectoryGuid = null,
            ActiveDirectoryLogin = null,
            ActiveDirectorySid = null,
            Answer = null,
            BarcodeId = null,
            CannotChangePassword = false,
            ChangePasswordByQuestion = false,
            Culture = null,
            Image = null,
            Initials = Initials,
            LicenseOrganization = OrganizationEnum.Administration,
            LicenseGeomapsLevel = GeomapsLevelEnum.Basic,
            LicenseScenarioLevel = ScenarioLevelEnum.Basic,
            LoginBypassActiveDirectory = false,
            MustChangePassword = false,
            Name = Name,
            NewElsView = false,
            Phone = null,
            Question = null,
            Rank = null,
            TransponderId = null,
            TypeOfUser = TypeOfUserEnum.SiteAdministrator,
            BusinessId = null,
            SiteId = SitesIds.AdminSiteId
        };
        // Unlike FillUser, this path checks neither IsPasswordChanged nor emptiness: Password is
        // always passed to the hashing helper as given.
        var passwordData = SecurityHelper.CreateUserHashAndSalt(Password);
        user.Password = passwordData.PasswordHash;
        user.Salt = passwordData.PasswordSalt;

        return user;
    }
}
