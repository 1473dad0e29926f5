using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using BraneMex.CXMobile.Services.CXDatabase.Enums;

namespace BraneMex.CXMobile.Services.Models
{
    /// <summary>
    /// Type that the ResourceType object has. Also used to display the symbol with the respective information
    /// in the map.
    /// </summary>
    [Table("ResourceType")]
    public class ResourceType : SitedEntity
    {
        /// <summary>
        /// Type as a string, different spelling gives the ResourceType a different identity other skins will
        /// connect to.
        /// </summary>
        [Required]
        [MaxLength(400)]
        public string? Type { get; set; }

        /// <summary>
        /// Not actively used.
        /// </summary>
        public string? Description { get; set; }

        /// <summary>
        /// Target value for resources of this ResourceType, when rendering graphs in Cockpit, used to determine if there
        /// are enough resources to meet the minimum requirements.
        /// </summary>
        public int RequiredResourceLeaderCount { get; set; }

        /// <summary>
        /// Target value for resources of this ResourceType, when rendering graphs in Cockpit, used to determine if there
        /// are enough resources to meet the minimum requirements.
        /// </summary>
        public int RequiredGroupLeaderCount { get; set; }

        /// <summary>
        /// Target value for resources of this ResourceType, when rendering graphs in Cockpit, used to determine if there
        /// are enough resources to meet the minimum requirements.
        /// </summary>
        public int RequiredStaffCount { get; set; }

        /// <summary>
        /// Drop-in replacement for Resource.ServiceType, even though both properties are mandatory.
        /// </summary>
        [Required]
        public ResourceServicesEnum ServiceType { get; set; }

        /// <summary>
        /// System-wide symbol this resource type displays when rendering its resource in the map.
        /// 
        /// Example valid values: "PTF", userDefinedSymbol_Bild
        /// </summary>
        public string? SymbolKey { get; set; }

        /// <summary>
        /// Administrative string shown to users in skin display. Used to communicate purpose of symbol in addition to the
        /// brush color codes. Combination of a standard set of label and brush codes must be defined by an adminstrator and
        /// adhered to to prevent confusion and errors of reading map information.
        /// </summary>
        public string? SymbolLabel { get; set; }

        /// <summary>
        /// Drop-in replacement for Resource.SymbolBrush.
        /// 
        /// Example valid values: "AllCoatBlack, BlueWithBlackBorder, E3AL8, E3CL8, E3Ldark, E3Lgrey, 
        /// E3Lmedic, E8Lmedic, E8LPtFbk, E9Lcrash, YellowFH, None".
        /// </summary>
        public string? SymbolBrush { get; set; }

        /// <summary>
        /// Administrative brush group text used to define sets of symbol brushes. Particularly relevant when reporting systems such
        /// as DataCockpit are used, since the above brush values are more and more cryptic and less descriptive (unless SymbolLabel
        /// is of good quality). This property may act as a replacement if SymbolLabel is insufficient for users, next to the brush.
        /// </summary>
        public string? SymbolGroup { get; set; }

        /// <summary>
        /// Archived = deleted.
        /// </summary>
        public DateTime? DeleteDate { get; set; }

        /// <summary>
        /// The ForeignKey names a "Symbol" navigation that this class does not declare.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("Symbol")]
        public Guid? SymbolId { get; set; }

        /// <summary>
        /// External, non-CXM system reference for the ResourceType.
        /// </summary>
        [StringLength(250)]
        public string? ExternalId { get; set; }

        /// <summary>
        /// Join rows linking roles to this type. The list stays null until EF Core loads it.
        /// </summary>
        [JsonIgnore]
        public IList<RoleResourceType> RoleResourceTypes { get; set; } = null!;
    }
}
