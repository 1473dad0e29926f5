/*
 * Stores a site's logo as raw image bytes. Required rejects a null LogoImage on validation, but an
 * empty array still passes.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
    [Table("Logo")]
    [AdministrativeEntitySync]
    [SimpleEntitySync]
    public class Logo : SitedEntity
    {
        [Required]
        public byte[] LogoImage { get; set; }


    }
}
