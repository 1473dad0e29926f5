/*
 * Carries a total count of material orders plus ten separate counters, one for each order bucket
 * such as Reserved, Transport or Canceled.
 */
namespace Contracts.LogisticModule
{
    public class GetMaterialOrderStatsContract
    {
        public int TotalCount { get; set; }
        public int Reserved { get; set; }
        public int Transport { get; set; }
        public int Completed { get; set; }
        public int OnReturn { get; set; }
        public int Returned { get; set; }
        public int Pending { get; set; }
        public int Approved { get; set; }
        public int Handed { get; set; }
        public int Canceled { get; set; }
        public int Fetched { get; set; }
    }
}
