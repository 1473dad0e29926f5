/*
 * Contract for entities scoped to one Site, with both the key and the navigation hidden from JSON.
 */
using Framework.DataAccess.Entities;
using DomainModel.Entitites;
using System;
using Newtonsoft.Json;

namespace DomainModel.Common.Entities.Interfaces
{
    public interface IPartitionedBySiteEntity : IEntity
    {
        [JsonIgnore]
        Guid SiteId { get; set; }

        [JsonIgnore]
        Site Site { get; set; }
    }
}
