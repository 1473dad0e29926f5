/*
 * Marks archive entities that belong to one site, through its key and navigation.
 */
using System;

using Framework.DataAccess.Entities;

namespace DocumentArchive.Providers.SqlServer.Entities.Interfaces;

internal interface IDocumentArchiveEntity : IEntity
{
    Guid SiteId { get; set; }
    Site Site { get; set; }
}
