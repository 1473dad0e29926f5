/*
 * Maps a DepartmentStation entity to a DepartmentsContract field by field. The only conversion is
 * MissionSharingDuration, which is read as milliseconds and returned as hours.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Roles;
using Services.CommonServices;
using Interfaces.CommonServices;

namespace DomainServices.Services.Administration.DepartmentsStations;

/// <summary>
/// Creates an instorence of DepartmentsContract from DepartmentStation entity
/// </summary>
public class DepartmentsContractCreatorService : IObjectCreatorService<DepartmentStation, DepartmentsContract>
{
    /// <summary>
    /// Example: 5400000 milliseconds gives a TimeSpan of 1.5 hours, so TotalHours returns 1.5.
    /// Fractional hours are kept, not rounded.
    /// </summary>
    public DepartmentsContract Create(DepartmentStation from) => new ()
    {
        Id = from.Id,
        ParentId = from.ParentId,
        Name = from.Name,
        Abbreviation = from.Abbreviation,
        MissionSharingDuration = TimeSpan.FromMilliseconds(from.MissionSharingDuration).TotalHours,
        Order = from.Order,
    };
}
