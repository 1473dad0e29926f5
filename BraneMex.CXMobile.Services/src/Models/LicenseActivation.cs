/*
 * Maps a stored license activation row in table LicenseActivation. Unlike the sited entities it
 * has no SiteId, and both dates hold DateTime.MinValue until they are set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BraneMex.CXMobile.Services.Models
{
    [Table("LicenseActivation")]
    public class LicenseActivation
    {
        [Key]
        public Guid Id { get; set; }
        public string? LicenseXml { get; set; }
        public DateTime DateCreated { get; set; } = DateTime.MinValue;
        public DateTime DateModified { get; set; } = DateTime.MinValue;
    }
}
