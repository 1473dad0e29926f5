/*
 * Attaches a translation key string to any target; the enums here tag members with it.
 */
using System;

namespace Common.Attributes
{
    public class TranslationKeyAttribute : Attribute
    {
        public string TranslationKey { get; set; }

        public TranslationKeyAttribute(string translationKey) 
        {
            TranslationKey = translationKey;
        }
    }
}
