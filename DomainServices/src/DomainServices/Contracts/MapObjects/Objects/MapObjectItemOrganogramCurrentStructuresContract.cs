/*
 * Groups organogram tree items for sectors and stagings. Each dictionary maps an item to a list of
 * related items.
 */
using Common.Enums;
using DomainServices.Dto.Mission.Organogram;

namespace DomainServices.Contracts.MapObjects.Objects;

public class MapObjectItemOrganogramCurrentStructuresContract
{
    public Dictionary<GetOrganogramItemTreeDto, List<GetOrganogramItemTreeDto>> Sectors { get; set; }
    public Dictionary<GetOrganogramItemTreeDto, List<GetOrganogramItemTreeDto>> Stagings { get; set; }
}
