/*
 * Exception for a missing object, with either a caller's message or a type's simple name.
 */
using System;

namespace Framework.Exceptions;

public class ObjectNotFoundException : Exception
{
	private const string NotFoundMessage = "Not found: {0}";

	public ObjectNotFoundException(string message) : base(message)
	{
	}

	/// <summary>
	/// Type.Name omits the namespace, so a generic such as List&lt;int&gt; shows as "List`1".
	/// </summary>
	public ObjectNotFoundException(Type type) : base($"Not found: {type.Name}")
	{
	}
}
