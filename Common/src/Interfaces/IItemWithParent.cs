/*
 * An item with a read-only Id and a settable, nullable ParentId.
 */
using System;

namespace Common.Interfaces
{
	public interface IItemWithParent
	{
		Guid Id { get; }

		Guid? ParentId { get; set; }
	}
}
