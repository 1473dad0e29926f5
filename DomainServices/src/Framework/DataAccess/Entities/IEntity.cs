/*
 * Minimal persisted-entity contract: a Guid key plus creation and modification timestamps.
 */
using System;

namespace Framework.DataAccess.Entities
{
    public interface IEntity
    {
        Guid Id { get; set; }
        DateTime DateCreated { get; set; }
        DateTime DateModified { get; set; }
    }
}
