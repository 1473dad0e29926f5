/*
 * Stores a host name, user name and password for an API user in BraneMexLiveApiUser, and
 * implements IEntity directly instead of through a shared base class.
 */
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites
{
    [DomainModel.Common.AdministrativeEntitySync]
    [Table("BraneMexLiveApiUser")]
    public class BraneMexLiveApiUser : Framework.DataAccess.Entities.IEntity
    {
        #region Properties
        /// <summary>
        /// The database generates this Guid key on insert.
        /// </summary>
        [DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity)]
        public Guid Id { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }

        public string HostName { get; set; }

        public string Username { get; set; }
        public string Password { get; set; }
        #endregion
    }
}
