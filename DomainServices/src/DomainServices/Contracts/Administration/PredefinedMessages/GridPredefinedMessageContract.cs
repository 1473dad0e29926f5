/*
 * Groups a list of predefined messages with a list of message types for a grid.
 */
using System.Collections.Generic;

namespace DomainServices.Contracts.Administration.PredefinedMessages
{
    public class GridPredefinedMessageContract
    {
        public List<GetPredefinedMessageContract> PredefinedMessages { get; set; }

        public List<MessageTypeContract> MessageTypes { get; set; }
    }
}
