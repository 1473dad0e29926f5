/*
 * Lets an entity list the names of its unmodifiable properties and carry a flag that temporarily
 * permits changing them.
 */
using System.Collections.Generic;

namespace DomainModel.Common.Entities.Interfaces
{
    public interface IEntityWithUnmodifiableProperties
    {
        bool TemporarilyAllowModificationOfUnmodifiableProperties { get; set; }
        IEnumerable<string> GetNamesOfUnmodifiableProperties();
    }
}
