/*
 * Preset message text, with an optional message type to apply alongside it.
 */
using System;

namespace DomainServices.Contracts.Messages
{
    public class PredefinedMessageContract
    {
        public string Text { get; set; }

        public Guid? MessageTypeId { get; set; }
    }
}
