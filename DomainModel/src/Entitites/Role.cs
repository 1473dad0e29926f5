/*
 * Defines the role entity, a named, site-scoped set of permissions with one integer per module. It
 * also holds mailbox settings, a display color and link collections to stations, Active Directory
 * groups and resource types. Name and DeleteDate together make up the IX_Role import key, and
 * DeleteDate carries the DeletedFlag marker. Copy builds a new Role from this one's values without
 * touching the database.
 */
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Roles;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites.Crm;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

[Table("Role")]
[AdministrativeEntitySync]
public class Role : SitedEntity, IImportEntity, IEntity, IDeletableEntity
{
    /// <summary>
    /// Required and limited to 400 characters. It is position 0 of the IX_Role import key, and
    /// DeleteDate completes that key at position 1.
    /// </summary>
    [ImportKey("IX_Role", 0)]
    [MaxLength(400)]
    [Required]
    public string Name { get; set; }

    public string ShortDescription { get; set; }

    public RoleFunctionEnum Functions { get; set; }

    /// <summary>
    /// Each Rights property is a plain int that this class only stores and copies. Which bits or
    /// levels a value encodes is decided by whatever code checks permissions against it.
    /// </summary>
    public int MissionRights { get; set; }

    public int MessageTasksRights { get; set; }

    public int MissionTemplateRights { get; set; }

    public int MissionElsRights { get; set; }

    public int OrganogramRights { get; set; }

    public int OrganogramTemplateRights { get; set; }

    public int ResourceManagementFireRights { get; set; }

    public int ResourceManagementUsarRights { get; set; }

    public int ResourceManagementEmsRights { get; set; }

    public int ResourceManagementPoliceRights { get; set; }

    public int ResourceManagementArmyRights { get; set; }

    public int ResourceManagementOtherRights { get; set; }

    public int ResourceManagementAllRights { get; set; }

    public int VictimsRights { get; set; }

    public int StationCockpitRights { get; set; }

    public int CockpitRights { get; set; }

    public int TacticalMapRights { get; set; }

    public int SymbolToolboxRights { get; set; }

    public int CRMRights { get; set; }

    public int SimulatorRights { get; set; }

    public int LandmarkObjectOverviewRights { get; set; }

    public int LandmarkObjectBasicDataRights { get; set; }

    public int LandmarkObjectContactsRights { get; set; }

    public int LandmarkObjectFireDepartmentRights { get; set; }

    public int LandmarkObjectPreventiveFpRights { get; set; }

    public int LandmarkObjectRescueRights { get; set; }

    public int LandmarkObjectHazardsRights { get; set; }

    public int LandmarkObjectDocumentsRights { get; set; }

    public int MessageTasksAllowedRecipientsRights { get; set; }

    public int OverviewFilterRights { get; set; }

    public string Description { get; set; }

    /// <summary>
    /// Read-only and computed on every read. String concatenation turns a null ShortDescription
    /// into an empty string, so Name "Admin" with no short description yields "Admin : ".
    /// </summary>
    public string FullName
    {
        get => Name + " : " + this.ShortDescription;
    }

    public string OutboxEmail { get; set; }

    /// <summary>
    /// Email inbox
    /// </summary>
    public string InboxEmail { get; set; }

    /// <summary>
    /// Email server
    /// </summary>
    public string EmailServer { get; set; }

    /// <summary>
    /// Email port
    /// </summary>
    public string EmailServerPort { get; set; }

    /// <summary>
    /// Email user
    /// </summary>
    public string EmailUser { get; set; }

    /// <summary>
    /// Email password
    /// </summary>
    public string EmailPassword { get; set; }

    /// <summary>
    /// Email password salt
    /// </summary>
    public string EmailPasswordSalt { get; set; }

    /// <summary>
    /// E-Mail Secure Socket Option
    /// </summary>

    public EmailSecureSocketOptionEnum EmailSecureSocketOption { get; set; }

    /// <summary>
    /// E-Mail in server type
    /// </summary>
    public EmailInServerTypeEnum? EmailServerType { get; set; }

    /// <summary>
    /// Is role deactivated
    /// </summary>
    public bool Deactivated { get; set; }

    /// <summary>
    /// Document Archive Rights
    /// </summary>
    public int DocumentArchiveRights { get; set; }

    /// <summary>
    /// Sever Weather Rights
    /// </summary>
    public int SevereWeatherRights { get; set; }

    public int SiteRights { get; set; }

    /// <summary>
    /// Logistics Rights
    /// </summary>
    public int LogisticsRights { get; set; }

    /// <summary>
    /// Checklists Rights
    /// </summary>
    public int ChecklistsRights { get; set; }

    /// <summary>
    /// Certain Resource Service which can not be changed
    /// </summary>
    public ResourceServicesEnum? DefaultResourceService { get; set; }

    /// <summary>
    /// Color that should be use
    /// </summary>
    public BasicColorEnum? Color { get; set; }

    /// <summary>
    /// DorbeVex role id
    /// </summary>
    [StringLength(250)]
    public string DorbevexId { get; set; }

    /// <summary>
    /// NotMapped keeps this flag out of the Role table, so it lives only on the in-memory instance
    /// and is false again after a reload. Copy does not set it either.
    /// </summary>
    [NotMapped]
    public bool AllowExternalIdChange { get; set; }

    /// <summary>
    /// Position 1 of the IX_Role import key, after Name at position 0, so the key joins the name
    /// with this nullable deletion date.
    /// </summary>
    [ImportKey("IX_Role", 1)]
    [DeletedFlag]
    public DateTime? DeleteDate { get; set; }

    /// <summary>
    /// The three link collections are skipped by Newtonsoft.Json, so a serialized Role carries no
    /// station, group or resource type links. They have no initializer and stay null until they are
    /// set or loaded.
    /// </summary>
    [JsonIgnore]
    public IList<RoleDepartmentStation> RoleDepartmentStations { get; set; }

    [JsonIgnore]
    public ICollection<RoleActiveDirectoryGroup> RoleActiveDirectoryGroups { get; set; }

    [JsonIgnore]
    public IList<RoleResourceType> RoleResourceTypes { get; set; }

    /// <summary>
    /// Nullable, so null means this role stores no value of its own. Copy carries it over
    /// unchanged.
    /// </summary>
    public int? SessionExpirationThresholdInSeconds { get; set; }

    /// <summary>
    /// Returns a new Role filled from this instance through an object initializer. Any property the
    /// initializer does not name keeps whatever a freshly constructed Role holds, and that includes
    /// the inherited members.
    /// </summary>
    public Role Copy()
    {
        // RoleActiveDirectoryGroups is assigned by reference, so the copy and the original share
        // one collection object and the same link rows. DeleteDate is copied as well, so copying a
        // deleted role yields a role with the same deletion date and therefore the same IX_Role
        // key values when the names match.
        return new Role
        {
            Name = this.Name,
            ShortDescription = this.ShortDescription,
            Functions = this.Functions,
            MissionRights = this.MissionRights,
            MessageTasksRights = this.MessageTasksRights,
            MissionTemplateRights = this.MissionTemplateRights,
            MissionElsRights = this.MissionElsRights,
            OrganogramRights = this.OrganogramRights,
            ResourceManagementFireRights = this.ResourceManagementFireRights,
            ResourceManagementUsarRights = this.ResourceManagementUsarRights,
            ResourceManagementEmsRights = this.ResourceManagementEmsRights,
            ResourceManagementPoliceRights = this.ResourceManagementPoliceRights,
            ResourceManagementArmyRights = this.ResourceManagementArmyRights,
            ResourceManagementOtherRights = this.ResourceManagementOtherRights,
            ResourceManagementAllRights = this.ResourceManagementAllRights,
            VictimsRights = this.VictimsRights,
            StationCockpitRights = this.StationCockpitRights,
            CockpitRights = this.CockpitRights,
            MessageTasksAllowedRecipientsRights = this.MessageTasksAllowedRecipientsRights,
            TacticalMapRights = this.TacticalMapRights,
            SymbolToolboxRights = this.SymbolToolboxRights,
            CRMRights = this.CRMRights,
            SimulatorRights = this.SimulatorRights,
            Description = this.Description,
            SessionExpirationThresholdInSeconds = this.SessionExpirationThresholdInSeconds,
            OutboxEmail = this.OutboxEmail,
            InboxEmail = this.InboxEmail,
            EmailServer = this.EmailServer,
            EmailServerPort = this.EmailServerPort,
            EmailUser = this.EmailUser,
            EmailPassword = this.EmailPassword,
            EmailPasswordSalt = this.EmailPasswordSalt,
            EmailSecureSocketOption = this.EmailSecureSocketOption,
            Deactivated = this.Deactivated,
            DocumentArchiveRights = this.DocumentArchiveRights,
            SevereWeatherRights = this.SevereWeatherRights,
            SiteRights = this.SiteRights,
            DeleteDate = this.DeleteDate,
            DorbevexId = this.DorbevexId,
            Color = this.Color,
            RoleActiveDirectoryGroups = this.RoleActiveDirectoryGroups,
            LogisticsRights = this.LogisticsRights,
            ChecklistsRights = this.ChecklistsRights
        };
    }

    /// <summary>
    /// Starts as an empty list, so unlike the JsonIgnore collections above it is never null on a
    /// new instance. Copy does not assign it, so each copy gets its own empty list.
    /// </summary>
    public List<CrmShiftScheduleEntry> CrmShiftScheduleEntries { get; set; } = new();
}
