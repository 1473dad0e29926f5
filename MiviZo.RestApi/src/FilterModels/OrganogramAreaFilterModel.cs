/*
 * Optional mission-resource id or external id criterion for organogram areas.
 */
namespace MiviZo.RestApi.FilterModels
{
    public class OrganogramAreaFilterModel
    {
        public Guid? MissionResourceId { get; set; }

        public string? MissionResourceExternalId { get; set; }
    }
}
