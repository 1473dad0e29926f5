/*
 * Maps a key-value setting row in table DepartmentSetting and ties it to a department station by
 * id. Key is required and Value may be null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BraneMex.CXMobile.Services.Models
{
    [Table("DepartmentSetting")]
    public class DepartmentSetting : SitedEntity
    {
        [Required]
        public Guid DepartmentStationId { get; set; } = Guid.Empty;

        [Required]
        public string Key { get; set; } = string.Empty;

        public string? Value { get; set; }
    }
}
