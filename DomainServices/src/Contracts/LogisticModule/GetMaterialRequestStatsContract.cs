/*
 * Carries a total count of material requests plus counts of open, in-progress, declined and
 * completed ones.
 */
namespace Contracts.LogisticModule
{
    public class GetMaterialRequestStatsContract
    {
        public int TotalCount { get; set; }
        public int OpenCount { get; set; }
        public int InProgress { get; set; }
        public int Declined { get; set; }
        public int Completed { get; set; }
    }
}
