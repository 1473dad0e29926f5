/*
 * Validation that accepts a null or empty string and sends any other string to the standard
 * EmailAddressAttribute check; a non-string value fails the cast.
 */
using System.ComponentModel.DataAnnotations;

namespace Common.Attributes
{
    public class EmailAddressOrEmptyAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            string str = (string)value;
            if (!string.IsNullOrEmpty(str))
                return new EmailAddressAttribute().IsValid(value);
            return true;
        }
    }
}
