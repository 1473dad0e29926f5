/*
 * Stores a refresh token of at most 100 characters for a user, with its expiration date. UserId
 * has no ForeignKey attribute, so it pairs with User through naming conventions.
 */
using Framework.DataAccess.Entities;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites
{
    [Table("UserRefreshToken")]
    [AdministrativeEntitySync]
    public class UserRefreshToken : SitedEntity, IEntity
    {
        [Required]
        [MaxLength(100)]
        public string Token { get; set; }

        public DateTime ExpirationDate { get; set; }

        public Guid UserId { get; set; }

        public User User { get; set; }
    }
}
