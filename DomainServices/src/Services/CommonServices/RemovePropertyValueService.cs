/*
 * Clears marked values from a contract graph by reflection. Each public property is handled in
 * turn: List<> properties and nested contracts are walked recursively, and any other property
 * carrying [RemoveValue] is set to null.
 */
using Attributes;
using Interfaces.CommonServices;
using System.Collections;
using System.Reflection;

namespace Services.CommonServices;

public class RemovePropertyValueService : IRemovePropertyValueService
{
    public void Remove(IRemovePropertyValueContract contract)
    {
        var properties = contract.GetType().GetProperties();
        foreach (var property in properties)
        {
            var value = property.GetValue(contract);
            if (property.PropertyType.IsGenericType &&
                property.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
            {
                // A null or empty list is skipped.
                if (value is IEnumerable propertyAsEnumerable && propertyAsEnumerable.GetEnumerator().MoveNext())
                {
                    foreach (var item in propertyAsEnumerable)
                    {
                        if (item is IRemovePropertyValueContract propertyAsRemovePropertyValueContract)
                        {
                            Remove(propertyAsRemovePropertyValueContract);
                        }
                        else
                        {
                            // Items are processed only up to the first one that is not a contract;
                            // the rest of that list is left untouched.
                            break;
                        }
                    }
                }

                continue;
            }

            // A nested contract is recursed into even when its property has [RemoveValue], so it
            // is never nulled as a whole.
            if (value is IRemovePropertyValueContract nestedPropertyInfoValueContract)
            {
                Remove(nestedPropertyInfoValueContract);
                continue;
            }

            // Only properties that are neither List<> nor currently holding a contract reach this
            // check.
            var removeValueAttribute = property.GetCustomAttribute<RemoveValueAttribute>();
            if (removeValueAttribute is not null)
            {
                property.SetValue(contract, null);
                continue;
            }
        }
    }
}
