/*
 * Shared organogram helpers. One finds an area's depth by walking its parent chain with one
 * repository query per step. The other builds an image contract for each share status value.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.MissionServices.Organogram;

internal static class OrganogramHelper
{
    // No infinite loops, One Root, Return Level
    internal static async Task<int> CalculateLevel<TEntity>(OrganogramArea organogramArea,
        IRepository<TEntity> organogramAreasRepository) 
        where TEntity : OrganogramArea
    {
        // A root area is level 1. For area → P → root R, loading P's parent R gives level 2, and
        // R's null parent then ends the loop at 3.
        int level = 1;

        Guid? parentId = organogramArea.ParentAreaId;
        // The cap of 100 ends the walk on a cyclic chain. A parent id that matches no row also
        // ends it, because FirstOrDefaultAsync then yields null.
        while (parentId is not null && parentId != Guid.Empty && level < 100)
        {

            Guid? id = parentId;
            parentId = await organogramAreasRepository.GetAll()
                .Where(a => a.Id == id)
                .Select(a => a.ParentAreaId)
                .FirstOrDefaultAsync();
            
            level++;
        }

        return level;
    }

    /// <summary>
    /// The share statuses offered in the organogram of the mission, each with its image.
    /// </summary>
    internal static List<EnumImageContract<MissionShareStatusEnum>> GetSettableShareStatuses(Mission mission)
    {
        return Enum.GetValues<MissionShareStatusEnum>()
            .Select(status => new EnumImageContract<MissionShareStatusEnum>(status))
            .ToList();
    }
}
