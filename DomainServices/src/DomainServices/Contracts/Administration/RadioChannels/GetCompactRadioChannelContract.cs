/*
 * Short view of a radio channel whose Name joins the channel's name and description with " - ".
 * For example, name "A1" and description "Ops" give "A1 - Ops". A null channel leaves every
 * property at its default.
 */
using System;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.RadioChannels
{
    public class GetCompactRadioChannelContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int? SpeedDial { get; set; }
        public EnumContract<RadioChannelTypeEnum> Type { get; set; }

        public GetCompactRadioChannelContract(RadioChannel radioChannel)
        {
            if (radioChannel != null)
            {
                Id = radioChannel.Id;
                Name = radioChannel.Name + " - " + radioChannel.Description;
                Type = new EnumContract<RadioChannelTypeEnum>(radioChannel.Type);
                SpeedDial = radioChannel.SpeedDial;
            }
        }
    }
}
