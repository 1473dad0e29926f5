using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using DomainServices.Dto.HostedServices;

namespace DomainServices.Services.HostedService;

/// <summary>
/// Items are keyed by a caller-chosen Guid, and each item carries the job item that owns it.
/// </summary>
public abstract class BaseJobItemsContainer<T> where T : BaseJobItemDto
{
	private readonly object syncRoot = new();

	protected readonly ConcurrentDictionary<Guid, T> items = new();

	/// <summary>
	/// Returns all items in the container, filtered by the given site identifier.
	/// </summary>
	/// <param name="siteId">
	/// The site identifier used to filter items. Only items whose <c>SiteId</c> property
	/// matches this value will be included in the result.
	/// </param>
	/// <returns>
	/// An <see cref="IEnumerable{T}"/> containing all items that are associated with the specified site.
	/// </returns>
	public virtual IEnumerable<T> GetAll(Guid siteId)
	{
		// Enumerates the live dictionary lazily, so items added or removed while iterating may or
		// may not appear.
		return items
			.Where(x => x.Value.SiteId == siteId)
			.Select(x => x.Value);
	}

	/// <summary>
	/// Tries to add a new item with the specified key
	/// </summary>
	/// <param name="key"></param>
	/// <param name="item"></param>
	/// <returns></returns>
	public bool TryAdd(Guid key, T item)
	{
		return items.TryAdd(key, item);
	}

	/// <summary>
	/// Tries to get value by key
	/// </summary>
	/// <param name="key"></param>
	/// <param name="value"></param>
	/// <returns></returns>
	public bool TryGetValue(Guid key, out T value)
	{
		return items.TryGetValue(key, out value);
	}

	/// <summary>
	/// Tries removing value when it belongs to the given job item
	/// </summary>
	/// <param name="key"></param>
	/// <param name="jobItemId"></param>
	public bool TryRemove(Guid key, Guid jobItemId)
	{
		// The lock makes the owner check and the removal one step against other TryRemove calls;
		// TryAdd does not take it, so a replace between them is not excluded.
		lock (syncRoot)
		{
			if (items.TryGetValue(key, out var item) && item.JobItemId == jobItemId)
			{
				// Removes only when the stored item still belongs to this job item, so a newer
				// request under the same key survives a finishing older one.
				return items.TryRemove(key, out _);
			}

			return false;
		}
	}
}
