/*
 * Internal entity contract for an optional site: a nullable SiteId plus the Site navigation, both
 * marked JsonIgnore on the interface.
 */
using DomainModel.Entitites;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;
using System;

namespace DomainModel.Common.Entities.Interfaces
{
    internal interface IOptionallyPartitionedBySiteEntity : IEntity
    {
        [JsonIgnore]
        Guid? SiteId { get; set; }

        [JsonIgnore]
        Site Site { get; set; }
    }
}
