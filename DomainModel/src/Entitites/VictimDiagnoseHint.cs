/*
 * Stores a diagnosis hint text that can be imported and is marked for both administrative and
 * simple entity sync.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Common.Attributes;

namespace DomainModel.Entitites
{
    [Table("VictimDiagnoseHint")]
    [AdministrativeEntitySync]
    [SimpleEntitySync]
    public class VictimDiagnoseHint : SitedEntity, IImportEntity
    {
        /// <summary>
        /// ImportKey names Text as the import key, so imported hints are matched by their text,
        /// which is required and at most 400 characters.
        /// </summary>
        [Required, MaxLength(400)]
        [ImportKey(nameof(Text))]
        public string Text { get; set; }
    }
}
