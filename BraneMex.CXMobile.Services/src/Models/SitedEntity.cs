/*
 * Base class that gives each site-scoped entity a Guid primary key Id and the SiteId it belongs
 * to.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BraneMex.CXMobile.Services.Models
{
    public abstract class SitedEntity
    {
        [Key]
        public Guid Id { get; set; }
        public Guid SiteId { get; set; } = Guid.Empty;
    }
}
