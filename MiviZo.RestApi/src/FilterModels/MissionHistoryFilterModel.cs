/*
 * Holds one optional DateModifiedAfter criterion for mission-history queries.
 */
namespace MiviZo.RestApi.FilterModels
{
    public class MissionHistoryFilterModel
    {
        public DateTime? DateModifiedAfter { get; set; }
    }
}
