/*
 * Stored token cache row: serialized cache bytes for one user id plus an optional account id, with
 * both ids capped at 260 characters.
 */
using DomainModel.Common.Entities.Abstractions;

using System.ComponentModel.DataAnnotations;

namespace MiviZo.Services.Mail.Exchange.Models;

public class EwsTokenCacheEntity : Entity
{
    [MaxLength(260)]
    public required string UserId { get; set; }
    [MaxLength(260)]
    public string?         AccountId { get; set; }
    public byte[]? CacheData { get; set; }
}
