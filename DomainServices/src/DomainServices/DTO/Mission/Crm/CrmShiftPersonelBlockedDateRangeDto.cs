/*
 * A blocked period whose end may be null.
 */
namespace DomainServices.Dto.Mission.Crm
{
    public class CrmShiftPersonelBlockedDateRangeDto
    {
        public DateTime StartDate { get; set; }

        public DateTime? EndDate { get; set; }
    }
}
