using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace MiviZo.RestApi.Contracts.Validators
{
    /// <summary>
    /// Contract class validator for enum type properties.
    /// </summary>
    /// <example>
    /// Validator <see cref="EnumValidatorAttribute"/> on the <see cref="RestApiResourceServicesEnum"/> property.
    /// <code>
    ///      [EnumValidator]
    ///      public RestApiResourceServicesEnum ServiceType { get; set; }
    /// </code>
    /// Validator <see cref="EnumValidatorAttribute"/> on the <see cref="RestApiResourceServicesEnum"/> property, prohibiting values <see cref="prohibitedValues"/>.
    /// <code>
    ///      [EnumValidator(prohibitedValues: new object[] {RestApiResourceServicesEnum.NONE} )]
    ///      public RestApiResourceServicesEnum ServiceType { get; set; }
    /// </code>
    /// </example>
    public class EnumValidatorAttribute : ValidationAttribute
    {
        /// <summary>
        /// A list of prohibited values that we want the validator to throw <see cref="ValidationResult"/> errors on.
        /// </summary>
        private object[] prohibitedValues = new object[] { };

        /// <summary>
        /// Constructor for enum validator.
        /// </summary>
        public EnumValidatorAttribute()
        {

        }

        /// <summary>
        /// Constructor for enum validator with prohibited values.
        /// </summary>
        /// <param name="prohibitedValues">
        /// The enum values that validator will disallow.
        /// </param>
        public EnumValidatorAttribute(object[] prohibitedValues)
        {
            // Passing null leaves an empty list, so the Any check below never hits a null array.
            this.prohibitedValues = prohibitedValues ?? new object[] { };
        }

        /// <summary>
        /// Finds the declared property type through MemberName, so the attribute only works on
        /// properties of the validated object.
        /// </summary>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Null always passes. This lets nullable enum properties be optional.
            if (value != null)
            {
                Type itemType = validationContext.ObjectType.GetProperty(validationContext.MemberName).PropertyType;
                // For a nullable enum, the check uses its underlying enum type. Without this,
                // Enum.IsDefined would throw on the Nullable type.
                if (Nullable.GetUnderlyingType(itemType) != null)
                {
                    itemType = Nullable.GetUnderlyingType(itemType);
                }
                // Enum.IsDefined rejects numbers with no named member. For [Flags] enums this also
                // rejects combined values.
                if (!Enum.IsDefined(itemType, value))
                {
                    return new ValidationResult($"{value} is not a valid value for this field", new List<string> { validationContext.MemberName });
                }

                else if (prohibitedValues.Any(x => x.Equals(value)))
                {
                    // Equals on boxed enums only matches values of the same enum type. A
                    // prohibited entry given as a plain int never matches.
                    return new ValidationResult($"{(int)value} is not a valid value for this field", new List<string> { validationContext.MemberName });
                }
            }
            return ValidationResult.Success;
        }
    }
}
