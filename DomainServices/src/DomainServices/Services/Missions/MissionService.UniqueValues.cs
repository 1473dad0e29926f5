using Common.Enums;
using Common.Enums.EntityEnums;
using Contracts.Import;
using Contracts.Missions;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Missions;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Missions
{
    internal partial class MissionService
    {
    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        // Every mission is listed with its own id as its single unique value, with no filter
        // applied.
        var uniqueValues = await _missionRepository
            .GetAll()
            .Select(m => new UniqueValueContract(m.Id,
                new List<string>
                {
                    m.Id.ToString()
                }))
            .ToListAsync();

        return uniqueValues;
    }

    }
}
