/*
 * Carries map names for one mission; MapNames defaults to an empty sequence rather than null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Contracts.Maps;

public class UpdateMapNamesContract
{
    public Guid MissionId { get; set; }

    public IEnumerable<MapNameContract> MapNames { get; set; } = Enumerable.Empty<MapNameContract>();
}
