/*
 * Gives an entity a Mission navigation property, marked JsonIgnore on the interface.
 */
using DomainModel.Entitites;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;

namespace DomainModel.Common.Entities.Interfaces
{
    public interface IMissionPartEntity
    {
        [JsonIgnore]
        public Mission Mission { get; set; }
    }
}
