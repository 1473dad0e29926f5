/*
 * Tags a property, repeatably, with an ordering option of any enum type; the object argument is
 * checked at construction and a non-enum value throws ArgumentException.
 */
using System;

namespace Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
	public class OrderablePropAttribute : Attribute
	{
		public Enum OrderOption { get; }

		public OrderablePropAttribute(object orderOption)
		{
			if (orderOption is not Enum enumValue)
			{
				throw new ArgumentException("Only Enum values are allowed.");
			}

			OrderOption = enumValue;
		}
	}
}
