/*
 * Stores a triage location name with an integer Order, marked for simple and administrative entity
 * sync and open to import.
 */
using DomainModel.Common;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;

namespace DomainModel.Entitites
{
    [Table("VictimTriageLocation")]
    [SimpleEntitySync]
    [AdministrativeEntitySync]
    public class VictimTriageLocation : SitedEntity, IImportEntity
    {
        /// <summary>
        /// ImportKey makes Name the import key, so imported locations are matched by name, which is
        /// required and at most 400 characters.
        /// </summary>
        [Required, MaxLength(400)]
        [ImportKey(nameof(Name))]
        public string Name { get; set; }

        public int Order { get; set; }
    }
}
