/*
 * Adds a settable list of children to an item with an Id and parent.
 */
using System.Collections.Generic;

namespace Common.Interfaces
{
	public interface IItemWithChildren<T> : IItemWithParent
	{
		List<T> Children { get; set; }
	}
}
