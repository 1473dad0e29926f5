/*
 * Pairs a map id with a name, as an entry of UpdateMapNamesContract.
 */
using System;

namespace DomainServices.Contracts.Maps;

public class MapNameContract
{
    public Guid MapId { get; set; }
    
    public string Name { get; set; }
}
