/*
 * Copies the history rows of organogram areas, and of their markers, onto the clones of those
 * areas when the clone configuration asks for it. CloneOrganogramHistory is the entry point: it
 * collects the source area ids from ClonedOrganogramAreas, then runs the area-history pass and the
 * marker-history pass, in that order. Each pass loads every row linked to those ids, clones it
 * with EntityCloningHelper under the configured clone type, re-points it to the cloned area's id
 * and adds it through its repository. ClonedOrganogramAreas must already be filled when this runs.
 */
using Common;
using DomainModel.Entitites;
using DomainServices.Dto.Templates;
using DomainServices.Interfaces.Templates.Organogram;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Templates.Organogram;

/// <summary>
/// Service for working with organogram template "Organogram" history.
/// </summary>
public class OrganogramTemplateHistorySubservice : IOrganogramTemplateHistorySubservice
{
    private readonly IRepository<OrganogramAreaHistory> organogramAreaHistoryRepository;
    private readonly IRepository<OrganogramAreaMarkerHistory> organogramAreaMarkerHistoryRepository;
    /// <summary>
    /// Initializes a new instance of the <see cref="OrganogramTemplateHistorySubservice" /> class.
    /// </summary>
    /// <param name="organogramAreaHistoryRepository">"OrganogramAreaHistory" entity for repository</param>
    /// <param name="organogramAreaMarkerHistoryRepository">"OrganogramAreaMarkerHistory" entity for repository</param>
    public OrganogramTemplateHistorySubservice(
        IRepository<OrganogramAreaHistory> organogramAreaHistoryRepository,
        IRepository<OrganogramAreaMarkerHistory> organogramAreaMarkerHistoryRepository)
    {
        this.organogramAreaHistoryRepository = organogramAreaHistoryRepository;
        this.organogramAreaMarkerHistoryRepository = organogramAreaMarkerHistoryRepository;
    }

    /// <summary>
    /// Clones the organogram template history to the specified template.
    /// </summary>
    /// <param name="clonedEntityDto">Cloned entity information.</param>
    /// <param name="cloneConfiguration">Clone configuration.</param>
    public async Task CloneOrganogramHistory(ClonedEntityDto clonedEntityDto,
        CloneConfigurationDto cloneConfiguration)
    {
        // When the flag is off, nothing is read or added.
        if (cloneConfiguration.CloneOrganogramHistory)
        {
            await DoCloning(clonedEntityDto, cloneConfiguration);
        }
    }

    private async Task DoCloning(
        ClonedEntityDto clonedEntityDto,
        CloneConfigurationDto cloneConfiguration)
    {
        // The ids come from each entry's SourceId. Both passes later index ClonedOrganogramAreas
        // by a row's area id, so the map's keys must equal these SourceId values or the lookup
        // fails.
        List<Guid> cloneOrganogramAreaIds = clonedEntityDto.ClonedOrganogramAreas.Select(s => s.Value.SourceId)
            .ToList();

        // Both passes share only this id list and the DTO, so neither depends on the other's
        // results.
        await CloneOrganogramAreaHistory(cloneOrganogramAreaIds, clonedEntityDto, cloneConfiguration.CloneType);
        await CloneOrganogramAreaMarkerHistory(cloneOrganogramAreaIds, clonedEntityDto, cloneConfiguration.CloneType);
    }

    private async Task CloneOrganogramAreaHistory(
        List<Guid> cloneOrganogramAreaIds,
        ClonedEntityDto clonedEntityDto,
        global::Common.Enums.CloneTypeEnum cloneType)
    {
        // An empty id list gives no rows, and the loop adds nothing.
        List<OrganogramAreaHistory> organogramAreaHistoriesToClone =
            await GetOrganogramAreaHistoryToClone(cloneOrganogramAreaIds);
        foreach (OrganogramAreaHistory organogramAreaHistoryToClone in organogramAreaHistoriesToClone)
        {
            OrganogramAreaHistory clonedOrganogramAreaHistory =
                EntityCloningHelper.Clone(cloneType, organogramAreaHistoryToClone, null);

            // Example: if area A was cloned as A2, a history row of A gets A2 here, while its
            // other values come from the clone of the row.
            clonedOrganogramAreaHistory.OrganogramAreaId =
                clonedEntityDto.ClonedOrganogramAreas[organogramAreaHistoryToClone.OrganogramAreaId].CloneId;
            // Clears the navigation so the copy is tied to its area only through the id set above.
            clonedOrganogramAreaHistory.OrganogramArea = null;

            await organogramAreaHistoryRepository.AddAsync(clonedOrganogramAreaHistory);
        }
    }

    private async Task CloneOrganogramAreaMarkerHistory(
        List<Guid> cloneOrganogramAreaIds,
        ClonedEntityDto clonedEntityDto,
        global::Common.Enums.CloneTypeEnum cloneType)
    {
        List<OrganogramAreaMarkerHistory> organogramAreaMarkerHistoriesToClone =
            await GetOrganogramAreaMarkerHistoryToClone(cloneOrganogramAreaIds);

        foreach (OrganogramAreaMarkerHistory organogramAreaMarkerHistoryToClone in organogramAreaMarkerHistoriesToClone)
        {
            OrganogramAreaMarkerHistory clonedOrganogramAreaMarkerHistory =
                EntityCloningHelper.Clone(cloneType, organogramAreaMarkerHistoryToClone, null);

            // Uses the same source-to-clone lookup as the area-history pass, so each
            // marker-history copy lands on the same cloned area as its area's history.
            clonedOrganogramAreaMarkerHistory.OrganogramAreaId =
                clonedEntityDto.ClonedOrganogramAreas[organogramAreaMarkerHistoryToClone.OrganogramAreaId].CloneId;
            clonedOrganogramAreaMarkerHistory.OrganogramArea = null;

            await organogramAreaMarkerHistoryRepository.AddAsync(clonedOrganogramAreaMarkerHistory);
        }
    }
    
    /// <summary>
    /// Gets the organogram area history to copy.
    /// </summary>
    /// <param name="cloneOrganogramAreaIds">Organogram IDs to be cloned.</param>
    /// <returns>Collection of organogram area history for clonning.</returns>
    private async Task<List<OrganogramAreaHistory>> GetOrganogramAreaHistoryToClone(List<Guid> cloneOrganogramAreaIds)
    {
        // Takes every history row of the listed areas, with no filter on deletion or date; each
        // one becomes a copy.
        return await organogramAreaHistoryRepository
            .GetMany(x => cloneOrganogramAreaIds.Contains(x.OrganogramAreaId))
            .ToListAsync();
    }
    
    /// <summary>
    /// Gets the organogram area marker history to copy.
    /// </summary>
    /// <param name="cloneOrganogramAreaIds">Organogram IDs to be cloned.</param>
    /// <returns>Collection of organogram area marker history for clonning.</returns>
    private async Task<List<OrganogramAreaMarkerHistory>> GetOrganogramAreaMarkerHistoryToClone(List<Guid> cloneOrganogramAreaIds)
    {
        return await organogramAreaMarkerHistoryRepository
            .GetMany(x => cloneOrganogramAreaIds.Contains(x.OrganogramAreaId))
            .ToListAsync();
    }
}
