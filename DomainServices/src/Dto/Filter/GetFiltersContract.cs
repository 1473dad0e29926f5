/*
 * Query input selecting the filters of one department and filter type.
 */
using Common.Enums.EntityEnums;
using System.ComponentModel.DataAnnotations;

namespace Dto.Filter;

public class GetFiltersContract
{
    public Guid DepartmentId { get; set; }

    public FilterTypeEnum Type { get; set; }
}
