/*
 * Puts the current UTC time behind GetUtcNow so that implementations can be swapped.
 */
using System;

namespace Common.Interfaces
{
	public interface IDateTimeProvider
	{
		DateTime GetUtcNow();
	}
}
