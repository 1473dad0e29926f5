/*
 * Filter for listing resources in a resource view: search text, service, view form input, and
 * flags that default to own resources only and multi-mission off.
 */
using Common.Enums.EntityEnums;
using Contracts.Administration.Resources.ResourceView;

namespace Contracts.Mission.Resources;

public class GetResourcesForResourceViewContract
{
    public string SearchText { get; set; }
    public ResourceServicesEnum Service { get; set; }
    public bool FilterOwnResources { get; set; } = true;
    public AddEditResourceViewFormInputContract ResourceViewContract { get; set; }
    public bool IsMultiMissionActive { get; set; } = false;
}
