/*
 * Exposes one site identifier as a Guid for site-scoped code.
 */
using System;
using MiviZo.Infrastructure.UserSession.Interfaces;

namespace DomainModel.Security;

public interface ISiteContext
{
    Guid SiteId { get; }
}
