/*
 * Adds a nullable ExternalTimestamp date to an implementing entity.
 */
using Framework.DataAccess.Entities;
using System;

namespace DomainModel.Common.Entities.Interfaces
{
    public interface IExternalTimestampEntity
    {
        DateTime? ExternalTimestamp { get; set; }
    }
}
