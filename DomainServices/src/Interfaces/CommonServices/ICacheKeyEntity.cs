/*
 * Derives a cache key for an implementing object by reflecting over its public properties, turning
 * each into a "Name='value';" fragment, and hashing the joined text with a hand-written
 * deterministic string hash. The result has the form "TypeName[hash]". A property marked with
 * CacheKeyAttribute can be skipped, or replaced by the result of a named method. Collection
 * properties are reduced to the XOR of their element hash codes.
 */
using System.Collections;
using System.Reflection;

namespace Interfaces.CommonServices;

public interface ICacheKeyEntity
{
	[CacheKey]
	long? CacheInvalidationKey { get; }

	protected static int GetDeterministicHashCode(string str)
	{
		unchecked
		{
			int hash1 = (5381 << 16) + 5381;
			int hash2 = hash1;

			// Consumes two characters per pass, one feeding each of the two running hashes. For
			// odd lengths the break stops before reading past the end, so "abc" feeds 'a' and 'c'
			// to hash1 and 'b' to hash2.
			for (int i = 0; i < str.Length; i += 2)
			{
				hash1 = ((hash1 << 5) + hash1) ^ str[i];
				if (i == str.Length - 1)
					break;
				hash2 = ((hash2 << 5) + hash2) ^ str[i + 1];
			}

			return hash1 + (hash2 * 1566083941);
		}
	}
	
	public string GetCacheKey()
	{
		var type = GetType();
		var properties = type.GetProperties();
		var methods = type.GetRuntimeMethods();
		var identity = "";

		foreach (var property in properties)
		{
			var cacheKeyAttr = property.GetCustomAttributes(typeof(CacheKeyAttribute), true)
				.OfType<CacheKeyAttribute>().FirstOrDefault();

			if (cacheKeyAttr is not null)
			{
				if (cacheKeyAttr.Ignore)
				{
					continue;
				}

				if (cacheKeyAttr.MethodName is not null)
				{
					// GetRuntimeMethods includes non-public methods. The first method with that
					// name is invoked with no arguments, and a null result becomes an empty
					// string.
					var method = methods.FirstOrDefault(m => m.Name == cacheKeyAttr.MethodName);
					if (method != null)
					{
						var value = method.Invoke(this, null) ?? "";
						identity += $"{property.Name}='{value}';";
						continue;
					}
				}
			}

			var propValue = property.GetValue(this);

			// Strings are IEnumerable, so they are excluded here to keep them as scalar values.
			if (propValue is IEnumerable enumerable && propValue is not string)
			{
				var enumType = property.PropertyType.GetGenericArguments().FirstOrDefault();

				if (enumType != null && enumType.IsEnum)
				{
					var aggregatedEnumValue = enumerable
						.Cast<Enum>()
						.Aggregate(0, (current, enumVal) => current ^ enumVal.GetHashCode());

					identity += $"{property.Name}='{aggregatedEnumValue}';";
				}
				else
				{
					var aggregatedValue = enumerable
						.Cast<object>()
						.Aggregate(0, (current, obj) => current ^ obj.GetHashCode());

					identity += $"{property.Name}='{aggregatedValue}';";
				}
			}
			else
			{
				// A null value is written as 0, so null and 0 produce the same fragment.
				var value = propValue ?? 0;
				identity += $"{property.Name}='{value}';";
			}
		}

		var identityHash = GetDeterministicHashCode(identity);

		return $"{type.Name}[{identityHash}]";
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class CacheKeyAttribute : Attribute
	{
		public CacheKeyAttribute(bool ignore = false, string methodName = null)
		{
			Ignore = ignore;
			MethodName = methodName;
		}
		public bool Ignore { get; }
		public string MethodName { get; }
	}
}
