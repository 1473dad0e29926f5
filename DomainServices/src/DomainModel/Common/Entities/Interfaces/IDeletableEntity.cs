/*
 * Entity whose nullable DeleteDate is tagged with the DeletedFlag attribute.
 */
using Common.Attributes;
using Framework.DataAccess.Entities;
using System;

namespace DomainModel.Common.Entities.Interfaces
{
    public interface IDeletableEntity : IEntity
    {
        [DeletedFlag]
        DateTime? DeleteDate { get; set; }
    }
}
