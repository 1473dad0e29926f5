/*
 * Stores one string setting as a Key and Value pair, with a Guid primary key and created and
 * modified timestamps; only Key is required.
 */
using Framework.DataAccess.Entities;
using System;
using System.ComponentModel.DataAnnotations;

namespace DomainModel.Entitites
{
    public class AppSetting : IEntity
    {
        #region IEntity Properties

        [Key]
        public Guid Id { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }

        #endregion

        #region Properties
        [Required]
        public string Key { get; set; }

        public string Value { get; set; }
        #endregion
    }

}
