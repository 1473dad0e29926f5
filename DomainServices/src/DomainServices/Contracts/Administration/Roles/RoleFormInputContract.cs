/*
 * Carries a role's edit form between the UI and the Role entity. FillFromEntity splits the
 * entity's single function value into role-kind flags plus a list of selected functions. It also
 * wraps the integer right columns in a RoleRights and decrypts the stored mail password. GetEntity
 * reverses this: it packs the functions back through RoleFunctionsInputContract.AllFunctions,
 * casts each right to int and encrypts a changed password. Validate requires a function list that
 * holds no role-kind values, because those travel only in the separate flags.
 */
using System.ComponentModel.DataAnnotations;
using Common;
using Common.Encryption;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Roles;
using Common.Security;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Dto.Security.ActiveDirectory;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.Roles;

public class RoleFormInputContract : IValidatableObject, IFormInputContract, IConvertableToEntity<Role>, IFillableFromEntity<Role>
{
    public Guid? Id { get; set; }
    [Required] public string Name { get; set; }
    public string? ShortDescription { get; set; }
    public string? Description { get; set; }
    public string? OutboxEmail { get; set; }
    public bool Deactivated { get; set; }
    public string DorbevexId { get; set; }
    public string? InboxEmail { get; set; }
    public string? EmailServer { get; set; }
    public string? EmailServerPort { get; set; }
    public string? EmailUser { get; set; }
    public string? EmailPassword { get; set; }
    public EmailSecureSocketOptionEnum EmailSecureSocketOption { get; set; }
    public EmailInServerTypeEnum? EmailServerType { get; set; }
    public RoleFunctionsInputContract Functions { get; set; }
    public RoleRightsContract RoleRights { get; set; }
    public List<Guid> RoleDepartmentIds { get; set; }
    public List<ActiveDirectoryGroupInfoDto> ActiveDirectoryGroups { get; set; }
    public List<Guid> ResourceTypeIds { get; set; }
    public ResourceServicesEnum? DefaultResourceService { get; set; }
    public BasicColorEnum? Color { get; set; }
    public DateTime? DeleteDate { get; set; }

    public RoleFormInputContract()
    {
    }

    /// <summary>
    /// Prefills every property from role by delegating to FillFromEntity, so the form can be
    /// created straight from a loaded entity.
    /// </summary>
    public RoleFormInputContract(Role? role)
    {
        FillFromEntity(role);
    }

    /// <summary>
    /// Writes the form onto entity, or onto a new Role when none is given. Only a newly created
    /// Role takes Id from the form, so an existing entity always keeps its own id.
    /// </summary>
    public Role GetEntity(Role? entity = null)
    {
        if (entity == null)
        {
            entity = new Role();
            if (Id.HasValue)
                entity.Id = Id.Value;
        }

        // Converts the rights contract into a RoleRights once. Each right is then stored below as
        // its int value, which FillFromEntity later feeds back into the RoleRights constructor.
        var roleRights = RoleRights.GetRoleRights();

        entity.Name = Name;
        entity.ShortDescription = ShortDescription;
        entity.Deactivated = Deactivated;
        entity.Description = Description;
        entity.SessionExpirationThresholdInSeconds = SessionExpirationThresholdInSeconds;

        entity.OutboxEmail = OutboxEmail;
        // DorbevexId is stored only while the Dorbevex role flag is set; clearing the flag clears
        // the stored id on save.
        entity.DorbevexId = Functions.DorbevexRole ? DorbevexId : null;
        entity.InboxEmail = InboxEmail;
        entity.EmailServer = EmailServer;
        entity.EmailServerPort = EmailServerPort;
        entity.EmailUser = EmailUser;
        entity.EmailSecureSocketOption = EmailSecureSocketOption;
        entity.EmailServerType = EmailServerType;

        #region RoleFunctions

        // Merges the selected functions with the five role-kind flags into one RoleFunctionEnum
        // value, the inverse of the split done in FillFromEntity.
        var functions = Functions.AllFunctions();
        entity.Functions = functions;

        #endregion

        #region Rechte

        // Rights are persisted as plain ints, so the enum values behind RoleRights must keep their
        // numeric meaning for stored roles to read back correctly.
        entity.MissionRights = (int)roleRights.MissionRights;
        entity.CRMRights = (int)roleRights.CrmRights;
        entity.DocumentArchiveRights = (int)roleRights.DocumentArchiveRights;
        entity.MessageTasksRights = (int)roleRights.MessageTasksRights;
        entity.MissionElsRights = (int)roleRights.MissionElsRights;
        entity.MissionTemplateRights = (int)roleRights.MissionTemplateRights;
        entity.OrganogramRights = (int)roleRights.OrganogramRights;
        entity.OrganogramTemplateRights = (int)roleRights.OrganogramTemplateRights;
        entity.OverviewFilterRights = (int)roleRights.OverviewFilterRights;
        entity.SevereWeatherRights = (int)roleRights.SevereWeatherRights;
        entity.SiteRights = (int)roleRights.SiteRights;
        entity.SimulatorRights = (int)roleRights.SimulatorRights;
        entity.SymbolToolboxRights = (int)roleRights.SymbolToolboxRights;
        entity.TacticalMapRights = (int)roleRights.TacticalMapRights;
        entity.ResourceManagementAllRights = (int)roleRights.ResourceManagement_ALL_Rights;
        entity.ResourceManagementArmyRights = (int)roleRights.ResourceManagement_ARMY_Rights;
        entity.ResourceManagementEmsRights = (int)roleRights.ResourceManagement_EMS_Rights;
        entity.ResourceManagementFireRights = (int)roleRights.ResourceManagement_FIRE_Rights;
        entity.ResourceManagementOtherRights = (int)roleRights.ResourceManagement_OTHER_Rights;
        entity.ResourceManagementPoliceRights = (int)roleRights.ResourceManagement_POLICE_Rights;
        entity.ResourceManagementUsarRights = (int)roleRights.ResourceManagement_USAR_Rights;
        entity.VictimsRights = (int)roleRights.VictimsRights;
        entity.StationCockpitRights = (int)roleRights.StationCockpitRights;
        entity.CockpitRights = (int)roleRights.CockpitRights;
        entity.MessageTasksAllowedRecipientsRights = (int)roleRights.MessageTasksAllowedRecipientsRights;
        entity.LandmarkObjectOverviewRights = (int)roleRights.LandmarkObjectOverviewRights;
        entity.LandmarkObjectBasicDataRights = (int)roleRights.LandmarkObjectBasicDataRights;
        entity.LandmarkObjectContactsRights = (int)roleRights.LandmarkObjectContactsRights;
        entity.LandmarkObjectFireDepartmentRights = (int)roleRights.LandmarkObjectFireDepartmentRights;
        entity.LandmarkObjectPreventiveFpRights = (int)roleRights.LandmarkObjectPreventiveFpRights;
        entity.LandmarkObjectHazardsRights = (int)roleRights.LandmarkObjectHazardsRights;
        entity.LandmarkObjectRescueRights = (int)roleRights.LandmarkObjectRescueRights;
        entity.LandmarkObjectDocumentsRights = (int)roleRights.LandmarkObjectDocumentsRights;
        entity.DefaultResourceService = DefaultResourceService;
        entity.Color = Color;
        entity.LogisticsRights = (int)roleRights.LogisticsRights;
        entity.ChecklistsRights = (int)roleRights.ChecklistsRights;

        // An empty password leaves the stored ciphertext and salt untouched, so a blank field
        // keeps the current password. Otherwise the value is encrypted, and ciphertext and salt
        // are replaced together because decryption needs both.
        if (!string.IsNullOrEmpty(EmailPassword) && entity.EmailPassword != EmailPassword)
        {
            EncryptResult encrytPassword = RijndaelManagedEncryption.EncryptRijndael(EmailPassword);
            entity.EmailPassword = encrytPassword.EncryptedValue;
            entity.EmailPasswordSalt = encrytPassword.Salt;
        }

        #endregion

        entity.DeleteDate = DeleteDate;
        return entity;
    }

    public int? SessionExpirationThresholdInSeconds { get; set; }

    /// <summary>
    /// Overwrites the form's properties from entity, including the function flags, rights, password
    /// and related id lists.
    /// </summary>
    public void FillFromEntity(Role entity)
    {
        RoleFunctions roleFunctions = new RoleFunctions(entity.Functions);

        // Arguments are positional, so they must follow the RoleRights constructor's parameter
        // order. That order differs from the order in which GetEntity writes the same columns.
        RoleRights roleRights = new RoleRights(
            entity.MissionRights,
            entity.MessageTasksAllowedRecipientsRights,
            entity.MissionTemplateRights,
            entity.MessageTasksRights,
            entity.OrganogramRights,
            entity.OrganogramTemplateRights,
            entity.ResourceManagementFireRights,
            entity.ResourceManagementUsarRights,
            entity.ResourceManagementEmsRights,
            entity.ResourceManagementPoliceRights,
            entity.ResourceManagementArmyRights,
            entity.ResourceManagementOtherRights,
            entity.VictimsRights,
            entity.StationCockpitRights,
            entity.CockpitRights,
            entity.TacticalMapRights,
            entity.ResourceManagementAllRights,
            entity.SymbolToolboxRights,
            entity.MissionElsRights,
            entity.CRMRights,
            entity.SimulatorRights,
            entity.DocumentArchiveRights,
            entity.SevereWeatherRights,
            entity.SiteRights,
            entity.LandmarkObjectOverviewRights,
            entity.LandmarkObjectBasicDataRights,
            entity.LandmarkObjectContactsRights,
            entity.LandmarkObjectFireDepartmentRights,
            entity.LandmarkObjectPreventiveFpRights,
            entity.LandmarkObjectRescueRights,
            entity.LandmarkObjectHazardsRights,
            entity.LandmarkObjectDocumentsRights,
            entity.OverviewFilterRights,
            entity.LogisticsRights,
            entity.ChecklistsRights
        );

        Id = entity.Id;
        Name = entity.Name;
        ShortDescription = entity.ShortDescription;
        Deactivated = entity.Deactivated;
        Description = entity.Description;
        SessionExpirationThresholdInSeconds = entity.SessionExpirationThresholdInSeconds;

        OutboxEmail = entity.OutboxEmail;
        DorbevexId = entity.DorbevexId;
        InboxEmail = entity.InboxEmail;
        EmailServer = entity.EmailServer;
        EmailServerPort = entity.EmailServerPort;
        EmailUser = entity.EmailUser;
        EmailSecureSocketOption = entity.EmailSecureSocketOption;
        EmailServerType = entity.EmailServerType;


        #region RoleFunctions

        // SelectedFunctions lists every enum value that HasRole reports, except the role kind
        // values, which are carried by their own flags.
        Functions = new RoleFunctionsInputContract
        {
            ExternalRole = roleFunctions.ExternalRole,
            ExternalUserViaEmailRole = roleFunctions.ExternalUserViaEmailRole,
            InternalRole = roleFunctions.InternalRole,
            IsResourceRole = roleFunctions.ResourceRole,
            DorbevexRole = roleFunctions.DorbevexRole,
            SelectedFunctions = Enum.GetValues(typeof(RoleFunctionEnum)).Cast<RoleFunctionEnum>()
                .Where(x => roleFunctions.HasRole(x) && !RoleFunctions.RoleKindFunctions.Contains(x))
                .Select(x => x).ToArray()
        };

        #endregion

        #region Rechte

        // Wraps the rebuilt rights for the form; GetEntity turns them back into a RoleRights
        // through GetRoleRights.
        RoleRights = new RoleRightsContract(roleRights);

        #endregion

        // If the entity was loaded without its department links, the null-conditional leaves
        // RoleDepartmentIds null rather than empty. ActiveDirectoryGroups and ResourceTypeIds
        // below behave the same way.
        RoleDepartmentIds = entity.RoleDepartmentStations?.Select(x => x.DepartmentStationId).ToList()!;

        if (!string.IsNullOrEmpty(entity.EmailPassword))
        {
            // Decryption uses the stored ciphertext together with its salt; from here on, the form
            // holds the plain password.
            EmailPassword = RijndaelManagedEncryption.DecryptRijndael(entity.EmailPassword, entity.EmailPasswordSalt);
        }

        // Each link must have its ActiveDirectoryGroup loaded, since only the group's Name and Sid
        // are copied into the DTO.
        ActiveDirectoryGroups = entity.RoleActiveDirectoryGroups?.Select(x => new ActiveDirectoryGroupInfoDto()
        {
            Name = x.ActiveDirectoryGroup.Name,
            Sid = x.ActiveDirectoryGroup.Sid
        }).ToList();

        ResourceTypeIds = entity.RoleResourceTypes?.Select(x => x.ResourceTypeId).ToList()!;
        DefaultResourceService = entity.DefaultResourceService;
        Color = entity.Color;

        DeleteDate = entity.DeleteDate;
    }

    /// <summary>
    /// Supplies the id and the name for a uniqueness check on the role name. A form without an id
    /// yet falls back to Guid.Empty.
    /// </summary>
    public UniqueValueContract GetUniqueValueContract()
    {
        return new UniqueValueContract(Id ?? Guid.Empty, new List<string> { Name });
    }

    /// <summary>
    /// Results are produced lazily through yield, so nothing is checked until the caller enumerates
    /// them.
    /// </summary>
    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        if (Functions == null || Functions.SelectedFunctions == null)
        {
            var translation = new ValidationErrorTranslation
            {
                TranslationKey = "RoleFormForm_SelectedRolesAreNull"
            };
            yield return new ValidationResult(translation.ToString());
            // Stops here so the role-kind check below never runs against a null function list.
            yield break;
        }

        // Role kinds belong only in the separate flags. A list holding any value from
        // RoleKindFunctions is rejected, whatever the flags say.
        if (Functions.SelectedFunctions.Any(r => RoleFunctions.RoleKindFunctions.Contains(r)))
        {
            var translation = new ValidationErrorTranslation
            {
                TranslationKey = "RoleFormForm_SelectedRoles_CannotBeRoleKindFunctions"
            };
            yield return new ValidationResult(translation.ToString());
        }
    }
}
