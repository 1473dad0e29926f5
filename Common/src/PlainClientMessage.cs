/*
 * A client message of type PlainMessage that carries one text. The public constructor rejects null
 * with ArgumentNullException, and [JsonProperty] marks Message for Newtonsoft.Json.
 */
using Common.Enums;
using Newtonsoft.Json;
using System;

namespace Common
{
    public class PlainClientMessage : ClientMessage
    {
        public override ClientMessageTypeEnum ClientMessageType => ClientMessageTypeEnum.PlainMessage;

        [JsonProperty]
        public string Message { get; }

        private PlainClientMessage() { }

        public PlainClientMessage(string message)
        {
            Message = message ?? throw new ArgumentNullException(nameof(message));
        }
    }
}
