/*
 * Shape for entities that carry an id, a name and an abbreviation.
 */
using System;

namespace DomainModel.Common.Entities.Interfaces
{
	public interface IAbbreviatedNamedItemEntity
	{
		Guid Id { get; set; }
		string Name { get; set; }
		string Abbreviation { get; set; }
	}
}
