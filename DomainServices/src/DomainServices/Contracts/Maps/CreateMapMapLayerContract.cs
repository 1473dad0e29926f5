/*
 * Carries input for creating a layer on a map and converts it into a layer event contract for a
 * given event type. The client id, JSON data and layer type are marked required, but MapId is not.
 */
using System;
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;
using DomainModel.Enums;
using DomainServices.Contracts.Maps.Events;

namespace DomainServices.Contracts.Maps
{
    public class CreateMapMapLayerContract
    {
        public Guid? MapId { get; set; }

        [TranslatedRequired]
        public Guid? ClientId { get; set; }

        [TranslatedRequired]
        public string JsonData { get; set; }

        [TranslatedRequired]
        public MapLayerType LayerType { get; set; }

        //do not add any validation for GroupId. 
        public Guid? GroupId { get; set; }


        public string UserName { get; set; }

        public string Password { get; set; }

        public string PasswordSalt { get; set; }

        /// <summary>
        /// Reads MapId.Value and ClientId.Value, so both must be set before calling, and a null in
        /// either throws InvalidOperationException. Because MapId has no required attribute, the
        /// caller must fill it in before conversion. The user name, password and salt are copied
        /// into the event as they are.
        /// </summary>
        public MapLayerEventContract ToEventContract(MapEventType eventType)
        {
            return new MapLayerEventContract
            {
                MapId = MapId.Value,
                JsonData = JsonData,
                ClientId = ClientId.Value,
                EventType = eventType,
                LayerType = LayerType,
                GroupId = GroupId,
                UserName = UserName,
                Password = Password,
                PasswordSalt = PasswordSalt
            };
        }
    }
}
