/*
 * Extends the standard required-field check so that an empty Guid counts as missing. The error
 * text becomes a JSON-serialized translation key, with the member name passed as a parameter.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Common;

namespace Common.Attributes.Validation
{
    public class TranslatedRequiredAttribute : RequiredAttribute
    {
        public override string FormatErrorMessage(string name)
        {
            var translation = new ValidationErrorTranslation
            {
                TranslationKey = "RequiredAttributeValidationError",
                TranslationParams = new System.Collections.Generic.Dictionary<string, string> { { "name", name } }
            };

            return translation.ToString();
        }

        public override bool IsValid(object value)
        {
            if (value is Guid)
            {
                Guid guidVal = (Guid)value;
                // A boxed Guid is never null, so the base check alone would accept Guid.Empty.
                return guidVal != Guid.Empty;
            }


            return base.IsValid(value);
        }
    }
}
