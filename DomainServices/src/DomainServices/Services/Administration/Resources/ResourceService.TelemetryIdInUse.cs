/*
 * Checks whether a telemetry id is already held by another live resource. If it is, it returns
 * that resource's name and service type so a caller can report the clash.
 */
using System.Linq.Expressions;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using MediatR;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.TelemetryIdUniqueness;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Resources;
using Entities;
using Microsoft.EntityFrameworkCore;
using Common.Constants;
using Common.Enums;
using DomainModel.Interfaces;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Contracts.Import;

namespace DomainServices.Services.Administration.Resources;

public partial class ResourceService : IResourceService
{
    public async Task<IsTelemetryIdAlreadyUsedResultContract> IsTelemetryIdAlreadyUsed(
        string telemetryId,
        Guid? excludeResourceId
    )
    {
        // A null or empty id never counts as taken, so resources without telemetry skip the
        // lookup.
        if (string.IsNullOrEmpty(telemetryId))
        {
            return new IsTelemetryIdAlreadyUsedResultContract(false);
        }

        // Soft-deleted resources and single-mission resources do not count. When excludeResourceId
        // is null, no resource is excluded; a resource being edited passes its own id so it does
        // not match itself.
        var existing = await resourceRepository
            .GetMany(f =>
                f.TelemetryId == telemetryId
                && f.DeleteDate == null
                && f.Id != excludeResourceId
                && !f.IsSingleMissionResource
            )
            .Select(x => new { x.Name, x.ServiceType })
            .FirstOrDefaultAsync();

        return existing == null
            ? new IsTelemetryIdAlreadyUsedResultContract(false)
            : new IsTelemetryIdAlreadyUsedResultContract(
                true,
                new ResourceBasicContract(existing.Name, existing.ServiceType)
            );
    }
}
