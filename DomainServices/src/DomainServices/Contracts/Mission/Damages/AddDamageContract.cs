/*
 * Input for adding a damage record on an organogram area, with map position, address, count, names
 * and description. FromEntity builds one from a stored Damage.
 */
using Attributes;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using Enums;
using Interfaces.CommonServices;
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Mission.Damages
{
    public class AddDamageContract : IResolveNoneExistsDependenciesContract, IRemovePropertyValueContract
    {
        public Guid? Id { get; set; }
        public DateTime? DateCreated { get; set; }

        [Required]
        public Guid OrganogramAreaId { get; set; }
        
        /// <summary>
        /// SymbolId is tagged with the Symbol resolve type, matching the
        /// IResolveNoneExistsDependenciesContract interface the class implements.
        /// </summary>
        [Required]
        [ResolveIfNotExists(ResolveTypeEnum.Symbol)]
        public Guid SymbolId { get; set; }

        public double? MapLatitude { get; set; }
        public double? MapLongitude { get; set; }
        public string MapAddress { get; set; }
        public int? Count { get; set; }
        public string ShortName { get; set; }
        public string? Description { get; set; }

        /// <summary>
        /// ExternalId carries RemoveValue, matching IRemovePropertyValueContract. FromEntity never
        /// sets it, so it stays null on converted entities.
        /// </summary>
        [RemoveValue]
        public string? ExternalId { get; set; }

        /// <summary>
        /// Copies fields one to one and renames the entity's AreaId to OrganogramAreaId. SymbolId
        /// is read through .Value, so the entity is expected to carry a symbol id.
        /// </summary>
        public static AddDamageContract FromEntity(Damage entity)
        {
            return new AddDamageContract
            {
                Id = entity.Id,
                Count = entity.Count,
                MapAddress = entity.MapAddress,
                MapLatitude = entity.MapLatitude,
                MapLongitude = entity.MapLongitude,
                OrganogramAreaId = entity.AreaId,
                SymbolId = entity.SymbolId.Value,
                DateCreated = entity.DateCreated,
                Description = entity.Description,
                ShortName = entity.ShortName,
            };
        }
    }
}
