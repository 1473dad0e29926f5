/*
 * Maps a key-value setting for a site in table SiteSetting. The site comes from the inherited
 * SiteId, Key is required and Value may be null.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BraneMex.CXMobile.Services.Models
{
    /// <summary>
    /// Setting attached to a site
    /// </summary>
    [Table("SiteSetting")]
    public class SiteSetting : SitedEntity
    {
        [Required]
        public string Key { get; set; } = string.Empty;

        public string? Value { get; set; }
    }
}
