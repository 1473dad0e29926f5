/*
 * Maps a department station in table DepartmentStation. Stations form a tree through ParentId and
 * the Parent and Children navigations, and link to roles and users through join entities. ParentId
 * and every navigation are JsonIgnore, so serialized output carries only Id, SiteId, Abbreviation
 * and Name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace BraneMex.CXMobile.Services.Models
{
    [Table("DepartmentStation")]
    public class DepartmentStation : SitedEntity
    {
        [JsonIgnore]
        [ForeignKey("Parent")]
        public Guid? ParentId { get; set; }

        [StringLength(250)]
        public string Abbreviation { get; set; } = string.Empty;

        [StringLength(250)]
        public string Name { get; set; } = string.Empty;

        [JsonIgnore]
        public DepartmentStation? Parent { get; set; }

        /// <summary>
        /// Starts as null! and stays null until EF populates it, for example through Include.
        /// </summary>
        [JsonIgnore]
        public IList<DepartmentStation> Children { get; set; } = null!;

        [JsonIgnore]
        public IList<RoleDepartmentStation> RoleDepartmentStations { get; set; } = null!;

        [JsonIgnore]
        public IList<UserDepartmentStation> UserDepartmentStations { get; set; } = null!;
    }
}
