/*
 * Names one radio channel together with the id and name of its organogram area.
 */
using Common.Enums;

namespace DomainServices.Contracts.Mission.Organogram;

public class GetOrganogramAreaRadioChannelContract
{
    public string Name { get; set; }
    public Guid OrganogramAreaId { get; set; }
    public string OrganogramAreaName { get; set; }
}
