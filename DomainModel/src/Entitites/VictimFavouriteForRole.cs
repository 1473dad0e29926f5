/*
 * Pairs a user role with a victim, with SimpleEntitySync set. RoleId and VictimId serialize as
 * plain ids, while the Role and Victim navigations are JsonIgnore, so Newtonsoft output carries
 * only the two ids, not the linked objects.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;
using Common.Attributes;

namespace DomainModel.Entitites
{
    [Table("VictimFavouriteForRole")]
    [SimpleEntitySync]
    public class VictimFavouriteForRole : SitedEntity
    {
        /// <summary>
        /// ID uzivatelske role
        /// </summary>
        public Guid RoleId { get; set; }

        /// <summary>
        /// Uzivatelska role
        /// </summary>
        [JsonIgnore]
        public Role Role { get; set; }

        /// <summary>
        /// ID obeti
        /// </summary>
        public Guid VictimId { get; set; }

        /// <summary>
        /// Odkaz na obet
        /// </summary>
        [JsonIgnore]
        public Victim Victim { get; set; }
    }
}
