/*
 * Names a person, which callers must set, with blocked date ranges starting empty.
 */
namespace DomainServices.Dto.Mission.Crm
{
    public class CrmShiftPersonelDto
    {
        public required string Name { get; set; }

        public List<CrmShiftPersonelBlockedDateRangeDto> BlockedDateRanges { get; set; } = new();
    }
}
