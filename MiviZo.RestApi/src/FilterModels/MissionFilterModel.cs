/*
 * Optional mission query criteria: a category checked by EnumValidator, several boolean flags, two
 * date bounds, a main department station id and a dispatch number. Every property is nullable, so
 * an omitted value stays null.
 */
using MiviZo.RestApi.Contracts.Validators;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.FilterModels
{
    public class MissionFilterModel
    {
        [EnumValidator]
        public MissionCategoryEnum? MissionCategory { get; set; }

        public bool? IsDisabled { get; set; }

        public bool? IsLocked { get; set; }

        public bool? ELS { get; set; }

        public bool? IsTakenOver { get; set; }

        public bool? HasEndDate { get; set; }

        public DateTime? StartDateMin { get; set; }

        public DateTime? DateModifiedAfter { get; set; }

        public Guid? MainDepartmentStationId { get; set; }

        public bool? IncludeLeadingResourceId { get; set; }

        public string? DispatchNumber { get; set; }
    }
}
