/*
 * Input for creating a filter under one department and type; the definition arrives as a plain
 * string.
 */
using Common.Enums.EntityEnums;
using System.ComponentModel.DataAnnotations;

namespace Dto.Filter;

public class AddFilterContract
{
    public string Definition { get; set; }

    public Guid DepartmentId { get; set; }

    public string Name { get; set; }

    public FilterTypeEnum Type { get; set; }
}
