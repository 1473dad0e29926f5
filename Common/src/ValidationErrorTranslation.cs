/*
 * Holds a translation key with named parameters; ToString serializes it to single-line JSON, which
 * TranslatedRequiredAttribute returns as its error message.
 */
using System.Collections.Generic;
using Common;
using Newtonsoft.Json;

namespace Common
{
    public class ValidationErrorTranslation
    {
        public string TranslationKey { get; set; }
        public IDictionary<string, string> TranslationParams { get; set; }

        public override string ToString()
        {
            return JsonHelper.ToJson(this, Formatting.None);
        }
    }
}
