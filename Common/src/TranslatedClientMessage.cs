/*
 * A client message carrying a translation key and string parameters instead of literal text, with
 * its type fixed to TranslatedMessage. The private setters carry JsonProperty so Json.NET can fill
 * them.
 */
using System;
using System.Collections.Generic;
using Common.Enums;
using Newtonsoft.Json;

namespace Common
{
    public class TranslatedClientMessage : ClientMessage
    {
        public override ClientMessageTypeEnum ClientMessageType
        {
            get => ClientMessageTypeEnum.TranslatedMessage;
        }

        [JsonProperty]
        public string TranslationKey { get; private set; }

        [JsonProperty]
        public IDictionary<string, string> TranslationParams { get; private set; }

        private TranslatedClientMessage()
        {
        }

        public TranslatedClientMessage(string translationKey)
            : this(translationKey, null)
        {
        }

        public TranslatedClientMessage(string translationKey, IDictionary<string, string> translationParams)
        {
            TranslationKey = translationKey ?? throw new ArgumentNullException("translationKey");
            // A null parameter map becomes an empty dictionary, so these constructors never leave
            // TranslationParams null.
            TranslationParams = translationParams ?? new Dictionary<string, string>();
        }
    }
}
