/*
 * Map-layer event that adds client, group, layer type and credentials to the base fields, and that
 * ToDto wraps in a MapLayerEventDto. When StoreMapLayerOperationContract builds it for an Add,
 * Password and PasswordSalt already hold the encrypted value and its salt.
 */
using DomainServices.Dto.Maps.Events;
using Common.Enums.EntityEnums;
using Common.Security;
using System;

namespace DomainServices.Contracts.Maps.Events;

public class MapLayerEventContract : BaseMapEventContract
{
    public override MapEventCategory EventCategory => MapEventCategory.MapLayer;
    public Guid ClientId { get; set; }
    public Guid? GroupId { get; set; }
    public MapLayerType LayerType { get; set; }
    public string UserName { get; set; }
    public string Password { get; set;}
    public string PasswordSalt { get; set; }

    internal override BaseMapEventDto ToDto()
    {
        return new MapLayerEventDto(this);
    }
}
