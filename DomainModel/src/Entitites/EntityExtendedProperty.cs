/*
 * Site-scoped value of an extended property, checked whenever the context's save validation runs.
 */
using DomainModel.Common.Entities.Abstractions;
using Framework.DataAccess.Entities;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Entitites
{
    public class EntityExtendedProperty : SitedEntity, IEntity, IValidatableObject
    {
        public ExtendedProperty Property { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Yields an error when Property is null and otherwise delegates to CheckValue. An empty or
        /// null Value therefore passes, while any other value must be one of the allowed values.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (Property == null)
            {
                yield return new ValidationResult("Invalid Property", ["Property"]);
            }

            if (Property != null && !Property.CheckValue(Value))
            {
                yield return new ValidationResult("Invalid Property Value", ["Property"]);
            }
        }
    }
}
