/*
 * Maps a role in table Role. A role holds a name, a combination of ERoleFunction flags, one
 * integer rights value per application area, a deactivation flag and links to department stations.
 * The rights values are plain ints, and this class gives their bits no meaning of its own.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BraneMex.CXMobile.Services.CXDatabase.Enums;

namespace BraneMex.CXMobile.Services.Models
{
    [Table("Role")]
    public class Role : SitedEntity
    {
        [MaxLength(400)]
        [Required]
        public string? Name { get; set; }
        public string? ShortDescription { get; set; }
        /// <summary>
        /// Holds combined ERoleFunction bits; test them with a bitwise AND, for example (Functions
        /// &amp; ERoleFunction.Leader) != 0.
        /// </summary>
        public ERoleFunction Functions { get; set; }
        public int MissionRights { get; set; }
        public int MessageTasksRights { get; set; }
        public int MissionTemplateRights { get; set; }
        public int MissionElsRights { get; set; }
        public int OrganogramRights { get; set; }
        public int OrganogramTemplateRights { get; set; }
        /// <summary>
        /// The ResourceManagement rights fields line up with the ResourceServicesEnum members Fire,
        /// Usar, EMS, Police, Army and Other, with the All field further below.
        /// </summary>
        public int ResourceManagementFireRights { get; set; }
        public int ResourceManagementUsarRights { get; set; }
        public int ResourceManagementEmsRights { get; set; }
        public int ResourceManagementPoliceRights { get; set; }
        public int ResourceManagementArmyRights { get; set; }
        public int ResourceManagementOtherRights { get; set; }
        /// <summary> If this right is set, the resource management should also contain resources
        /// from other service providers than the user's service type </summary>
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
        /// <summary> 0 = NoRight; 1 = BelongsTo, 2 = Chief, 3 = ContactPerson, 4 = Emergency </summary>
        public int SiteRights { get; set; }
        /// <summary>
        /// This is get-only, so EF's conventions do not map it to a column. Null parts concatenate
        /// as empty, so a null ShortDescription with Name "Admin" gives "Admin : ".
        /// </summary>
        public string FullName => Name + " : " + ShortDescription;

        /// <summary>
        /// Starts as null! and stays null until EF loads the RoleDepartmentStation rows that tie
        /// this role to department stations.
        /// </summary>
        public IList<RoleDepartmentStation> RoleDepartmentStations { get; set; } = null!;

        public bool Deactivated { get; set; }
    }
}
