using System.Collections.Generic;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.RadioChannels
{
    /// <summary>
    /// Radio channel form with the list of channel types.
    /// </summary>
    public class RadioChannelFormContract
    {
        public GetRadioChannelContract RadioChannel { get; set; }
        public List<RadioChannelTypeContract> RadioChannelTypes { get; set; }
    }
}
