using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums;
using DomainModel.Common;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;
using Common.Attributes;

namespace DomainModel.Entitites.Maps
{
    /// <summary>
    /// Settings for the Daltarix layer. It implements IEntity directly rather than inheriting
    /// SitedEntity, so it carries its own id and timestamps.
    /// </summary>
    [Table("DaltarixLayerSettings")]
    public class DaltarixLayerSettings : IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid Id { get; set; }

        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
        /// <summary>
        /// The -1 and 100 initializers apply only to newly created objects. Values loaded from the
        /// database replace them.
        /// </summary>
        public int RemainingLicenseCount { get; set; } = -1;
        public int Radius { get; set; } = 100;
        public bool LastConnectionAttemptSucceeded { get; set; }
    }
}
