/*
 * Keeps one status row per ServiceTypeEnum value, holding an IsAlive timestamp and an optional
 * LastErrorTime.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
    [Table("BranemexAgentStatus")]
    public class BranemexAgentStatus : SitedEntity
    {
        #region Properties

        /// <summary>
        /// The unique index allows only one row per service type.
        /// </summary>
        [Index("IX_BranemexAgentStatus", IsUnique = true)]
        public ServiceTypeEnum ServiceTypeEnum { get; set; }

        public DateTime IsAlive { get; set; }

        public DateTime? LastErrorTime { get; set; }
        #endregion
    }
}
