/*
 * Holds victim totals per triage category, together with overall, involved, none and
 * psychosocial-support counts, for reporting.
 */
namespace DomainServices.Contracts.Victims
{
    public class VictimTriageCountsContract
    {
        public int All { get; set; }
        public int Dead { get; set; }
        public int First { get; set; }
        public int Second { get; set; }
        public int Third { get; set; }
        public int Fourth { get; set; }
        public int Involved { get; set; }
        public int None { get; set; }
        public int PsychosocialSupport { get; set; }

        /// <summary>
        /// Sets every count to zero, which matches the int default, so a new instance reads as no
        /// victims counted.
        /// </summary>
        public VictimTriageCountsContract()
        {
            All = 0;
            Dead = 0;
            First = 0;
            Second = 0;
            Third = 0;
            Fourth = 0;
            Involved = 0;
            None = 0;
            PsychosocialSupport = 0;
        }
    }
}
