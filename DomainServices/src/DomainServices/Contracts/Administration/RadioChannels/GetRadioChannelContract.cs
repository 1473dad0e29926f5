/*
 * Full radio channel view built on the compact one, adding description, group and explanation.
 * GetRadioChannel can rebuild a RadioChannel entity from it. The constructor keeps the entity's
 * plain name in a private field because the inherited Name holds the joined display text.
 */
using System;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.RadioChannels
{
    public class GetRadioChannelContract : GetCompactRadioChannelContract
    {
        public string Description { get; set; }
        public string GroupName { get; set; }
        public string Explanation { get; set; }

        /// <summary>
        /// The entity's plain name, captured at construction. GetRadioChannel prefers it over Name.
        /// </summary>
        private readonly string _entityName;

        public GetRadioChannelContract(RadioChannel radioChannel)
            : base(radioChannel)
        {
            // Unlike the base constructor, this one reads radioChannel without a null check, so it
            // needs a non-null channel.
            _entityName = radioChannel.Name;
            Description = radioChannel.Description;
            GroupName = radioChannel.GroupName;
            Type = new EnumContract<RadioChannelTypeEnum>(radioChannel.Type);
            Explanation = radioChannel.Explanation;
            SpeedDial = radioChannel.SpeedDial;
        }

        /// <summary>
        /// Name holds the combined "Name - Description" text set by the base constructor, so
        /// the entity's own name kept at construction is used when available.
        /// </summary>
        public RadioChannel GetRadioChannel()
        {
            return new RadioChannel
            {
                Id = Id,
                Name = _entityName ?? Name,
                Description = Description,
                SpeedDial = SpeedDial,
                Explanation = Explanation,
                GroupName = GroupName,
                Type = Type.Value
            };
        }
    }
}
